/*
 * Adds no members to IValueSource of bool; a bool value source type.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Blotter.Bootstrapper;

public interface IBlotterAppOnceActivatedValueSource : IValueSource<bool>
{
}
