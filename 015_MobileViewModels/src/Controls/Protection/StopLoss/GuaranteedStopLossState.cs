namespace Mobile.ViewModels.Controls.Protection.StopLoss;

/// <summary>
/// The three guaranteed stop loss states: none, disabled or full access.
/// </summary>
public enum GuaranteedStopLossState
{
    None,
    Disabled,
    FullAccess
}
