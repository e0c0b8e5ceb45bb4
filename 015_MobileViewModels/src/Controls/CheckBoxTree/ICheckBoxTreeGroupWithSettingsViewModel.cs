/*
 * A simple tree item that also exposes a settings command and whether the settings are visible.
 */
using Core.Binding.Core;

namespace Mobile.ViewModels.Controls.CheckBoxTree;

public interface ICheckBoxTreeGroupWithSettingsViewModel : ISimpleCheckBoxTreeItemViewModel
{
    public IMobileCommand OpenSettingsCommand { get; }
    public bool SettingsVisible { get; }
}
