/*
 * Describes the maintenance screen: a message plus hour, minute and second values. It adds
 * Droid-specific back-press handling, a hidden action bar and an analytics id. It is disposable,
 * so its owner must dispose it.
 */
using System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.MaintenanceMode
{
    public interface IMaintenanceModeViewModel : IDisposable, IDroidSpecificCustomBackPressedHandlerViewModel, IHidesActionBar, IAnalyticIdProvider
    {
        int Hour { get; }
        int Minute { get; }
        int Second { get; }
        string MaintenanceMessage { get; }
    }
}
