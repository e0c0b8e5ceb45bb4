/*
 * Exported factory that delegates to the extension method, so per-dependency sources get the
 * wrapper that disposes them along with itself.
 */
using Core.Container;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Threading;

[Export(typeof(IThreadSafeValueSourceViewModelFactory))]
public class ThreadSafeValueSourceViewModelFactory : IThreadSafeValueSourceViewModelFactory
{
    public IThreadSafeValueSourceViewModel<T> Create<T>(IValueSource<T> source)
    {
        return source.ToThreadSafeViewModel();
    }
}
