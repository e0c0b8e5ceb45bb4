using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Drawings get the vibration option (on), which older drawings were saved without.
/// </summary>
public class Script4601
{
    public static void AddDefaultVibrationOptionForDrawings(IStorageCollection storageCollection)
    {
        foreach (var drawing in MigrationStorageHelper.Drawings(storageCollection))
        {
            if (drawing.GetData("IsVibrationEnabled") is null)
            {
                drawing.SetData("IsVibrationEnabled", true);
            }
        }
    }
}
