/*
 * Copies the per-symbol default stake map and the per-symbol default volume map, each kept in its
 * own stored memento, into four new keys in that same memento, one key for each of four prefixed
 * names. Stakes are migrated before volumes, but the two steps share no state, so one can be
 * skipped without affecting the other.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations
{
    public class Script5002
    {

        /// <summary>
        /// Each step checks its own preconditions and returns quietly when data is absent, so on
        /// storage holding neither memento this call changes nothing.
        /// </summary>
        public static void MigrateDefaultOrderStakesAndVolumes(IStorageCollection storageCollection)
        {
            MigrateDefaultOrderStakes(storageCollection);
            MigrateDefaultOrderVolumes(storageCollection);
        }

        private static void MigrateDefaultOrderStakes(IStorageCollection storageCollection)
        {
            // A missing storage, a null memento, or an entry that is not exactly a
            // Dictionary<string, decimal> (null or another map type) ends the step with no change.
            if (!storageCollection.TryGetStorage("NewOrdersStakePersistenceServiceMemento", out var newOrdersStakePersistenceServiceMemento))
            {
                return;
            }
            if (newOrdersStakePersistenceServiceMemento == null)
            {
                return;
            }

            if (!(newOrdersStakePersistenceServiceMemento["DefaultStakesPerSymbol"] is Dictionary<string, decimal> defaultStakesPerSymbol))
            {
                return;
            }

            // ToDictionary builds a separate map for each key, so later edits to one set of
            // defaults do not show in the others. The copies use the default string comparer, and
            // the source entry is left in place.
            newOrdersStakePersistenceServiceMemento.SetData("AutochartistDefaultStakesPerSymbol", defaultStakesPerSymbol.ToDictionary(pair => pair.Key, pair => pair.Value));
            newOrdersStakePersistenceServiceMemento.SetData("TradingCentralDefaultStakesPerSymbol", defaultStakesPerSymbol.ToDictionary(pair => pair.Key, pair => pair.Value));
            newOrdersStakePersistenceServiceMemento.SetData("QuickTradePanelDefaultStakesPerSymbol", defaultStakesPerSymbol.ToDictionary(pair => pair.Key, pair => pair.Value));
            newOrdersStakePersistenceServiceMemento.SetData("CreateOrderDefaultStakesPerSymbol", defaultStakesPerSymbol.ToDictionary(pair => pair.Key, pair => pair.Value));
        }

        private static void MigrateDefaultOrderVolumes(IStorageCollection storageCollection)
        {
            if (!storageCollection.TryGetStorage("NewOrdersVolumePersistenceServiceMemento", out var newOrdersVolumePersistenceServiceMemento))
            {
                return;
            }
            if (newOrdersVolumePersistenceServiceMemento == null)
            {
                return;
            }

            // Same checks and copy pattern as the stake step, applied to the volume memento.
            if (!(newOrdersVolumePersistenceServiceMemento["DefaultVolumesPerSymbol"] is Dictionary<string, decimal> defaultVolumesPerSymbol))
            {
                return;
            }

            newOrdersVolumePersistenceServiceMemento.SetData("AutochartistDefaultVolumesPerSymbol", defaultVolumesPerSymbol.ToDictionary(pair => pair.Key, pair => pair.Value));
            newOrdersVolumePersistenceServiceMemento.SetData("TradingCentralDefaultVolumesPerSymbol", defaultVolumesPerSymbol.ToDictionary(pair => pair.Key, pair => pair.Value));
            newOrdersVolumePersistenceServiceMemento.SetData("QuickTradePanelDefaultVolumesPerSymbol", defaultVolumesPerSymbol.ToDictionary(pair => pair.Key, pair => pair.Value));
            newOrdersVolumePersistenceServiceMemento.SetData("CreateOrderDefaultVolumesPerSymbol", defaultVolumesPerSymbol.ToDictionary(pair => pair.Key, pair => pair.Value));
        }
    }
}
