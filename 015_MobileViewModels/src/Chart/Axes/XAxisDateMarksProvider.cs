using Core.Container;

namespace Mobile.ViewModels.Chart.Axes;

/// <summary>
/// One per chart context. The contract asks nothing of it yet: the time axis draws its marks from the chart's
/// date-time transformation.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IXAxisDateMarksProvider))]
public sealed class XAxisDateMarksProvider : IXAxisDateMarksProvider
{
}
