/*
 * Sticky button states: enabled for selling, enabled for buying, or disabled.
 */
namespace Mobile.ViewModels.Orders.Modify.Position
{
    public enum StickyButtonState
    {
        EnabledSell,
        EnabledBuy,
        Disabled,
    }
}
