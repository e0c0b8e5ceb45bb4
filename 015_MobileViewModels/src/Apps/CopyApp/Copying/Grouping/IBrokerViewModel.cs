using Core.Binding.Core;
using Mobile.ViewModels.Instrumentation.Collections;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Grouping;

/// <summary>
/// View Model for broker account grouping
/// </summary>
public interface IBrokerViewModel : IExpandableGroup<IExpandableParentAccountViewModel>, INotifyPropertyChanged
{
    /// <summary>
    /// Gets name of the account
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets broker name of the account
    /// </summary>
    string BrokerName { get; }

    /// <summary>
    /// Gets hint with platform statuses
    /// </summary>
    string PlantStatusTitle { get; }

    /// <summary>
    /// Gets command to open tooltip
    /// </summary>
    IMobileCommand InfoTooltipCommand { get; }
}
