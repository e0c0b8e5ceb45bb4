/*
 * Adds an update from a sequence of line styles to the read-only UI-thread view.
 */
using System.Collections.Generic;

namespace Mobile.AlgoModel.Indicators.LineStyles;

public interface IUIThreadLineStyles : IUIThreadReadOnlyLineStyles
{
    void Update(IEnumerable<IIndicatorLineStyle> indicatorLineSettings);
}
