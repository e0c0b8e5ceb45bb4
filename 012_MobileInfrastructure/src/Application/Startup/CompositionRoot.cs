using System.Reflection;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Persistence;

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
        // Errors that services report go to the log.
        container.RegisterInstance<IErrorReporter>(LoggerFactory.GetClassLogger("ErrorReporter"));
        // A memento is the one that the persistence service loads and saves, whoever takes it; a service made before the
        // start's persistence stage starts the loading (it starts once).
        container.RegisterSource(typeof(IRootMemento), type =>
        {
            var persistenceService = container.Resolve<IPersistenceService>();
            persistenceService.LoadAsync();
            return persistenceService.GetMementoByType(type);
        });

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

        // Each assembly after those it references, so that a platform's registration of a contract comes last and wins.
        var ordered = new List<Assembly>();
        void Visit(Assembly assembly)
        {
            if (!found.Remove(assembly.GetName().Name!))
            {
                return;
            }

            foreach (var reference in assembly.GetReferencedAssemblies().Where(r => found.ContainsKey(r.Name!)))
            {
                Visit(found[reference.Name!]);
            }

            ordered.Add(assembly);
        }

        foreach (var assembly in found.Values.ToList())
        {
            Visit(assembly);
        }

        return ordered;
    }

    private static bool IsProgramAssembly(string name) =>
        name!.StartsWith("Mobile.", StringComparison.Ordinal) || name.StartsWith("Core.", StringComparison.Ordinal);
}
