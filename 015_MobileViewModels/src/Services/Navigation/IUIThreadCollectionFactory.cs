/*
 * Turns any source sequence into a collection for the UI thread.
 */
using Mobile.ViewModels.Instrumentation.Collections;
using System.Collections.Generic;

namespace Mobile.ViewModels.Services.Navigation
{
    public interface IUIThreadCollectionFactory
    {
        IUIThreadCollection<T> Create<T>(IEnumerable<T> source);
    }
}
