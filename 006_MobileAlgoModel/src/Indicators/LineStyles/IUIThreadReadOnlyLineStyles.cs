using System.Collections.Generic;

namespace Mobile.AlgoModel.Indicators.LineStyles;

/// <summary>
/// The lines of an indicator as the UI thread draws them.
/// </summary>
public interface IUIThreadReadOnlyLineStyles : IReadOnlyList<UIThreadLine>
{
}
