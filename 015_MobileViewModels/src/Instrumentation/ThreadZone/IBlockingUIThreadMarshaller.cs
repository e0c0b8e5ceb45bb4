using System;

namespace Mobile.ViewModels.Instrumentation.ThreadZone
{
    /// <summary>
    /// Runs an action on the UI thread and returns only when it has finished.
    /// </summary>
    public interface IBlockingUIThreadMarshaller
    {
        void ExecuteBlocking(Action action, string actionName);
    }
}
