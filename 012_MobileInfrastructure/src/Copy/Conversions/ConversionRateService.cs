/*
 * Loads currency conversion rates through ICIdCommunicator. Every public call first awaits the
 * communicator's ReadyAsync. A direct rate is composed of two legs through USD, each fetched with
 * a ProtoJMGetConversionRateReq. A failed request is logged and gives null, and a null leg makes
 * the whole result null.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Copy.Conversions;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.Copy.Conversions {
    [Export(typeof(IConversionRateService))]
    public class ConversionRateService : IConversionRateService {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger();
        
        private readonly ICIdCommunicator _cIdCommunicator;
        
        public ConversionRateService(ICIdCommunicator cIdCommunicator) {
            _cIdCommunicator = cIdCommunicator;
        }

        public async Task<decimal?> LoadConversionRateAsync(ConversionRateDepositInfo from, ConversionRateDepositInfo to, IPublicCancellationToken cancellationToken) {
            
            // The wait happens before the same-currency shortcut, so even a 1.0 result waits for
            // the communicator to be ready.
            await _cIdCommunicator.ReadyAsync(cancellationToken);
            
            if (from.Currency == to.Currency) {
                return 1.0m;
            }

            // The two legs are requested one after the other, not in parallel. For EUR to GBP, a
            // EUR→USD rate of 1.08 and a USD→GBP rate of 0.79 give about 0.853.
            var providerToUsdRate = await GetConversionRateFromDepositCurrencyToUsd(from, cancellationToken);
            var usdToTraderRate = await GetConversionRateFromUsdToDepositCurrency(to, cancellationToken);

            // Lifted decimal? multiplication gives null if either leg is null.
            return providerToUsdRate * usdToTraderRate;
        }

        public async Task<decimal?> LoadConversionRateToUsdAsync(ConversionRateDepositInfo to, IPublicCancellationToken cancellationToken) {

            await _cIdCommunicator.ReadyAsync(cancellationToken);
            
            // Returns how many units of the account's currency one USD buys. For a USD account
            // this is 1.0 with no request sent.
            return await GetConversionRateFromUsdToDepositCurrency(to, cancellationToken);
        }

        private Task<decimal?> GetConversionRateFromDepositCurrencyToUsd(ConversionRateDepositInfo depositInfo, IPublicCancellationToken cancellationToken) {
            return GetConversionRate(depositInfo.Currency, "USD",
                depositInfo.PlantId, depositInfo.TraderLogin, depositInfo.Environment, cancellationToken);
        }

        private Task<decimal?> GetConversionRateFromUsdToDepositCurrency(ConversionRateDepositInfo depositInfo, IPublicCancellationToken cancellationToken) {
            return GetConversionRate("USD", depositInfo.Currency,
                depositInfo.PlantId, depositInfo.TraderLogin, depositInfo.Environment, cancellationToken);
        }

        /// <summary>
        /// The plant, trader login and environment go into every request, so rates are looked up
        /// per deposit context. They are not global.
        /// </summary>
        private async Task<decimal?> GetConversionRate(string fromAsset, string toAsset, string plantId, long traderLogin, string environment, IPublicCancellationToken cancellationToken) {
            // This check skips the server call for a USD leg, such as a USD deposit in either
            // direction.
            if (fromAsset == toAsset) {
                return 1.0m;
            }
            
            var commandReq = new ProtoJMGetConversionRateReq {
                FromAsset = fromAsset,
                ToAsset = toAsset,
                PlantId = plantId,
                TraderLogin = traderLogin,
                Environment = environment
            };

            var getConversionRateResult = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetConversionRateRes>(commandReq, cancellationToken);

            // On failure only the error is logged, and null is returned instead of an exception.
            if (!getConversionRateResult.Succeed) {
                
                _logger.Warn($"CopyCommunicator returns {getConversionRateResult.Error} during getting conversion rate");
                
                return null;
            }

            return getConversionRateResult.Response.Rate.ToDecimal();
        }
    }
}
