/*
 * Lists the pages the balance line can show.
 */
namespace Mobile.ViewModels.Controls.BalanceLine;

public enum BalanceLineState
{
    BalancePage,
    BalanceInUsdPage,
    FreeMarginPage,
    BonusesPage,
    TradingSessionsPage
}
