using System.Reflection;
using Core.Container;
using Core.Tools;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Infrastructure.Application.Startup;

/// <summary>
/// Builds the program's container from the exports of every Mobile.* and Core.* assembly that the given
/// assemblies reach, with the main thread's dispatcher (and the platform's UI thread dispatcher, or a queue
/// of its own), fills InfrastructureServices and CommonInfrastructureServices, and returns the container.
/// </summary>
public static class CompositionRoot
{
    public static ExportContainer Create(IEnumerable<Assembly> platformAssemblies, IUIThreadDispatcher uiThreadDispatcher = null)
    {
        var container = new ExportContainer(ReachableAssemblies([typeof(CompositionRoot).Assembly, .. platformAssemblies]));

        var mainThreadDispatcher = new QueueThreadDispatcher("Main", ThreadKind.Main);
        uiThreadDispatcher ??= new QueueThreadDispatcher("UI", ThreadKind.UI);
        container.RegisterInstance<IMainThreadDispatcher>(mainThreadDispatcher);
        container.RegisterInstance(uiThreadDispatcher);
        InfrastructureServices.MainThreadDispatcher = mainThreadDispatcher;
        InfrastructureServices.UIThreadDispatcher = uiThreadDispatcher;

        container.Resolve<CommonInfrastructureServices>();
        return container;
    }

    private static IEnumerable<Assembly> ReachableAssemblies(IEnumerable<Assembly> roots)
    {
        var found = new Dictionary<string, Assembly>();
        var pending = new Stack<Assembly>(roots.Concat(Directory.EnumerateFiles(AppContext.BaseDirectory, "*.dll")
            .Select(Path.GetFileNameWithoutExtension)
            .Where(IsProgramAssembly)
            .Select(name => Assembly.Load(new AssemblyName(name!)))));
        while (pending.Count > 0)
        {
            var assembly = pending.Pop();
            if (!found.TryAdd(assembly.GetName().Name!, assembly))
            {
                continue;
            }

            foreach (var reference in assembly.GetReferencedAssemblies()
                         .Where(r => IsProgramAssembly(r.Name))
                         .Where(r => !found.ContainsKey(r.Name!)))
            {
                pending.Push(Assembly.Load(reference));
            }
        }

        return found.Values;
    }

    private static bool IsProgramAssembly(string name) =>
        name!.StartsWith("Mobile.", StringComparison.Ordinal) || name.StartsWith("Core.", StringComparison.Ordinal);
}
