using System.Collections.Generic;
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// A risk/reward choice row whatever the type of its value: its title and its options.
    /// </summary>
    public interface IRiskRewardChoiceParameterViewModel : INamedParameterViewModel
    {
        IReadOnlyList<IRiskRewardChoiceOptionViewModel> Options { get; }
    }

    /// <summary>
    /// One option of a risk/reward choice row: its title, whether it is the row's value, and the command that makes it so.
    /// </summary>
    public interface IRiskRewardChoiceOptionViewModel : INotifyPropertyChanged
    {
        string Title { get; }

        bool IsSelected { get; }

        IMobileCommand SelectCommand { get; }
    }
}
