using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The Ctid (account-server user id) that was logged in last, as the login mementoes saved it; the
/// scripts that move single settings to per-Ctid settings file them under it.
/// </summary>
internal static class LastCtid
{
    private static readonly string[] Identities = ["FrontendLastLoggedUserMemento", "LastLoggedInAccountMemento", "CIdLoginMemento"];
    private static readonly string[] Keys = ["UserId", "CtidUserId", "Ctid", "CtidId"];

    public static long? Read(IStorageCollection storageCollection)
    {
        foreach (var identity in Identities)
        {
            if (!storageCollection.TryGetStorage(identity, out var storage) || storage is null)
            {
                continue;
            }

            foreach (var key in Keys)
            {
                switch (storage[key])
                {
                    case long l when l > 0:
                        return l;
                    case int i when i > 0:
                        return i;
                    case decimal d when d > 0:
                        return (long)d;
                }
            }
        }

        return null;
    }
}
