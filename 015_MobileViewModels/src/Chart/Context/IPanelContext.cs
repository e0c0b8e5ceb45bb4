/*
 * The per panel context. It pairs a panel id with its parent chart context, scale precision, price
 * formatting, and a settable Y transformation, whose changes are announced through
 * PriceTransformationChangedEvent.
 */
using Mobile.Domain.TestInstrumentation;
using Core.Tools.Performance;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Services;
using Mobile.Domain.Application.Events;

namespace Mobile.ViewModels.Chart.Context
{
    public interface IPanelContext
    {
        string PanelId { get; }
        IChartContext ChartContext { get; }
        IScalePrecisionValueSource ScalePrecisionValueSource { get; }
        IPriceFormattingService PriceFormattingService { get; }
        IYTransformation YTransformation { get; set; }
        IEvent<IPriceTransformationChangedListener> PriceTransformationChangedEvent { get; }
    }
}
