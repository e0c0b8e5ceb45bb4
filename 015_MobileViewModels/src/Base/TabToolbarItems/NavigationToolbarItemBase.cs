/*
 * A base toolbar item whose navigation command is built once, at construction, from TViewModel and
 * an optional parameter. Subclasses supply the title and may override the kind and the visibility.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Base.TabToolbarItems;

/// <summary>
/// A toolbar item whose command opens the screen of TViewModel, with the given parameter.
/// </summary>
public abstract class NavigationToolbarItemBase<TViewModel> : ViewModel, IToolbarItemViewModel
{
    private readonly TabToolbarItemKind _kind;

    protected NavigationToolbarItemBase(TabToolbarItemKind kind,
                                        INavigationService navigationService,
                                        INavigationCommandFactory navigationCommandFactory,
                                        object? parameter = null)
    {
        _kind = kind;
        NavigationService = navigationService;
        // Built once, so the same target type and parameter serve every press for the whole life
        // of the item.
        Command = navigationCommandFactory.Create(typeof(TViewModel), parameter);
    }

    protected INavigationService NavigationService { get; }

    public virtual TabToolbarItemKind Kind => _kind;

    public virtual bool IsVisible => true;

    public IMobileCommand Command { get; }

    public abstract string Title { get; }

    public override void Dispose()
    {
        // The item owns the command it created and disposes it before the base.
        Command.Dispose();
        base.Dispose();
    }
}
