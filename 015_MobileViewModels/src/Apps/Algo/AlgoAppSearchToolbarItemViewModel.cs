/*
 * Supplies the algo app's toolbar search button. Its command asks the algo address service for the
 * search address and writes that address into the algo app's url view model, which raises the
 * change to its listeners.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.CId.Configurations;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.Algo;

/// <summary>
/// The algo app's search button (shown while its page asks for it): opens the algo search page in the app's web view.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IAlgoAppSearchToolbarItemViewModel))]
public class AlgoAppSearchToolbarItemViewModel : ViewModel, IAlgoAppSearchToolbarItemViewModel
{
    private readonly IAlgoAppViewModel _algoAppViewModel;
    private readonly ICIdAlgoUrlService _algoUrlService;

    public AlgoAppSearchToolbarItemViewModel(IAlgoAppViewModel algoAppViewModel, ICIdAlgoUrlService algoUrlService)
    {
        _algoAppViewModel = algoAppViewModel;
        _algoUrlService = algoUrlService;

        // The command is created once here and disposed in Dispose, so the button keeps one
        // command for its whole lifetime.
        Command = new MobileRelayCommand(OpenSearch);
    }

    public TabToolbarItemKind Kind => TabToolbarItemKind.Search;

    public bool IsVisible => true;

    public IMobileCommand Command { get; }

    public string Title => MobileStrings.Search;

    private void OpenSearch()
    {
        // A failed lookup leaves the page as it is. Unlike AlgoAppUrlViewModel's own loads, this
        // assignment requests no history reset and leaves IsUrlWithAlgorithmSet unchanged.
        var result = _algoUrlService.GetAlgoSearchUrl();
        if (result.Succeed)
            _algoAppViewModel.UrlViewModel.CurrentUrl = result.Url;
    }

    public override void Dispose()
    {
        Command?.Dispose();

        base.Dispose();
    }
}
