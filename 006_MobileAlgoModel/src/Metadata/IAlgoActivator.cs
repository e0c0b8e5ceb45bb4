/*
 * Declares creation of an indicator from its CLR type and parameter values keyed by string, and
 * setting a named property on any object.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Interfaces;

namespace Mobile.AlgoModel.Metadata;

public interface IAlgoActivator
{
    Mobile.Indicators.Interfaces.Indicator CreateIndicator(Type clrType, Dictionary<string, object> parameterValues);
    void SetProperty(object instance, string propertyName, object value);
}
