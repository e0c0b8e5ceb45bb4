using Mobile.Domain.Sizes;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Positions.Modification
{
    /// <summary>
    /// Bundles the position, desired size, side and VWAP mode with a three-state tolerance check,
    /// where null is distinct from false, and a method name.
    /// </summary>
    public interface IModifyActionParams
    {
        IPosition Position { get; }
        Size DesiredSize { get; }
        TradeSide TradeSide { get; }
        VwapCalculationMode VwapCalculationMode { get; }
        bool? CheckTolerance { get; }
        string Method { get; }
    }
}
