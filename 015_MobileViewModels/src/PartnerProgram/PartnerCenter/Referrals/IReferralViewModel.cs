/*
 * One referral: the IntroducedTrader, its login, and monthly volumes in USD for the trader and for
 * its group.
 */
using System;
using System.ComponentModel;
using Mobile.Domain.Partner;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.Referrals
{
    public interface IReferralViewModel : INotifyPropertyChanged, IDisposable
    {
        IntroducedTrader Trader { get; }
        int Login { get; }
        decimal MonthlyVolumeInUsd { get; }
        decimal GroupMonthlyVolumeInUsd { get; }
    }
}
