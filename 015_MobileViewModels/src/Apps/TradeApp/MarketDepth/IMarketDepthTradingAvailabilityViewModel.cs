/*
 * Exposes whether trading is active and, for when it is not, the start time text and the remaining
 * time until the next session opens. The time is nullable, so it can be absent, and OnSecondPassed
 * is the once-a-second tick the owner drives it with.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Symbols;
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Time;
using Mobile.ViewModels.Base;
using Mobile.Domain.ValueSources;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    public interface IMarketDepthTradingAvailabilityViewModel : INotifyPropertyChanged, IDisposable
    {
        bool IsTradingActive { get; }
        string StartTimeOfNextSessionText { get; }
        TimeSpan? TimeToNextOpenSession { get; }
        void OnSecondPassed();
    }
}
