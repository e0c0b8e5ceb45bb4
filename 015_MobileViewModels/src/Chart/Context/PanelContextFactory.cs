/*
 * Creates one panel context per call. Each gets a newly generated GUID string as its panel id and
 * a new PriceFormattingService built over the same scale precision source that the context also
 * stores.
 */
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Services;
using Core.Container;
using Core.Tools.Guid;

namespace Mobile.ViewModels.Chart.Context
{
    [Export(typeof(IPanelContextFactory), InstanceKind.Default)]
    public class PanelContextFactory : IPanelContextFactory
    {
        private readonly IGuidService _guidService;

        public PanelContextFactory(IGuidService guidService)
        {
            _guidService = guidService;
        }

        public IPanelContext Create(IChartContext chartContext, IScalePrecisionValueSource scalePrecisionValueSource)
        {
            string panelId = _guidService.CreateNewGuidString();
            // Not shared between panels: each panel gets its own formatting service instance.
            var priceFormattingService = new PriceFormattingService(scalePrecisionValueSource);
            return new PanelContext(
                panelId: panelId, chartContext: chartContext, scalePrecisionValueSource: scalePrecisionValueSource,
                priceFormattingService: priceFormattingService);
        }
    }
}
