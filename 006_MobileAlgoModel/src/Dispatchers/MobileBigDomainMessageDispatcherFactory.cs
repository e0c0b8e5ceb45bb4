using Core.Container;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.AlgoModel.Dispatchers;

/// <summary>
/// The big dispatcher handles its messages on the main thread; each small dispatcher has an algo
/// thread of its own with the given name.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IBigDomainMessageDispatcherFactory))]
public sealed class MobileBigDomainMessageDispatcherFactory : IBigDomainMessageDispatcherFactory
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;

    public MobileBigDomainMessageDispatcherFactory(IMainThreadDispatcher mainThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    public IMessageDispatcher CreateBigMessageDispatcher()
    {
        return new MessageDispatcher("Big", new MainThreadInvokingStrategy(_mainThreadDispatcher), new WaitingStrategy());
    }

    public IMessageDispatcher CreateSmallMessageDispatcher(string threadName)
    {
        return new MessageDispatcher(threadName, new ThreadInvokingStrategy(threadName), new WaitingStrategy());
    }
}
