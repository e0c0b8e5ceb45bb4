/*
 * Creates a per-dependency string value source that gives a blotter item's time text.
 */
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Blotter.ValueSources;

public interface IBlotterTimeValueSourceFactory
{
    IValueSourcePerDependency<string> Create(IBlotterItem item);
}
