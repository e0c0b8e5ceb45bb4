using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Indicator parameter values saved as bare values become value storages ({"Value": x}), the form
/// the indicator parameters are read in now.
/// </summary>
public class Script4702
{
    public static void ConvertIndicatorValuesFromObjectToModel(IStorageCollection storageCollection)
    {
        foreach (var indicator in MigrationStorageHelper.Indicators(storageCollection))
        {
            if (indicator.GetData("Parameters") is not IObjectStorage parameters
                || parameters.GetData("Values") is not System.Collections.IDictionary values)
            {
                continue;
            }

            var converted = new Dictionary<string, IObjectStorage>();
            foreach (System.Collections.DictionaryEntry entry in values)
            {
                converted[entry.Key.ToString()!] = entry.Value as IObjectStorage ?? new DynamicVariantType { ["Value"] = entry.Value };
            }

            parameters.SetData("Values", converted);
        }
    }
}
