/*
 * Converts a ProtoCHPosition protocol message into a CIdPosition domain object. It builds the
 * symbol info with its digits first, then maps side, money amounts, prices, timestamps and volume
 * field by field.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.Positions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Infrastructure.Server.Repositories.Copy.History;

namespace Mobile.Infrastructure.Server.Repositories.Positions
{
    /// <summary>
    /// Translates Google ProtoBuf ProtoCHPosition to Mobile.Domain.Copy.Positions.CIdPosition
    /// </summary>
    [Export(typeof(IProtoCHPositionTranslator), InstanceKind.Single)]
    public sealed class ProtoCHPositionTranslator : IProtoCHPositionTranslator
    {
        #region IProtoCHPositionTranslator members
        /// <summary>
        /// Keeps no state between calls; each call builds a new position from the message alone.
        /// </summary>
        public ICIdPosition Translate(ProtoCHPosition protoPosition)
        {
            var protoSymbol = protoPosition.Symbol;
            // Digits and pip position from the proto symbol form the DigitsInfo carried by the
            // symbol info.
            var digitsInfo = new DigitsInfo(protoSymbol.Digits, protoSymbol.PipPosition);
            var symbolInfo = new CIdSymbolInfo(
                protoSymbol.SymbolName,
                protoSymbol.Description,
                digitsInfo,
                protoSymbol.BaseAssetName,
                protoSymbol.BaseAssetType.ToDomain(),
                protoSymbol.AssetClassDefaultLots);

            // Any trade side other than Buy becomes Sell. Each money amount goes to
            // ToMoneyWithPrecisionIfSpecified together with its ShouldSerialize result. Timestamps
            // are Unix milliseconds converted to DateTime. Volume is divided by 100, so a proto
            // volume of 150000 becomes 1500.
            return new CIdPosition(
                protoPosition.PositionId,
                protoPosition.TradeSide == ProtoCMTradeSide.Buy ? TradeSide.Buy : TradeSide.Sell,
                protoPosition.ToMoneyWithPrecisionIfSpecified(protoPosition.Profit, protoPosition.ShouldSerializeProfit()),
                (decimal)protoPosition.EntryPrice,
                UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoPosition.OpenTimestamp),
                protoPosition.Volume / 100M,
                symbolInfo,
                (int)protoPosition.MoneyDigits,
                UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoPosition.UtcLastUpdateTimestamp),
                protoPosition.ToMoneyWithPrecisionIfSpecified(protoPosition.Swap, protoPosition.ShouldSerializeSwap()),
                protoPosition.ToMoneyWithPrecisionIfSpecified(protoPosition.Commission, protoPosition.ShouldSerializeCommission()),
                protoPosition.ToMoneyWithPrecisionIfSpecified(protoPosition.MirroringCommission, protoPosition.ShouldSerializeMirroringCommission()),
                protoPosition.ToMoneyWithPrecisionIfSpecified(protoPosition.IntroducingBrokerCommission, protoPosition.ShouldSerializeIntroducingBrokerCommission()));
        }
        #endregion
    }
}
