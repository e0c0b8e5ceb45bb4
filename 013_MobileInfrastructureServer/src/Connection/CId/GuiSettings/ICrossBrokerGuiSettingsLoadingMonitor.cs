namespace Mobile.Infrastructure.Server.Connection.CId.GuiSettings;

/// <summary>
/// Watches that the broker's GUI settings arrive after the first cTrader ID connection and logs an
/// error when they do not in time; it works from its creation on.
/// </summary>
public interface ICrossBrokerGuiSettingsLoadingMonitor
{
}
