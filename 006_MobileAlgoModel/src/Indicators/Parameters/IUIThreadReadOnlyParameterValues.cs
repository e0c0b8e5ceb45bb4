/*
 * Declares a read-only view of parameter values keyed by string, with an Updated event.
 */
using System;
using System.Collections.Generic;

namespace Mobile.AlgoModel.Indicators.Parameters;

public interface IUIThreadReadOnlyParameterValues
{
    public IReadOnlyDictionary<string, object> Values { get; }

    public event Action Updated;
}
