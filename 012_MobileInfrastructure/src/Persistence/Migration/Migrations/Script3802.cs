/*
 * Adds the metadata default Shift value to stored indicators whose parameter values lack Shift.
 */
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Indicators saved before they had a Shift parameter get its default value from their metadata.
/// </summary>
public class Script3802
{
    private const string ShiftParameter = "Shift";

    public static void SetDefaultShiftParameterValueForIndicators(IStorageCollection storageCollection)
    {
        foreach (var indicator in MigrationStorageHelper.Indicators(storageCollection))
        {
            // An indicator with no metadata, or whose metadata has no Shift parameter, is skipped.
            var shift = MigrationStorageHelper.FindMetadata(indicator)?.Parameters.FirstOrDefault(p => p.PropertyName == ShiftParameter);
            if (shift is null || indicator.GetData("Parameters") is not IObjectStorage parameters)
            {
                continue;
            }

            // Indicators without stored parameters or a Values dictionary are skipped, not
            // created.
            if (parameters.GetData("Values") is not IDictionary<string, IObjectStorage> values)
            {
                continue;
            }

            // A value that is already stored is kept; a null default becomes 0.
            if (!values.ContainsKey(ShiftParameter))
            {
                values[ShiftParameter] = new DynamicVariantType { ["Value"] = shift.DefaultValue ?? 0 };
            }
        }
    }
}
