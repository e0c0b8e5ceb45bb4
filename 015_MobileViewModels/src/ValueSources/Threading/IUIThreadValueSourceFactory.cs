/*
 * Wraps a main-thread value source so that it can be read on the UI thread.
 */
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Threading;

public interface IUIThreadValueSourceFactory
{
    IUIThreadValueSource<T> Create<T>(IValueSource<T> mainThreadValueSource);
}
