/*
 * Persists whether the drawings setup switcher has been shown; callers both read and set the flag.
 */
using Core.Container;
using Mobile.Domain.Persistence;
namespace Mobile.ViewModels.Chart.Drawings.DrawingsSetUpSwitcher
{
    public interface IChartDrawingsSetUpSwitcherPersistenceService
    {
        bool IsShown { get; set; }
    }
}
