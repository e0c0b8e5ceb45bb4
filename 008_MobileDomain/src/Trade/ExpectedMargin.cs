/*
 * Carries the margin expected for one size when buying and when selling, as an immutable value
 * type.
 */
using Mobile.Domain.Sizes;

namespace Mobile.Domain.Trade;

public struct ExpectedMargin
{
    public ExpectedMargin(Size size, decimal buyMargin, decimal sellMargin)
    {
        Size = size;
        BuyMargin = buyMargin;
        SellMargin = sellMargin;
    }

    public Size Size { get; }

    public decimal BuyMargin { get; }

    public decimal SellMargin { get; }
}
