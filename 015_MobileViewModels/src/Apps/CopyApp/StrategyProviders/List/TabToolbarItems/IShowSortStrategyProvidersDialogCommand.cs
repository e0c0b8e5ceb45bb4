using Core.Binding.Core;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

/// <summary>
/// Opens the dialog that picks the sort order of the strategy list.
/// </summary>
public interface IShowSortStrategyProvidersDialogCommand : IMobileCommand
{
}
