/*
 * Reports connection status and server connectivity, and raises Changed, which carries no data.
 */
namespace Mobile.ViewModels.Controls.ActionBar;

public interface IConnectionStatusUIThreadProvider
{
    ConnectionStatusType ConnectionStatus { get; }
    bool IsServerConnected { get; }
    public event Action Changed;
}
