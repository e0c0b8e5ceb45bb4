/*
 * Some aliases share values: BYPOINTS equals Points (2) and INPERCENTAGE equals Percentage (1).
 * INMONEYBYPOINT is 3 and Pips is 0.
 */
namespace Mobile.Domain.Symbols
{
    public enum SwapCalculationType
    {
        Pips,
        Percentage,
        Points,
        BYPOINTS = Points,
        INPERCENTAGE = Percentage,
        INMONEYBYPOINT = 3,
    }
}
