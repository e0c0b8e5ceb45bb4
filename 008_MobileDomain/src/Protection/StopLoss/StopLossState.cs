/*
 * Three states valued 0 to 2, and Enabled is another name for FullAccess (2).
 */
namespace Mobile.Domain.Protection.StopLoss
{
    public enum StopLossState
    {
        None,
        Disabled,
        FullAccess,
        Enabled = FullAccess
    }
}
