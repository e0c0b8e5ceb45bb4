/*
 * Provides a test tool command that shows the current broker configuration, rendered by
 * ToLogString, in a message box with an OK button.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Core.Container;
using Core.BrokerConfiguration;
using Domain.Parameters;
using LocalizedStrings;
using Services.Dialogs;
using ViewModels.Commands;

[Export(InstanceKind.SingleGlobal, new[] { typeof(IShowCurrentBrokerConfigurationCommand) })]
public sealed class ShowCurrentBrokerConfigurationCommand : MobileCommandBase, IShowCurrentBrokerConfigurationCommand
{
    public ShowCurrentBrokerConfigurationCommand(
        IBrokerConfigurationRepository brokerConfigurationRepository,
        IDialogService dialogService
    )
        : base(true, false)
    {
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _dialogService = dialogService;
    }

    protected override void ExecuteForMainThread()
    {
        // The configuration is read when the command runs, so the box shows whatever configuration
        // is current at that moment, not the one current when the command was created.
        _dialogService.ShowMessageBoxAsync("Current broker configuration", _brokerConfigurationRepository.CurrentBrokerConfiguration.ToLogString(), MobileStrings.OK);
    }

    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

    private readonly IDialogService _dialogService;
}
