/*
 * Registers a follower-details variant of the copy-history filter settings storage. It adds no
 * behaviour of its own and only picks which memento the base class works with.
 */
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Persistence;
using Mobile.Domain.Time;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.Infrastructure.Copy.StrategyProviders
{
  [Export(InstanceKind.MemberContext, typeof(IFollowerDetailsFilterSettingStorage))]
  public sealed class FollowerDetailsFilterSettingStorage : CopyHistoryFilterSettingsStorage, IFollowerDetailsFilterSettingStorage
  {
    /// <summary>
    /// The memento is requested as its concrete follower type, so the container must supply that
    /// exact memento, which is passed to the base.
    /// </summary>
    public FollowerDetailsFilterSettingStorage(FollowerDetailsFilterSettingsMemento followerDetailsFilterSettingsMemento, IPersistenceService persistenceService, ILocalTimeService localTimeService)
      : base(followerDetailsFilterSettingsMemento, persistenceService, localTimeService)
    {
    }
  }
}
