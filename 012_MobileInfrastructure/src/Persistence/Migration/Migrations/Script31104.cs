using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The chart's period moves out of the chart settings into its own memento
/// (MobileChartFramePeriodMemento), so it can be kept apart from the other settings.
/// </summary>
public class Script31104
{
    private const string FramePeriodIdentity = "MobileChartFramePeriodMemento";
    private static readonly string[] PeriodKeys = ["ChartFramePeriodType", "TimeFrame", "TickVolume", "RenkoHeight", "RangeHeight"];

    public static void ExtractMobileChartFramePeriodMemento(IStorageCollection storageCollection)
    {
        if (!storageCollection.TryGetStorage(MigrationStorageHelper.ChartSettingsIdentity, out var settings) || settings is null
            || storageCollection.Contains(FramePeriodIdentity))
        {
            return;
        }

        var period = new DynamicVariantType();
        foreach (var key in PeriodKeys)
        {
            if (settings[key] is { } value)
            {
                period[key] = value;
                settings.Remove(key);
            }
        }

        if (period.Count > 0)
        {
            storageCollection[FramePeriodIdentity] = period;
        }
    }
}
