/*
 * The Copying tab's overflow item that opens the e-mail statements page. The base class handles
 * navigation to the e-mail statements view model; this class supplies only the item kind and the
 * title.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.TabToolbarItems;

/// <summary>
/// The Copying tab's overflow item that opens the e-mail statements page.
/// </summary>
[Export(InstanceKind.Dependency)]
public class EmailStatementsToolbarItemViewModel : NavigationToolbarItemBase<IEmailStatementsViewModel>
{
    /// <summary>
    /// The Email kind identifies the item in the tab toolbar; navigation is built by the base from
    /// the two services.
    /// </summary>
    public EmailStatementsToolbarItemViewModel(INavigationService navigationService, INavigationCommandFactory navigationCommandFactory)
        : base(TabToolbarItemKind.Email, navigationService, navigationCommandFactory)
    {
    }

    public override string Title => MobileStrings.EmailAlerts_EmailStatements;
}
