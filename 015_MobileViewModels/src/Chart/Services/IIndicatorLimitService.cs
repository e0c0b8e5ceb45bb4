/*
 * Decides whether one more indicator with the given metadata may be added to a main-thread
 * indicator service, and shows the limit warning asynchronously.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;
using System.Linq;
using System.Threading.Tasks;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;

namespace Mobile.ViewModels.Chart.Services;

public interface IIndicatorLimitService
{
    bool CanAddIndicator(IMainThreadIndicatorService mainThreadIndicatorService, IndicatorMetadata metadata);
    Task ShowWarning();
}
