/*
 * Wraps any value source in a thread-safe view model of the same type.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Threading;

public interface IThreadSafeValueSourceViewModelFactory
{
    IThreadSafeValueSourceViewModel<T> Create<T>(IValueSource<T> source);
}
