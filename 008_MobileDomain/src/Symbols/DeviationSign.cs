/*
 * default(DeviationSign) is Negative 0, not Zero, which has the value 1.
 */
namespace Mobile.Domain.Symbols
{
    public enum DeviationSign
    {
        Negative,
        Zero,
        Positive
    }
}
