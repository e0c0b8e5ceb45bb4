/*
 * Creates the add-chart action button. Create takes no arguments, so any context must come from
 * the factory itself.
 */
using Core.Container;
using Mobile.Domain.Chart.Workspaces;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Apps.TradeApp.Charts;

public interface IAddChartActionButtonViewModelFactory
{
    IActionButtonViewModel Create();
}
