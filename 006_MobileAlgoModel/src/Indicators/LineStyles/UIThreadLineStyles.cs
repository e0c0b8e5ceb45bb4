/*
 * Keeps the chart's UI-thread lines and restyles them from a set of indicator line styles. Each
 * line is matched to the style whose metadata Type equals the line's Type.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Threading.Asserts;

namespace Mobile.AlgoModel.Indicators.LineStyles
{
    public class UIThreadLineStyles : List<UIThreadLine>, IUIThreadLineStyles
    {
        public UIThreadLineStyles(IEnumerable<UIThreadLine> collection) : base(collection)
        {
        }

        public void Update(IEnumerable<IIndicatorLineStyle> indicatorLineSettings)
        {
            ThreadAssert.IsUI();

            // Copied to a list so the input is enumerated once, not once per line.
            var lineStyles = indicatorLineSettings.ToList();

            foreach (var uiThreadLine in this)
            {
                // Lines without a matching style keep their current parameters; two styles with
                // the same Type make SingleOrDefault throw.
                var lineStyle = lineStyles.SingleOrDefault(lineStyle => lineStyle.Metadata.Type == uiThreadLine.Type);
                if (lineStyle != null)
                {
                    uiThreadLine.Update(lineStyle.ToLineParameters());
                }
            }
        }
    }
}
