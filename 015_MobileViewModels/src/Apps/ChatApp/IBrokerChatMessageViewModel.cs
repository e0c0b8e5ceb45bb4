using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

namespace Mobile.ViewModels.Apps.ChatApp;

/// <summary>
/// Chat message from the broker, with a troubleshooting click command attached.
/// </summary>
public interface IBrokerChatMessageViewModel : IChatMessageViewModel
{
    string BrokerName { get; }
        
    ITroubleshootingClickCommand TroubleshootingClickCommand { get; }
}
