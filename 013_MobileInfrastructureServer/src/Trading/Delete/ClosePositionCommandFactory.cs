/*
 * Creates a close-position command from a PartialClosePositionParameter. It takes the channel, the
 * theme, the additional channels and the server communicator from its injected services. It works
 * out the partial flag and the desired VWAP for the closing side before constructing
 * ClosePositionCommand.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Trading.Vwap;

namespace Mobile.Infrastructure.Server.Trading.Delete
{
    /// <summary>
    /// Registered as transient, so each resolve produces a new factory.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(IClosePositionCommandFactory))]
    public class ClosePositionCommandFactory : IClosePositionCommandFactory
    {
        private readonly IAdditionalChannelProvider _additionalChannelProvider;
        private readonly IChannelProvider _channelProvider;
        private readonly IDesiredVwapCalculationService _desiredVwapCalculationService;
        private readonly IServerCommunicator _serverCommunicator;
        private readonly IThemeProvider _tradeCommandThemeProvider;

        public ClosePositionCommandFactory(IServerCommunicator serverCommunicator, IChannelProvider channelProvider, IThemeProvider tradeCommandThemeProvider, 
            IDesiredVwapCalculationService desiredVwapCalculationService, IAdditionalChannelProvider additionalChannelProvider)
        {
            _serverCommunicator = serverCommunicator;
            _channelProvider = channelProvider;
            _tradeCommandThemeProvider = tradeCommandThemeProvider;
            _desiredVwapCalculationService = desiredVwapCalculationService;
            _additionalChannelProvider = additionalChannelProvider;
        }

        public IClosePositionCommand Create(PartialClosePositionParameter parameter)
        {
            var position = parameter.Position;
            var sizeToClose = parameter.SizeToClose;

            var symbol = position.Symbol;

            // Closing trades against the position, so the VWAP is worked out for the inverted
            // side. For example, a Buy position is closed on the Sell side.
            var closingSide = position.TradeSide.Invert();
            // The close is marked partial only when the requested size is strictly smaller than
            // the position. Closing 4000 of a 10000 position gives true, while 10000 of 10000
            // gives false. A fresh channel is read for every command.
            return new ClosePositionCommand(_channelProvider.GetChannel(), symbol, position, sizeToClose, sizeToClose < position.Size,
                _desiredVwapCalculationService.CalculateDesiredVwap(symbol, closingSide, sizeToClose, parameter.VwapCalculationMode), _serverCommunicator, parameter.Method, 
                _tradeCommandThemeProvider, parameter.CheckTolerance, parameter.CloseWithPositionId, _additionalChannelProvider);
        }
    }
}
