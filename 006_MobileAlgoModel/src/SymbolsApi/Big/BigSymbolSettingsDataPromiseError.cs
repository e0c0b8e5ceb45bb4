/*
 * Names two settings promise errors: Timeout, the zero value, and DynamicLeverageObtainingError.
 */
namespace Mobile.AlgoModel.SymbolsApi.Big;

public enum BigSymbolSettingsDataPromiseError
{
    Timeout,
    DynamicLeverageObtainingError
}
