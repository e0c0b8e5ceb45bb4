/*
 * Bonuses summary page that shows total, active, ratio and converted figures as display strings.
 * Each figure may be null, so the view must handle a missing value.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Bonuses;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    public interface IBonusesPageViewModel : INotifyPropertyChanged, IDisposable
    {
        string? TotalBonus { get; }
        string? ActiveBonus { get; }
        string? Ratio { get; }
        string? Converted { get; }
    }
}
