/*
 * Registers a singleton whose default funds management amount is always null, so no default value
 * is supplied.
 */
using Core.Container;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

[Export(InstanceKind.Singleton, typeof(IFundsManagementDefaultAmountProvider))]
public class FundsManagementDefaultAmountProvider : IFundsManagementDefaultAmountProvider
{
    public decimal? DefaultAmount => null;
}
