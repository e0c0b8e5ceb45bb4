/*
 * Rescales each drawing's OpacityPercent saved as a 0-to-1 fraction into a whole percentage;
 * values of other types or outside that range stay unchanged.
 */
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Opacity saved as a fraction (0 to 1) by older versions is turned into a percentage.
/// </summary>
public class Script4701
{
    public static void SetCorrectOpacity(IStorageCollection storageCollection)
    {
        foreach (var drawing in MigrationStorageHelper.Drawings(storageCollection))
        {
            switch (drawing.GetData("OpacityPercent"))
            {
                // A double of exactly 0 or 1 is converted too, giving 0 or 100; 0.35 gives 35.
                case double fraction and >= 0 and <= 1:
                    drawing.SetData("OpacityPercent", (int)Math.Round(fraction * 100));
                    break;
                // Whole decimals such as 0m or 1m are left alone, but 0.5m becomes 50.
                case decimal fraction and >= 0 and <= 1 when fraction != decimal.Truncate(fraction):
                    drawing.SetData("OpacityPercent", (int)Math.Round(fraction * 100));
                    break;
            }
        }
    }
}
