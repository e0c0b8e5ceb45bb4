/*
 * Declares indicator settings that can be changed in place: sort order, parameter values from a
 * dictionary, and a line style.
 */
using System.Collections.Generic;
using Mobile.AlgoModel.Indicators.LineStyles;

namespace Mobile.AlgoModel.Indicators.Settings;

public interface IMutableIndicatorSettings : IIndicatorSettings
{
    void UpdateSortOrder(int sortOrder);
    void UpdateParameterValues(Dictionary<string, object> parameterValues);
    void UpdateStyle(IIndicatorLineStyle styleSettings);
}
