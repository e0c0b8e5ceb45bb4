/*
 * Loads nullable currency conversion rates. One method converts between two deposit descriptions
 * and the other converts a single deposit description to USD.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Copy.Conversions
{
    public interface IConversionRateService
    {
        Task<decimal?> LoadConversionRateAsync(ConversionRateDepositInfo from, ConversionRateDepositInfo to, IPublicCancellationToken cancellationToken);
        Task<decimal?> LoadConversionRateToUsdAsync(ConversionRateDepositInfo to, IPublicCancellationToken cancellationToken);
    }
}
