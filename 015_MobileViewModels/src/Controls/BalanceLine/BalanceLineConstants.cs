/*
 * Re-exports the localized DefaultValue as a const, which is compiled into each caller.
 */
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Controls.BalanceLine;

public static class BalanceLineConstants
{
    public const string DefaultValue = LocalizedStrings.DefaultValue;
}
