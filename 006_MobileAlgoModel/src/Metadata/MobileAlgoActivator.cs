/*
 * Builds indicator objects through reflection and sets their parameter properties from a
 * name-to-value dictionary. Every entry goes through SetProperty. A missing property, a missing
 * setter or a value of the wrong type each raise an exception, so the first bad parameter stops
 * initialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.AlgoModel.Extensions;
using Mobile.Indicators.Interfaces;

namespace Mobile.AlgoModel.Metadata;

using Indicator = Mobile.Indicators.Interfaces.Indicator;

[Export(default(InstanceKind), typeof(IAlgoActivator))]
public class MobileAlgoActivator : IAlgoActivator
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MobileAlgoActivator));
    public Mobile.Indicators.Interfaces.Indicator CreateIndicator(Type clrType, Dictionary<string, object> parameterValues)
    {
        // The type must have a parameterless constructor and derive from Indicator, or the cast
        // throws.
        var indicator = (Indicator)Activator.CreateInstance(clrType)!;
        InitializeUserParameters(indicator, parameterValues);
        return indicator;
    }

    public void SetProperty(object instance, string propertyName, object value)
    {
        // Only public properties are found by this lookup; a name that is not present throws
        // ArgumentException.
        var property = instance.GetType().GetProperty(propertyName);
        
        if (property is null)
        {
            throw new ArgumentException("Parameter values does not complain with metadata");
        }
        
        // Passing true also accepts a non-public setter, so only a property with no setter at all
        // reaches the failure branch.
        var setter = property.GetSetMethod(true);
        if (setter is null)
        {
            var type = instance.GetType();
            var stringBuilder = new StringBuilder();
            // Before throwing, every public property of the type is logged with its setter, getter
            // and attributes, to show what the type does expose.
            stringBuilder.AppendLine($"Type: {type.FullName} has no setter for property {property.Name}");
            stringBuilder.AppendLine("Properties:");
            foreach (var propertyInfo in type.GetProperties())
            {
                stringBuilder.AppendLine(propertyInfo.Name);
                stringBuilder.AppendLine($"Has setter: {propertyInfo.GetSetMethod(true) is not null}");
                stringBuilder.AppendLine($"Has getter: {propertyInfo.GetGetMethod(true) is not null}");
                stringBuilder.AppendLine($"Attributes: {propertyInfo.Attributes}");
            }
            _logger.Info(stringBuilder.ToString());
            throw new InvalidOperationException($"Property {type.FullName}.{property} has no setter");
        }
        
        try
        {
            setter.Invoke(instance, new[] { value });
        }
        catch (ArgumentException e)
        {
            throw AlgoExceptionExtensions.CreateAlgoActivationException($"Can not set {value} as a value for \"{propertyName}\" parameter", e);
        }
    }

    private void InitializeUserParameters(object algo, Dictionary<string, object> parameterValues)
    {
        foreach (var (name, value) in parameterValues)
        {
            SetProperty(algo, name, value);
        }
    }
}
