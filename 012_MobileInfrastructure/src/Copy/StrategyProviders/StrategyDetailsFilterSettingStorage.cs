/*
 * Registers a strategy-details variant of the copy-history filter settings storage. It adds no
 * behaviour and differs from its follower sibling only in the memento and interface it binds.
 */
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Persistence;
using Mobile.Domain.Time;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.Infrastructure.Copy.StrategyProviders
{
  [Export(InstanceKind.MemberContext, typeof(IStrategyDetailsFilterSettingStorage))]
  public sealed class StrategyDetailsFilterSettingStorage : CopyHistoryFilterSettingsStorage, IStrategyDetailsFilterSettingStorage
  {
    /// <summary>
    /// Taking the concrete strategy memento type lets the container supply a memento distinct from
    /// the follower one, and the base receives it unchanged.
    /// </summary>
    public StrategyDetailsFilterSettingStorage(StrategyDetailsFilterSettingsMemento strategyDetailsFilterSettingsMemento, IPersistenceService persistenceService, ILocalTimeService localTimeService)
      : base(strategyDetailsFilterSettingsMemento, persistenceService, localTimeService)
    {
    }
  }
}
