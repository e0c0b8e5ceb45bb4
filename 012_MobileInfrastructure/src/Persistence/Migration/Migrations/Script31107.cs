using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The symbol state "disabled for France" no longer exists: symbols saved in it are saved as
/// unknown (0), so their real state is asked for again.
/// </summary>
public class Script31107
{
    private const string SymbolStatesIdentity = "WatchlistSymbolsTradingIntervalsMemento";
    private const string DisabledForFrState = "DisabledForFr";
    private const int UnknownState = 0;

    public static void UpdateDisabledForFrSymbolStateToUnknownState(IStorageCollection storageCollection)
    {
        if (!storageCollection.TryGetStorage(SymbolStatesIdentity, out var states) || states is null)
        {
            return;
        }

        foreach (var symbol in MigrationStorageHelper.AsStorages(states.GetData("Symbols")))
        {
            if (symbol.GetData("State") is string state && state == DisabledForFrState)
            {
                symbol.SetData("State", UnknownState);
            }
        }
    }
}
