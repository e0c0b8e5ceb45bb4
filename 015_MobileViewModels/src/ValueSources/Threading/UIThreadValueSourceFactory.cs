/*
 * Exported factory that gives each new UI-thread copy of a source the main-thread and UI-thread
 * dispatchers. The created object starts reading the source on the main thread as soon as it is
 * constructed.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Threading;

[Export(typeof(IUIThreadValueSourceFactory))]
public class UIThreadValueSourceFactory : IUIThreadValueSourceFactory
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public UIThreadValueSourceFactory(IMainThreadDispatcher mainThreadDispatcher, IUIThreadDispatcher uiThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    public IUIThreadValueSource<T> Create<T>(IValueSource<T> mainThreadValueSource)
    {
        return new UIThreadValueSource<T>(mainThreadValueSource, _mainThreadDispatcher, _uiThreadDispatcher);
    }
}
