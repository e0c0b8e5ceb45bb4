namespace Mobile.ViewModels.Controls.Protection.StopLoss;

/// <summary>
/// The three guaranteed stop loss states: none, disabled or full access.
/// </summary>
public enum GuaranteedStopLossState
{
    None,
    Disabled,
    FullAccess,
    /// <summary>
    /// The name that the target trade view reads for FullAccess.
    /// </summary>
    Enabled = FullAccess
}
