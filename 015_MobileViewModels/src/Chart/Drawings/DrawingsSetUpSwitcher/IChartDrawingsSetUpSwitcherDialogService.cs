/*
 * Shows the drawings setup switcher dialog only when the implementation judges it needed.
 */
using Core.Container;
using Mobile.ViewModels.Services.Navigation;
namespace Mobile.ViewModels.Chart.Drawings.DrawingsSetUpSwitcher
{
    public interface IChartDrawingsSetUpSwitcherDialogService
    {
        void ShowIfNeeded();
    }
}
