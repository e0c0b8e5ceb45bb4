/*
 * Decimal minimum, maximum and step for a size value.
 */
namespace Mobile.Domain.Symbols
{
    public interface ISizeConstraints
    {
        decimal Min { get; }
        decimal Max { get; }
        decimal Step { get; }
    }
}
