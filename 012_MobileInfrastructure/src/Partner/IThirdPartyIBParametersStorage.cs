/*
 * Declares a store for IReferralTraderData with a setter taking a trader id and a plant id, a
 * Clear call and a Changed event.
 */
using System;

namespace Mobile.Infrastructure.Partner
{
    public interface IThirdPartyIBParametersStorage
    {
        IReferralTraderData ReferralTraderData { get; }

        event Action Changed;

        void SetParameters(long traderId, string plantId);
        void Clear();
    }
}
