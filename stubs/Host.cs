// Stand-in for the POS host's part, which is not on this machine: it fills PluginContext, creates the
// plugin class on load and disposes it on unload. The licence check is the host's own and is not here.
using System;
using System.Linq;
using System.Reflection;
using Resto.Front.Api;

public static class Host
{
    public static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.Error.WriteLine("usage: Stubs.exe PLUGIN_DLL TERMINAL_NAME RESTAURANT_NAME DEPARTMENT_CODE");
            return 1;
        }

        PluginContext.Log = new HostLog(Console.Out);
        PluginContext.Operations = new HostOperations(
            new Terminal { Id = Guid.NewGuid(), Name = args[1] },
            new Restaurant { Name = args[2], DepartmentCode = args[3] });

        var pluginType = Assembly.LoadFrom(args[0]).GetExportedTypes()
            .First(type => typeof(IFrontPlugin).IsAssignableFrom(type) && !type.IsAbstract);
        using (var plugin = (IFrontPlugin)Activator.CreateInstance(pluginType))
        {
            Console.ReadLine();
        }
        return 0;
    }
}
