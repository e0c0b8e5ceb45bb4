/*
 * Bundles what an IModifyAction needs to build its command: the position, the target size and
 * side, the method name and the VWAP mode.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Parameters;

namespace Mobile.Domain.Trading.Positions.Modification
{
    public class ModifyActionParams : IModifyActionParams
    {
        public ModifyActionParams(IPosition position, Size desiredSize, TradeSide tradeSide, string method, VwapCalculationMode vwapCalculationMode)
        {
            Position = position;
            DesiredSize = desiredSize;
            TradeSide = tradeSide;
            Method = method;
            VwapCalculationMode = vwapCalculationMode;
        }

        public IPosition Position { get; }
        public Size DesiredSize { get; }
        public TradeSide TradeSide { get; }
        public string Method { get; }
        public VwapCalculationMode VwapCalculationMode { get; }
        /// <summary>
        /// The only settable member; it stays null unless a caller assigns it after construction,
        /// and the shown actions pass it unchanged to the command factory.
        /// </summary>
        public bool? CheckTolerance { get; set; }
    }
}
