/*
 * Supplies the filtered settings tabs and a map from each tab kind to a type, reports ready
 * status, and is told through OnCurrentCultureChanged when the culture changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Settings.Tabs
{
    public interface ISettingsTabProvider : IReadyStatusProviderExtended, IDisposable
    {
        IEnumerable<ITabViewModel> FilteredTabViewModels { get; }
        Dictionary<SettingTabKind, Type> TabTypeByKind { get; }
        void OnCurrentCultureChanged();
    }
}
