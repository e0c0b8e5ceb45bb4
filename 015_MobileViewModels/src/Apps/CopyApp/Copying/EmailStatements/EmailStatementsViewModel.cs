/*
 * Builds the page's groups once both follower repositories are ready. CreateGroupsIfReady runs in
 * the constructor and again on each IsReadyChanged of either repository. It does nothing until
 * both repositories are ready, or once any group exists. Groups exposes the private list through a
 * UI thread collection, and IsLoading tracks whether the groups are still pending.
 */
using System.Collections.ObjectModel;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

/// <summary>
/// The e-mail statements page of the Copying tab: once the followers have loaded, a group of the active copies and one of
/// the stopped ones (each group only when it has a follower), a statements switch per follower.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IEmailStatementsViewModel))]
public class EmailStatementsViewModel : ViewModel, IEmailStatementsViewModel, ITitleProvider
{
    private readonly IFollowingStartedFollowerRepository _startedFollowerRepository;
    private readonly IFollowingStoppedFollowerRepository _stoppedFollowerRepository;
    private readonly IEmailStatementsGroupViewModelFactory _groupViewModelFactory;
    private readonly ObservableCollection<ICheckBoxTreeGroupViewModel> _groups = new();

    public EmailStatementsViewModel(IFollowingStartedFollowerRepository startedFollowerRepository, IFollowingStoppedFollowerRepository stoppedFollowerRepository,
        IEmailStatementsGroupViewModelFactory groupViewModelFactory, IUIThreadDispatcher uiThreadDispatcher)
    {
        _startedFollowerRepository = startedFollowerRepository;
        _stoppedFollowerRepository = stoppedFollowerRepository;
        _groupViewModelFactory = groupViewModelFactory;
        Groups = new UIThreadCollection<ICheckBoxTreeGroupViewModel>(uiThreadDispatcher, _groups);
        _startedFollowerRepository.IsReadyChanged += CreateGroupsIfReady;
        _stoppedFollowerRepository.IsReadyChanged += CreateGroupsIfReady;
        CreateGroupsIfReady();
    }

    public string AnalyticScreenId => AnalyticScreen.EmailStatements;

    public string Title => MobileStrings.EmailAlerts_EmailStatements;

    public UIThreadCollection<ICheckBoxTreeGroupViewModel> Groups { get; }

    /// <summary>
    /// True while there are no groups and at least one repository is not ready. If both are ready
    /// but neither has followers, it becomes false with no groups at all.
    /// </summary>
    public bool IsLoading => _groups.Count == 0 && !(_startedFollowerRepository.IsReady && _stoppedFollowerRepository.IsReady);

    private void CreateGroupsIfReady()
    {
        // Once a group has been added this returns at once. With both repositories empty it can
        // run again on a later ready change and still adds nothing.
        if (_groups.Count > 0 || !_startedFollowerRepository.IsReady || !_stoppedFollowerRepository.IsReady)
            return;

        if (_startedFollowerRepository.Followers.Count > 0)
            _groups.Add(_groupViewModelFactory.Create(MobileStrings.Copy_Active, _startedFollowerRepository.Followers));
        if (_stoppedFollowerRepository.Followers.Count > 0)
            _groups.Add(_groupViewModelFactory.Create(MobileStrings.Stopped, _stoppedFollowerRepository.Followers));
        // This is raised even when no group was added, because readiness alone turns IsLoading
        // false.
        RaisePropertyChanged(nameof(IsLoading));
    }

    public override void Dispose()
    {
        _startedFollowerRepository.IsReadyChanged -= CreateGroupsIfReady;
        _stoppedFollowerRepository.IsReadyChanged -= CreateGroupsIfReady;
        // The groups are disposed before the UI thread collection that wraps their list.
        foreach (var group in _groups)
            group.Dispose();
        Groups.Dispose();
        base.Dispose();
    }
}
