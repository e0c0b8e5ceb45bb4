/*
 * Builds a checkbox tree group from a title and a follower collection, making one item view model
 * per follower with the item factory. The followers are copied into an array when the group is
 * built, so later changes to the collection neither add nor remove items in that group.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

/// <summary>
/// A titled group with a statements switch per follower, in the order the followers come.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IEmailStatementsGroupViewModelFactory))]
public sealed class EmailStatementsGroupViewModelFactory : IEmailStatementsGroupViewModelFactory
{
    private readonly IEmailStatementItemViewModelFactory _itemViewModelFactory;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public EmailStatementsGroupViewModelFactory(IEmailStatementItemViewModelFactory itemViewModelFactory, IUIThreadDispatcher uiThreadDispatcher,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _itemViewModelFactory = itemViewModelFactory;
        _uiThreadDispatcher = uiThreadDispatcher;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    public ICheckBoxTreeGroupViewModel Create(string title, IRepositoryItems<IFollower> followers) =>
        new CheckBoxTreeGroupViewModel(title, followers.Select(_itemViewModelFactory.Create).ToArray(), _uiThreadDispatcher, _mobileRelayCommandFactory);
}
