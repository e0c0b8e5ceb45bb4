using Core.Tools.Threading.Dispatcher;

namespace Core.Tools;

/// <summary>
/// Services that code without constructor injection reaches statically. The composition root fills
/// them once the container is built.
/// </summary>
public static class InfrastructureServices
{
    public static IMainThreadDispatcher MainThreadDispatcher { get; set; }

    public static IUIThreadDispatcher UIThreadDispatcher { get; set; }
}
