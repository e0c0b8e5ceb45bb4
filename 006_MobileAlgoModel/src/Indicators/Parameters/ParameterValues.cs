/*
 * Holds an indicator's current parameter values by name, starting from an empty dictionary. When
 * the UI thread replaces the whole dictionary, Updated is raised to notify listeners.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;

namespace Mobile.AlgoModel.Indicators.Parameters
{
    public class ParameterValues : IUIThreadParameterValues
    {
        public IReadOnlyDictionary<string, object?> Values { get; private set; } = new Dictionary<string, object?>();

        public event Action? Updated;

        public void Update(IReadOnlyDictionary<string, object?> values)
        {
            ThreadAssert.IsUI();
            Values = values;
            Updated.Raise();
        }
    }
}
