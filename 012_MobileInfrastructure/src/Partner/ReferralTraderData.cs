/*
 * Immutable pair of referral trader id and plant id, both set once in the constructor.
 */
namespace Mobile.Infrastructure.Partner
{
    public class ReferralTraderData : IReferralTraderData
    {
        public ReferralTraderData(long traderId, string plantId)
        {
            TraderId = traderId;
            PlantId = plantId;
        }

        public long TraderId { get; }
        public string PlantId { get; }
    }
}
