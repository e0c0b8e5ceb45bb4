/*
 * Lists the ways an action bar title can render, from plain text to connection notices.
 */
namespace Mobile.ViewModels.Controls.ActionBar;

public enum TitleViewType
{
    PlainText,
    AccountSelector,
    SymbolSelector,
    ConnectionNotificationConnecting,
    ConnectionNotificationWaitingForNetwork
}
