/*
 * Adds updating from a read-only string-keyed dictionary to the read-only view.
 */
using System.Collections.Generic;

namespace Mobile.AlgoModel.Indicators.Parameters;

public interface IUIThreadParameterValues : IUIThreadReadOnlyParameterValues
{
    void Update(IReadOnlyDictionary<string, object> values);
}
