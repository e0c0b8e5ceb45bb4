/*
 * Extends the general drawing info with the trade side and lot size of a risk/reward drawing, and
 * is always built with DrawingType.RiskReward. Equality, hashing, copying and text output are
 * written out by hand, so both extra fields take part in each of them next to the base record's
 * members.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Drawings;

public sealed record DrawingInfoRiskReward : DrawingInfoGeneral
{
    private readonly TradeSide _orderDirection;
    private readonly decimal _lotSize;

    protected override Type EqualityContract => typeof(DrawingInfoRiskReward);

    public DrawingInfoRiskReward(TradeSide orderDirection, decimal lotSize) : base(DrawingType.RiskReward)
    {
        _orderDirection = orderDirection;
        _lotSize = lotSize;
    }

    public TradeSide OrderDirection => _orderDirection;

    public decimal LotSize => _lotSize;

    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.Append(nameof(DrawingInfoRiskReward));
        stringBuilder.Append(" { ");
        // PrintMembers here always returns true, so the space before the closing brace is always
        // added.
        if (PrintMembers(stringBuilder))
        {
            stringBuilder.Append(' ');
        }
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }
        builder.Append("OrderDirection = ");
        builder.Append(OrderDirection.ToString());
        builder.Append(", LotSize = ");
        builder.Append(LotSize.ToString());
        return true;
    }

    public override int GetHashCode()
    {
        // Folds the base hash with the side and then the lot size, multiplying by the same
        // constant at each step; unchecked lets the products wrap instead of throwing.
        return unchecked((base.GetHashCode() * -1521134295 + EqualityComparer<TradeSide>.Default.GetHashCode(_orderDirection)) * -1521134295 + EqualityComparer<decimal>.Default.GetHashCode(_lotSize));
    }

    public bool Equals(DrawingInfoRiskReward other)
    {
        return (object)this == other || (base.Equals((DrawingInfoGeneral)other) && EqualityComparer<TradeSide>.Default.Equals(_orderDirection, other._orderDirection) && EqualityComparer<decimal>.Default.Equals(_lotSize, other._lotSize));
    }

    /// <summary>
    /// Copy constructor used by record with-expressions; it copies the base state first, then both
    /// fields.
    /// </summary>
    private DrawingInfoRiskReward(DrawingInfoRiskReward original) : base((DrawingInfoGeneral)original)
    {
        _orderDirection = original._orderDirection;
        _lotSize = original._lotSize;
    }
}
