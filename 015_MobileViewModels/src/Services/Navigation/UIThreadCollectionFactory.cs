/*
 * Creates UI-thread collections over a source sequence. Each one shares the single injected UI
 * thread dispatcher, so callers need only the source, not the dispatcher.
 */
using Core.Container;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.Threading.Dispatcher;
using System.Collections.Generic;

namespace Mobile.ViewModels.Services.Navigation
{
    [Export(typeof(IUIThreadCollectionFactory))]
    public class UIThreadCollectionFactory : IUIThreadCollectionFactory
    {
        private readonly IUIThreadDispatcher _uiThreadDispatcher;

        public UIThreadCollectionFactory(IUIThreadDispatcher uiThreadDispatcher)
        {
            _uiThreadDispatcher = uiThreadDispatcher;
        }

        public IUIThreadCollection<T> Create<T>(IEnumerable<T> source)
        {
            return new UIThreadCollection<T>(_uiThreadDispatcher, source);
        }
    }
}
