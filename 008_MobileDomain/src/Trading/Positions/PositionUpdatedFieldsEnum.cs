using System;

namespace Mobile.Domain.Trading.Positions
{
    /// <summary>
    /// Powers of two so fields combine, e.g. StopLoss|LanmeTor is 12.
    /// </summary>
    [Flags]
    public enum PositionUpdatedFieldsEnum
    {
        None = 0,
        TradeSide = 1,
        Volume = 2,
        StopLoss = 4,
        LanmeTor = 8,
        EntryPrice = 16
    }
}
