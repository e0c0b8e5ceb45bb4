using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The login memento of the old hub connection becomes the account-server login memento: its
/// auto-login flag and tokens are kept, and the old memento is removed. An existing new memento
/// is not overwritten.
/// </summary>
public class Script3702
{
    private const string HubLoginIdentity = "HubLoginMemento";
    private const string CIdLoginIdentity = "CIdLoginMemento";

    public static void MigrateHubLoginMementoToCidLoginMemento(IStorageCollection storageCollection)
    {
        if (!storageCollection.TryGetStorage(HubLoginIdentity, out var hubLogin) || hubLogin is null)
        {
            return;
        }

        if (!storageCollection.Contains(CIdLoginIdentity))
        {
            var cidLogin = new DynamicVariantType();
            foreach (var key in new[] { "IsAutoLoginNeeded", "AuthToken", "InAppToken" })
            {
                if (hubLogin.GetData(key) is { } value)
                {
                    cidLogin[key] = value;
                }
            }

            storageCollection[CIdLoginIdentity] = cidLogin;
        }

        storageCollection.Remove(HubLoginIdentity);
    }
}
