/*
 * A single chart workspace entry that offers a command to remove it. The workspace is removable
 * only while the workspaces repository is online and the workspace is not the one currently
 * selected. The calculated field behind this recomputes on offline-status or selection changes and
 * then raises the command's CanExecuteChanged. Running the command asks for confirmation; after an
 * OK it tries the removal and shows an error message if the removal fails.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart.Workspaces;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Charts
{
    [Export(InstanceKind.Instance, typeof(IChartsWorkspaceViewModel))]
    public class ChartsWorkspaceViewModel : ViewModel, IChartsWorkspaceViewModel
    {
        readonly IChartsWorkspaceRepository _chartsWorkspaceRepository;
        readonly IDialogService _dialogService;
        readonly ICalculatedField<bool> _isRemovable;
        readonly IRemoveChartWorkspaceService _removeChartWorkspaceService;
        readonly IWorkspaceSelectorService _workspaceSelectorService;

        public ChartsWorkspaceViewModel(
            IChartsWorkspaceModel model,
            IMobileRelayCommandFactory mobileRelayCommandFactory, 
            IChartsWorkspaceRepository chartsWorkspaceRepository,
            IRemoveChartWorkspaceService removeChartWorkspaceService,
            IWorkspaceSelectorService workspaceSelectorService,
            IChartRepository chartRepository,
            IDialogService dialogService
        )
        {
            _chartsWorkspaceRepository = chartsWorkspaceRepository;
            _removeChartWorkspaceService = removeChartWorkspaceService;
            _workspaceSelectorService = workspaceSelectorService;
            _dialogService = dialogService;
            Model = model;

            // The command is created before _isRemovable because the field's change callback is
            // this command's RaiseCanExecuteChanged. The can-execute lambda reads IsRemovable only
            // when it is invoked.
            RemoveWorkspaceCommand = mobileRelayCommandFactory.Create
                (RemoveWorkspace, () => IsRemovable,  true);

            _isRemovable = CalculatedFields.CreateCalculatedField(this, nameof(IsRemovable),
                () => !_chartsWorkspaceRepository.IsOffline && !ReferenceEquals(_workspaceSelectorService.SelectedWorkspace, Model),
                RemoveWorkspaceCommand.RaiseCanExecuteChanged);

            _chartsWorkspaceRepository.OfflineStatusUpdated += _isRemovable.Refresh;
            _workspaceSelectorService.SelectedWorkspaceUpdated += _isRemovable.Refresh;
        }

        public string WorkspaceId => Model.WorkspaceId;
        public IChartsWorkspaceModel Model { get; }
        public bool IsRemovable => _isRemovable.Value;
        

        public IMobileCommand RemoveWorkspaceCommand { get; }

        /// <summary>
        /// If the dialog is declined or does not succeed, nothing happens. A removal attempt that
        /// returns false shows a generic error message box. The removal is not cancellable.
        /// </summary>
        private async void RemoveWorkspace()
        {
            var dialogResult = await _dialogService.ShowConfirmationAsync(
                MobileStrings.DeletingWorkspaceTitle,
                string.Format(MobileStrings.DeletingWorkspaceQuestion, Model.WorkspaceId), 
                MobileStrings.OK,
                MobileStrings.Cancel
            );

            // Only a successful dialog whose result is true (the OK button) goes on to the
            // removal.
            if (dialogResult.SucceededWith(true))
            {
                var isRemoved = await _removeChartWorkspaceService.TryRemoveWorkspaceAsync(WorkspaceId, PublicCancellationToken.None);
                if (!isRemoved )
                {
                    await _dialogService.ShowMessageBoxAsync(
                        MobileStrings.Error,
                        MobileStrings.WeApologizeForTheInconveniencePleaseTryAgainLaterIfTheProblemPersistsPleaseContactSupport,
                        MobileStrings.OK
                    );
                }
            }
        }

        /// <summary>
        /// The handlers are removed before the command is disposed, so a late refresh cannot raise
        /// CanExecuteChanged on a disposed command.
        /// </summary>
        public override void Dispose()
        {
            _chartsWorkspaceRepository.OfflineStatusUpdated -= _isRemovable.Refresh;
            _workspaceSelectorService.SelectedWorkspaceUpdated -= _isRemovable.Refresh;

            RemoveWorkspaceCommand.Dispose();

            base.Dispose();
        }
    }
}
