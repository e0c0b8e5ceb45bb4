namespace Mobile.ViewModels.Controls.Alerts;

/// <summary>
/// One alert raised through IAlertMessageService.
/// </summary>
public sealed record AlertMessage(string Title, AlertMessageIcon? Icon) : IAlertMessage;
