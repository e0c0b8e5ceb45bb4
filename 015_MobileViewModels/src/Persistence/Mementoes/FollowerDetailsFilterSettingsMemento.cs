/*
 * Follower details filter settings, inheriting every field and default from
 * CopyHistoryFilterSettingsMemento.
 */
using Mobile.Domain.Persistence;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class FollowerDetailsFilterSettingsMemento : CopyHistoryFilterSettingsMemento
{
    public FollowerDetailsFilterSettingsMemento()
    {
    }
}
