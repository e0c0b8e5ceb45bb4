using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// "What's new" was saved as shown (true) for every user by an earlier version; it is reset, so the
/// screen of the current version is shown once.
/// </summary>
public class Script5101
{
    public static void CleanWhatsNewScreenShownMementoFromTrueToFalse(IStorageCollection storageCollection)
    {
        if (storageCollection.TryGetStorage("WhatsNewMemento", out var whatsNew) && whatsNew is not null
            && whatsNew["IsShown"] is true)
        {
            whatsNew["IsShown"] = false;
        }
    }
}
