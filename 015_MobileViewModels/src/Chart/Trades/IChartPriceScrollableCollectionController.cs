/*
 * Callers see the price-scrollable collection controller only as something to dispose once they
 * are finished with it.
 */
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Collections;
namespace Mobile.ViewModels.Chart.Trades;

public interface IChartPriceScrollableCollectionController : IDisposable
{
}
