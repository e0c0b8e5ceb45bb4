/*
 * Persists the calculation mode as an int. The map reads the source's CalculationMode with an int
 * cast and writes the stored int back into the memento's property.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings.RiskReward
{
    public sealed class RiskRewardDrawingCalculationModeDefaultsMemento: IRootMemento
    {
        public int CalculationMode { get; set; }
    }

    public sealed class RiskRewardDrawingCalculationModeDefaultsMementoMap: ClassMap<RiskRewardDrawingCalculationModeDefaultsMemento>
    {
        public RiskRewardDrawingCalculationModeDefaultsMementoMap()
        {
            Map(m => m.CalculationMode, s => (int)s.CalculationMode, (m, value) => m.CalculationMode = value);
        }
    }
}
