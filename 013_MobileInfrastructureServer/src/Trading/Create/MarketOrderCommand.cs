/*
 * Market order creation command that turns its stored parameters into a ProtoNewOrderReq when the
 * base class asks for the request; reply handling comes from MarketOrderCommandBase. Optional
 * fields are copied only when they carry a value, so unset ones stay absent from the request.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trading;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.Infrastructure.Server.Extensions;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.Trading.Create
{
    public sealed class MarketOrderCommand : MarketOrderCommandBase, IMarketOrderCommand
    {
        /// <summary>
        /// Decides whether the position id is sent: cash accounts never get one.
        /// </summary>
        private readonly AccountType _accountType;
        private readonly IAdditionalChannelProvider _additionalChannelProvider;
        /// <summary>
        /// Null leaves the tolerance flag unset in the request rather than sending false.
        /// </summary>
        private readonly bool? _checkTolerance;
        private readonly string _comment;
        private readonly decimal? _desiredVwap;
        private readonly string _label;
        private readonly IThemeProvider _tradeCommandThemeProvider;

        public MarketOrderCommand(
            string channel,
            string methodName,
            TradeSide tradeSide,
            ISymbol symbol,
            Size size,
            string label,
            string comment,
            RelativeStopLoss stopLoss,
            decimal? lanmeTorProtection,
            IPosition position,
            ICommunicator communicator,
            AccountType accountType,
            IThemeProvider tradeCommandThemeProvider,
            bool? checkTolerance,
            IProtoExecutionEventErrorExtractor protoExecutionEventErrorExtractor,
            decimal? desiredVwap,
            IAdditionalChannelProvider additionalChannelProvider)
            : base(methodName, symbol, tradeSide, size, stopLoss, lanmeTorProtection, communicator, protoExecutionEventErrorExtractor, channel)
        {
            Position = position;
            _label = label;
            _comment = comment;
            _accountType = accountType;
            _tradeCommandThemeProvider = tradeCommandThemeProvider;
            _checkTolerance = checkTolerance;
            _desiredVwap = desiredVwap;
            _additionalChannelProvider = additionalChannelProvider;
        }

        /// <summary>
        /// The position this order refers to, if any; its id is sent only for non-cash accounts.
        /// </summary>
        public IPosition Position { get; }

        public override OrderType OrderType => OrderType.Market;

        protected override object GetOrderRequest()
        {
            // The method name goes through the theme service with the injected theme provider, and
            // the additional channels are taken from their provider each time a request is built.
            ProtoNewOrderReq request = new ProtoNewOrderReq
            {
                Method = UpdateRequestMethodWithAnalyticThemeService.AddTheme(MethodName, _tradeCommandThemeProvider),
                Channel = Channel
            };
            request.AdditionalChannel.AddRange(_additionalChannelProvider.GetAdditionalChannels());

            if (_comment.HasChars())
            {
                request.Comment = _comment;
            }

            if (_label.HasChars())
            {
                request.Label = _label;
            }

            // Exactly one of stake or volume is sent: stake sizes send the stake amount, and every
            // other kind sends the volume.
            if (Size.Kind == DomainSizeKind.Stake)
            {
                request.Stake = Size.Stake.ToProtoMoney();
            }
            else
            {
                request.Volume = Size.Volume.ToProtoMoney();
            }
            request.OrderType = OrderType.ToProtoOrderType();
            request.TradeSide = TradeSide.ToProtoTradeSide();
            request.SymbolId = Symbol.Id;
            if (_checkTolerance.HasValue)
            {
                request.CheckTolerance = _checkTolerance.Value;
            }

            // The stop loss is sent as a relative distance, its pips converted with the symbol's
            // digits, together with its trigger method and its trailing and guaranteed flags.
            if (StopLoss != null)
            {
                request.RelativeStopLoss = PipsToRelative(StopLoss.Pips);
                request.StopLossTriggerMethod = StopLoss.TriggerMethod.ToProto();
                request.TrailingStopLoss = StopLoss.IsTrailing;
                request.GuaranteedStopLoss = StopLoss.IsGuaranteed;
            }

            if (LanmeTorProtection != null)
            {
                // Converted to a relative distance the same way as the stop loss.
                request.RelativeLanmeTor = PipsToRelative(LanmeTorProtection.Value);
            }

            if (Position != null && _accountType != AccountType.Cash)
            {
                request.PositionId = Position.Id;
            }
            if (_desiredVwap.HasValue)
            {
                // The decimal is narrowed to double for the request field, so a very precise value
                // may be rounded.
                request.DesiredVWAP = (double)_desiredVwap;
            }

            return request;
        }
    }
}
