using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Rectangles saved fully opaque or with an opacity outside 0-100 get the default fill opacity
/// of 20 percent.
/// </summary>
public class Script4503
{
    private const int DefaultOpacityPercent = 20;

    public static void FixRectangleOpacity(IStorageCollection storageCollection)
    {
        foreach (var rectangle in MigrationStorageHelper.DrawingsOfType(storageCollection, "Rectangle"))
        {
            if (MigrationStorageHelper.GetNullableInt(rectangle, "OpacityPercent") is null or < 0 or >= 100)
            {
                rectangle.SetData("OpacityPercent", DefaultOpacityPercent);
            }
        }
    }
}
