using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.ViewModels.Instrumentation.ThreadZone
{
    /// <summary>
    /// On the UI thread the action runs inline; otherwise it is queued on the UI dispatcher and
    /// the caller waits. An exception of the action is rethrown to the caller.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(IBlockingUIThreadMarshaller))]
    public class BlockingUIThreadMarshaller : IBlockingUIThreadMarshaller
    {
        private readonly IUIThreadDispatcher _uiThreadDispatcher;

        public BlockingUIThreadMarshaller(IUIThreadDispatcher uiThreadDispatcher)
        {
            _uiThreadDispatcher = uiThreadDispatcher;
        }

        public void ExecuteBlocking(Action action, string actionName)
        {
            if (ThreadAssert.IsOnUIThread)
            {
                action();
                return;
            }

            _uiThreadDispatcher.ExecuteAsync(action, actionName).GetAwaiter().GetResult();
        }
    }
}
