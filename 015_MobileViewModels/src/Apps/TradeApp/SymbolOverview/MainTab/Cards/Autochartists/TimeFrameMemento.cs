/*
 * Carries a single TimeFrame value and registers it with the mapper through MapIntEnum, using
 * getter and setter lambdas on the memento.
 */
using Mobile.Domain.TrendBars;
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists
{
  public class TimeFrameMemento
  {
    public TimeFrame TimeFrame { get; set; }
  }

  public class TimeFrameMementoMap : ClassMap<TimeFrameMemento>
  {
    public TimeFrameMementoMap() => MapIntEnum(nameof(TimeFrameMemento.TimeFrame), m => m.TimeFrame, (m, value) => m.TimeFrame = value);
  }
}
