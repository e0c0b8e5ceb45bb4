/*
 * Declares parameter metadata with init-only members: friendly name, default, min and max values
 * as objects, a double step, property and JSON names, and value type.
 */
using System;


namespace Mobile.AlgoModel.Metadata
{
    public interface IParameterMetadata
    {
        string FriendlyName { get; init; }
        object DefaultValue { get; init; }
        object MinValue { get; init; }
        object MaxValue { get; init; }
        double Step { get; init; }
        string PropertyName { get; init; }
        string JsonPropertyName { get; init; }
        Type ValueType { get; init; }
    }
}
