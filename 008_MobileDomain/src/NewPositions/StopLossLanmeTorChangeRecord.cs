/*
 * Mutable record of a stop loss and LanmeTor change at a given time, with nullable quotes and an
 * optional order id.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.NewPositions
{
    public class StopLossLanmeTorChangeRecord : IStopLossLanmeTorChangeRecord
    {
        public DateTime DateTime { get; set; }
        public Quote? NewStopLoss { get; set; }
        public Quote? NewLanmeTor { get; set; }
        public long? OrderId { get; set; }
    }
}
