/*
 * Builds a fixed table that maps each storage version, given as three numbers, to the migration
 * action that rewrites an IStorageCollection for that version. The same dictionary is then handed
 * to every caller. The table is filled once, in the constructor, and nothing in this class changes
 * it afterwards.
 */
using Core.Mapper;
using Core.Container;
using Mobile.Infrastructure.Persistence.Migration.Migrations;

namespace Mobile.Infrastructure.Persistence.Migration;

/// <summary>
/// Exported as the IMigrationScriptsProvider with InstanceKind.Singleton, so the container is asked
/// to share one instance and its single table.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMigrationScriptsProvider))]
public class MigrationScripts : IMigrationScriptsProvider
{
	/// <summary>
	/// A Dictionary makes no promise about the order in which it enumerates entries. A caller that
	/// must run scripts in version order has to order the keys itself rather than rely on the order
	/// of the Add calls below.
	/// </summary>
	private readonly Dictionary<ScriptVersion, Action<IStorageCollection>> _scripts = new();

	/// <summary>
	/// Each Add throws ArgumentException when the key is already present. Registering two scripts
	/// under the same three numbers therefore makes construction fail, so a new script needs a
	/// version that is not used yet.
	/// </summary>
	public MigrationScripts()
	{
		_scripts.Add(ScriptVersion.BuildFrom(3, 0, 1), Script3001.RefreshLineStylesForIndicators);
		_scripts.Add(ScriptVersion.BuildFrom(3, 2, 1), Script3201.RefreshLineStyleForForecastIndicator);
		_scripts.Add(ScriptVersion.BuildFrom(3, 2, 2), Script3202.AddLevelsForFibonacciRetracement);
		_scripts.Add(ScriptVersion.BuildFrom(3, 7, 1), Script3701.UpdateTargetsOptionToBeOnByDefault);
		_scripts.Add(ScriptVersion.BuildFrom(3, 7, 2), Script3702.MigrateHubLoginMementoToCidLoginMemento);
		_scripts.Add(ScriptVersion.BuildFrom(3, 8, 1), Script3801.UpdatePositionsAndOrdersOptionToBeOnByDefault);
		_scripts.Add(ScriptVersion.BuildFrom(3, 8, 2), Script3802.SetDefaultShiftParameterValueForIndicators);
		_scripts.Add(ScriptVersion.BuildFrom(3, 10, 2), Script31002.AddLevelIdsForFibonacciRetracement);
		_scripts.Add(ScriptVersion.BuildFrom(3, 10, 3), Script31003.UpdateChartSettingsServiceMemento);
		_scripts.Add(ScriptVersion.BuildFrom(3, 11, 4), Script31104.ExtractMobileChartFramePeriodMemento);
		_scripts.Add(ScriptVersion.BuildFrom(3, 11, 5), Script31105.TurnOnIndicatorTitles);
		_scripts.Add(ScriptVersion.BuildFrom(3, 11, 7), Script31107.UpdateDisabledForFrSymbolStateToUnknownState);
		_scripts.Add(ScriptVersion.BuildFrom(3, 11, 8), Script31108.AddTimestampToRecentlyUsedIndicators);
		_scripts.Add(ScriptVersion.BuildFrom(3, 11, 9), Script31109.MigrateChartParametersToPerCtidParameters);
		_scripts.Add(ScriptVersion.BuildFrom(4, 3, 1), Script4301.MigrateAutochartistPersistenceServiceMemento);
		_scripts.Add(ScriptVersion.BuildFrom(4, 3, 2), Script4302.MigrateStrategySorting);
		_scripts.Add(ScriptVersion.BuildFrom(4, 4, 1), Script4401.TurnOnPriceAlerts);
		_scripts.Add(ScriptVersion.BuildFrom(4, 4, 2), Script4402.RemoveCacheFolder);
		_scripts.Add(ScriptVersion.BuildFrom(4, 4, 3), Script4403.UpdateDefaultRoiPeriodForCopyFilter);
		_scripts.Add(ScriptVersion.BuildFrom(4, 5, 1), Script4501.MigrateLastLoggedInUserInformationToPerCtid);
		_scripts.Add(ScriptVersion.BuildFrom(4, 5, 2), Script4502.RemoveOldCacheFolders);
		_scripts.Add(ScriptVersion.BuildFrom(4, 5, 3), Script4503.FixRectangleOpacity);
		_scripts.Add(ScriptVersion.BuildFrom(4, 6, 1), Script4601.AddDefaultVibrationOptionForDrawings);
		_scripts.Add(ScriptVersion.BuildFrom(4, 6, 2), Script4602.SetWeakMagnetAsDefaultForDrawings);
		_scripts.Add(ScriptVersion.BuildFrom(4, 6, 3), Script4603.SetFibonacciLevelsLineParameters);
		_scripts.Add(ScriptVersion.BuildFrom(4, 7, 1), Script4701.SetCorrectOpacity);
		_scripts.Add(ScriptVersion.BuildFrom(4, 7, 2), Script4702.ConvertIndicatorValuesFromObjectToModel);
		_scripts.Add(ScriptVersion.BuildFrom(5, 0, 1), Script5001.MigrateCharts);
		_scripts.Add(ScriptVersion.BuildFrom(5, 0, 2), Script5002.MigrateDefaultOrderStakesAndVolumes);
		_scripts.Add(ScriptVersion.BuildFrom(5, 0, 3), Script5003.MigrateDrawingsEnums);
		_scripts.Add(ScriptVersion.BuildFrom(5, 0, 4), Script5004.DropCachedDealHistory);
		_scripts.Add(ScriptVersion.BuildFrom(5, 1, 1), Script5101.CleanWhatsNewScreenShownMementoFromTrueToFalse);
		_scripts.Add(ScriptVersion.BuildFrom(5, 2, 1), Script5201.ClearOldMementoes);
	}

	/// <summary>
	/// Returns the field itself, not a copy. Entries a caller adds or removes are seen by every
	/// later caller of GetScripts.
	/// </summary>
	public Dictionary<ScriptVersion, Action<IStorageCollection>> GetScripts()
	{
		return _scripts;
	}
}
