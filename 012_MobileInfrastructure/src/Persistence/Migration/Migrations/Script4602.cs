using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Drawings saved without a magnet get the weak magnet (1), the default now.
/// </summary>
public class Script4602
{
    private const int WeakMagnet = 1;

    public static void SetWeakMagnetAsDefaultForDrawings(IStorageCollection storageCollection)
    {
        foreach (var drawing in MigrationStorageHelper.Drawings(storageCollection))
        {
            if (MigrationStorageHelper.GetNullableInt(drawing, "MagnetType") is null)
            {
                drawing.SetData("MagnetType", WeakMagnet);
            }
        }
    }
}
