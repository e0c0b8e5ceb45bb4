/*
 * Gathers the mobile domain's memento maps into one mapping module. Its constructor hands the base
 * MapModule one factory per map, covering drawing defaults and level collections, watchlist
 * storage, chart tutorial and drawing set-up state, invite counts, symbol trading intervals,
 * holidays and futures settings, algo enablement and plugin settings. Each entry is a lambda
 * rather than a built map, so creating the map objects is left to MapModule.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Algo;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.FibonacciArc.Levels;
using Mobile.Domain.Drawings.FibonacciExpansion.Levels;
using Mobile.Domain.Drawings.FibonacciFan.Levels;
using Mobile.Domain.Drawings.FibonacciRetracement.Levels;
using Mobile.Domain.Drawings.FibonacciTimezones.Levels;
using Mobile.Domain.Drawings.Fillable;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Pitchfork.Levels;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Invite;
using Mobile.Domain.Persistence;
using Mobile.Domain.Plugin;
using Mobile.Domain.Watchlist;

namespace Mobile.Domain
{
    /// <summary>
    /// Adds no members of its own; all behaviour beyond these registrations comes from MapModule.
    /// </summary>
    public class MobileDomainMapModule : MapModule
    {
        /// <summary>
        /// The module registers maps only in this constructor, so a map for another memento type is
        /// added by appending a Register call to this list.
        /// </summary>
        public MobileDomainMapModule()
        {
            Register(() => new TextDrawingDefaultsMementoMap());
            Register(() => new RiskRewardDrawingDefaultsMementoMap());
            Register(() => new RiskRewardDrawingCalculationModeDefaultsMementoMap());
            Register(() => new DrawingLevelMementoMap());
            Register(() => new FibonacciLevelCollectionMementoMap());
            Register(() => new WatchlistSymbolsRootMementoMap());
            Register(() => new WatchlistSymbolsPerEnvironmentMementoMap());
            Register(() => new WatchlistSymbolsPerBrokerMementoMap());
            Register(() => new LastSelectedWatchlistPerBrokerMementoMap());
            Register(() => new LastSelectedWatchlistMementoMap());
            Register(() => new WatchlistNamePerKeyMementoMap());
            Register(() => new WatchlistSymbolMementoMap());
            Register(() => new ChartTutorialMementoMap());
            Register(() => new ChartDrawingsSetUpSwitcherMementoMap());
            Register(() => new PitchforkAndrewsLevelCollectionMementoMap());
            Register(() => new PitchforkSchiffLevelCollectionMementoMap());
            Register(() => new PitchforkModifiedSchiffLevelCollectionMementoMap());
            Register(() => new FibonacciArcLevelCollectionMementoMap());
            Register(() => new FibonacciExpansionLevelCollectionMementoMap());
            Register(() => new FibonacciTimezonesLevelCollectionMementoMap());
            // One generic collection map is registered twice, once for plain and once for fillable
            // drawing parameter mementos, so each parameter kind gets its own collection map; the
            // element maps for both kinds follow.
            Register(() => new DrawingParametersCollectionMementoMap<DrawingParametersMemento>());
            Register(() => new DrawingParametersCollectionMementoMap<FillableDrawingParametersMemento>());
            Register(() => new DrawingParametersMementoMap());
            Register(() => new FillableDrawingParametersMementoMap());
            Register(() => new FibonacciFanLevelCollectionMementoMap());
            Register(() => new InvitedTradersCountMementoMap());
            Register(() => new SymbolTradingIntervalMementoMap());
            Register(() => new SymbolHolidayMementoMap());
            // Trading intervals get maps at three levels: the single-symbol interval map above,
            // plus a watchlist-wide map and a per-symbol map.
            Register(() => new WatchlistSymbolsTradingIntervalsMementoMap());
            Register(() => new WatchlistSymbolTradingIntervalsMementoMap());
            Register(() => new SymbolFuturesSettingsMementoMap());
            Register(() => new AlgoAppEnabilityMementoMap());
            Register(() => new PluginSettingsMementoMap());
            Register(() => new PluginsMementoMap());
        }
    }
}
