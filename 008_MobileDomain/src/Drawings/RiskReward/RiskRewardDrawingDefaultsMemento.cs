/*
 * Persisted default styles for new risk/reward drawings, with one group of color, line width, line
 * dash and opacity for risk and one for reward. The map copies all eight values in both
 * directions.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Chart;
using Mobile.Domain.Extensions;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings.RiskReward
{
    public sealed class RiskRewardDrawingDefaultsMemento: IRootMemento
    {
        /// <summary>
        /// Initial defaults: red risk and green reward, width 1, dash 5 and 30% opacity. These
        /// apply when no stored values replace them, and 30 lies within the drawing's 3..80 opacity
        /// bounds.
        /// </summary>
        public ColorMemento RiskColor { get; set; } = ChartConstants.DefaultRedArgb.ToColorMemento();

        public int RiskLineWidth { get; set; } = 1;

        public int RiskLineDash { get; set; } = 5;

        public int RiskOpacityPercent { get; set; } = 30;

        public ColorMemento RewardColor { get; set; } = ChartConstants.DefaultGreenArgb.ToColorMemento();

        public int RewardLineWidth { get; set; } = 1;

        public int RewardLineDash { get; set; } = 5;

        public int RewardOpacityPercent { get; set; } = 30;
    }

    public sealed class RiskRewardDrawingDefaultsMementoMap: ClassMap<RiskRewardDrawingDefaultsMemento>
    {
        public RiskRewardDrawingDefaultsMementoMap()
        {
            // The colors are ColorMemento objects and go through MapAsReference. The six int
            // values go through Map.
            MapAsReference(m => m.RiskColor, s => s.RiskColor, (m, value) => m.RiskColor = value);
            Map(m => m.RiskLineWidth, s => s.RiskLineWidth, (m, value) => m.RiskLineWidth = value);
            Map(m => m.RiskLineDash, s => s.RiskLineDash, (m, value) => m.RiskLineDash = value);
            Map(m => m.RiskOpacityPercent, s => s.RiskOpacityPercent, (m, value) => m.RiskOpacityPercent = value);
            
            MapAsReference(m => m.RewardColor, s => s.RewardColor, (m, value) => m.RewardColor = value);
            Map(m => m.RewardLineWidth, s => s.RewardLineWidth, (m, value) => m.RewardLineWidth = value);
            Map(m => m.RewardLineDash, s => s.RewardLineDash, (m, value) => m.RewardLineDash = value);
            Map(m => m.RewardOpacityPercent, s => s.RewardOpacityPercent, (m, value) => m.RewardOpacityPercent = value);
        }
    }
}
