/*
 * Exposes a read-only PlantId string and a long TraderId.
 */
namespace Mobile.Infrastructure.Partner
{
    public interface IReferralTraderData
    {
        string PlantId { get; }
        long TraderId { get; }
    }
}
