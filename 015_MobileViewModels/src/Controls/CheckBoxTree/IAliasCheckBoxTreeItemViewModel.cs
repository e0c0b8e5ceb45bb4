/*
 * A simple check-box tree item with an extra command that opens symbol aliases.
 */
using Core.Binding.Core;

namespace Mobile.ViewModels.Controls.CheckBoxTree;

public interface IAliasCheckBoxTreeItemViewModel : ISimpleCheckBoxTreeItemViewModel
{
    public IMobileCommand OpenSymbolAliasesCommand { get; }
}
