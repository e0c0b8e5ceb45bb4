/*
 * Supplies the predefined size items a size control offers, per dependency value.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;

public interface IPredefinedSizesSource : IValueSourcePerDependency<IEnumerable<SizeControlItem>>
{
}
