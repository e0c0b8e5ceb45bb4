/*
 * Help screen view model for copy trading. It exposes a help page address, a title and a
 * back-navigation flag. It also offers a command that sends a help email. The send-email button is
 * shown unless the current broker configuration hides it, and it is refreshed whenever that
 * configuration changes. One private cancellation token is created per instance; its public side
 * goes to every send, and Dispose cancels it.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Parameters;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Apps.CopyApp.Help;

[Export(InstanceKind.Transient, typeof(CopyHelpViewModel))]
public sealed class CopyHelpViewModel : ViewModel, ICopyHelpViewModel
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IThreadSafeField<bool> _canGoBack;
    private readonly IPrivateCancellationToken _privateCancellationToken;
    private readonly ISendCopyHelpEmailService _sendCopyHelpEmailService;
    /// <summary>
    /// Depends on the current broker configuration, so it is refreshed from
    /// CurrentBrokerConfigurationChanged.
    /// </summary>
    private readonly ICalculatedField<bool> _showSendEmailField;
    public string AnalyticScreenId { get; } = "CopyHelp";
    public string Url { get; } = "https://help.copytrading.example/menu/copy";

    public CopyHelpViewModel
    (
        ISendCopyHelpEmailService sendCopyHelpEmailService,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IDialogService dialogService,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        Func<IViewInteraction> viewInteractionFactory
    )
    {
        _sendCopyHelpEmailService = sendCopyHelpEmailService;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        // The inverse of HideCopyHelpMessageButton, evaluated against whichever configuration is
        // current when the field is read or refreshed.
        _showSendEmailField =
            CalculatedFields.CreateCalculatedField(this, nameof(ShowSendEmail), () => !_brokerConfigurationRepository.CurrentBrokerConfiguration.HideCopyHelpMessageButton);
        SendEmailCommand = asyncMobileRelayCommandFactory.Create
        (
            SendEmailAsync
        );
        // Created once and shared by all executions of SendEmailCommand, so a single Cancel in
        // Dispose reaches each pending send.
        _privateCancellationToken = privateCancellationTokenFactory.Create();
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnCurrentBrokerConfigurationChanged;
        GoBackViewInteraction = viewInteractionFactory();
        // Starts as false, is readable and writable through CanGoBack, and is disposed with the
        // view model.
        _canGoBack = ThreadSafeFields.CreateMutable(this, false);
    }

    public string Title => MobileStrings.Copy_cTraderCopyHelp;
    public bool ShowSendEmail => _showSendEmailField.Value;
    public IMobileCommand SendEmailCommand { get; }
    public bool CanGoBack
    {
        get => _canGoBack.Get();
        set => _canGoBack.Set(value);
    }

    public IViewInteraction GoBackViewInteraction { get; }

    private void OnCurrentBrokerConfigurationChanged()
    {
        _showSendEmailField.Refresh();
    }

    /// <summary>
    /// Passes the public side of the private token, so a send is still running at Dispose receives
    /// a cancelled token. The call's task is wrapped with HandleCancellation before it is awaited.
    /// </summary>
    private async Task SendEmailAsync()
    {
        await _sendCopyHelpEmailService.SendCopyHelpEmail(_privateCancellationToken.PublicToken).HandleCancellation();
    }

    /// <summary>
    /// The broker handler is removed first. The token is cancelled before the command and the field
    /// are disposed.
    /// </summary>
    public override void Dispose()
    {
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnCurrentBrokerConfigurationChanged;
        _privateCancellationToken.Cancel();
        SendEmailCommand.Dispose();
        _canGoBack.Dispose();
        base.Dispose();
    }
}
