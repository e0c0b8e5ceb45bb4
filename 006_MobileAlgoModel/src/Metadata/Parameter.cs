/*
 * Pairs one parameter's metadata with its current value; only the value can be changed after
 * construction.
 */
namespace Mobile.AlgoModel.Metadata
{
    public class Parameter
    {
        public Parameter(ParameterMetadata metadata, object value)
        {
            Value = value;
            Metadata = metadata;
        }
        
        public object Value { get; set; }
        public ParameterMetadata Metadata { get; }
    }
}
