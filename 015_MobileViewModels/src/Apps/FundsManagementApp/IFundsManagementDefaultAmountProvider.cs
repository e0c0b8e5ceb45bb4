/*
 * Supplies an optional default funds management amount, where null means none.
 */
using Core.Container;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

public interface IFundsManagementDefaultAmountProvider
{
    decimal? DefaultAmount { get; }
}
