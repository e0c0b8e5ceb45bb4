/*
 * Exposes the current page's action button view model and signals when it is replaced.
 */
namespace Mobile.ViewModels.Controls.ActionButton.Floating;

public interface ICurrentPageActionButtonViewModelProvider
{
    IActionButtonViewModel ActionButtonViewModel { get; }

    event Action ViewModelChanged;
}
