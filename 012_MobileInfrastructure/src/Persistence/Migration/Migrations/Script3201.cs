/*
 * Walks each indicator the storage helper returns, looks up its metadata, and rewrites the saved
 * line styles from that metadata when the metadata's name contains "Forecast".
 */
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Forecast oscillator indicators get the line styles their metadata now defines.
/// </summary>
public class Script3201
{
    public static void RefreshLineStyleForForecastIndicator(IStorageCollection storageCollection)
    {
        foreach (var indicator in MigrationStorageHelper.Indicators(storageCollection))
        {
            var metadata = MigrationStorageHelper.FindMetadata(indicator);
            // Indicators without metadata or a metadata name are skipped; the match ignores case
            // and any name containing Forecast counts.
            if (metadata?.Name is { } name && name.Contains("Forecast", StringComparison.OrdinalIgnoreCase))
            {
                MigrationStorageHelper.RefreshLineStyles(indicator, metadata);
            }
        }
    }
}
