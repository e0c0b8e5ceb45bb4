using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Autochartist settings saved as a plain list of symbol names become the memento's "Symbols"
/// list; a memento already in that form is left as it is.
/// </summary>
public class Script4301
{
    private const string AutochartistIdentity = "AutochartistPersistenceServiceMemento";

    public static void MigrateAutochartistPersistenceServiceMemento(IStorageCollection storageCollection)
    {
        if (!storageCollection.TryGetStorage(AutochartistIdentity, out var autochartist) || autochartist is null)
        {
            return;
        }

        if (autochartist["Symbols"] is null && autochartist["SymbolNames"] is { } names)
        {
            autochartist["Symbols"] = names;
            autochartist.Remove("SymbolNames");
        }
    }
}
