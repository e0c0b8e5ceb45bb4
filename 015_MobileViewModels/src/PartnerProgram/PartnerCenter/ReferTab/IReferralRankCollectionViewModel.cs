/*
 * Holds trader rank view models in a UIThreadCollection and is disposable.
 */
using System;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab
{
    public interface IReferralRankCollectionViewModel : IDisposable
    {
        UIThreadCollection<ITraderRankViewModel> Items { get; }
    }
}
