using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The information about the last logged-in account is kept per Ctid: the single memento becomes
/// the entry of the Ctid that was logged in last and is removed.
/// </summary>
public class Script4501
{
    private const string SingleIdentity = "LastLoggedInUserInformationMemento";
    private const string PerCtidIdentity = "LastLoggedInUserInformationPerCtidMemento";

    public static void MigrateLastLoggedInUserInformationToPerCtid(IStorageCollection storageCollection)
    {
        if (!storageCollection.TryGetStorage(SingleIdentity, out var information) || information is null)
        {
            return;
        }

        var ctid = LastCtid.Read(storageCollection);
        if (ctid is null)
        {
            return;
        }

        if (!storageCollection.TryGetStorage(PerCtidIdentity, out var perCtid) || perCtid is null)
        {
            perCtid = new DynamicVariantType();
            storageCollection[PerCtidIdentity] = perCtid;
        }

        if (perCtid["Items"] is not Dictionary<long, IObjectStorage> items)
        {
            items = new Dictionary<long, IObjectStorage>();
            perCtid["Items"] = items;
        }

        items.TryAdd(ctid.Value, information);
        storageCollection.Remove(SingleIdentity);
    }
}
