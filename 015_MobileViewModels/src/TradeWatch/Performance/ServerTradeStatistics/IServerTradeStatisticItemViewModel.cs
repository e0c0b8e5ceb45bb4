/*
 * The display form of one server trade statistic. It keeps the item's name and tooltip but gives
 * all, long and short as strings, so a view binds to text instead of nullable decimals. It raises
 * property changes and is disposable.
 */
using System;
using System.Text;
using Core.Tools.Extensions;
using Mobile.Domain.TradeStatistics;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using System.ComponentModel;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public interface IServerTradeStatisticItemViewModel : INotifyPropertyChanged, IDisposable
    {
        string Name { get; }
        string ToolTip { get; }
        string All { get; }
        string Long { get; }
        string Short { get; }
    }
}
