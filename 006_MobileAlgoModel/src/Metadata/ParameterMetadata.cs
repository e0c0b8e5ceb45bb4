using System;

namespace Mobile.AlgoModel.Metadata
{
    /// <summary>
    /// Describes one input of an indicator: its property, the name shown to the user, its type and
    /// the range and default offered.
    /// </summary>
    public class ParameterMetadata : IParameterMetadata
    {
        public string FriendlyName { get; init; }
        public object DefaultValue { get; init; }
        public object MinValue { get; init; }
        public object MaxValue { get; init; }
        public double Step { get; init; }
        public string PropertyName { get; init; }
        public string JsonPropertyName { get; init; }
        public Type ValueType { get; init; }

        public override string ToString()
        {
            return $"{PropertyName} ({ValueType?.Name}) = {DefaultValue}";
        }
    }
}
