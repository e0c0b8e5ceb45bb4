/*
 * Tests whether any bit of the flag is set, so for a combined flag one matching bit is enough.
 */
using Mobile.ViewModels.Controls.ActionBar;

namespace Mobile.ViewModels.Extensions
{
    public static class ActionBarStateExtensions
    {
        public static bool HasBitFlag(this ActionBarState actionBarState, ActionBarState flag)
        {
            return (actionBarState & flag) != 0;
        }
    }
}
