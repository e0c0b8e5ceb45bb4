/*
 * The result of one settings promise. The private constructor and the two factory methods keep a
 * success (with data and a null error) apart from a failure (with an error and null data). Readers
 * should therefore check Succeed or Error.HasValue before using Data.
 */
using Mobile.AlgoModel.Messages.SymbolsApi;
using Mobile.Domain.Promises;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
public class BigSymbolSettingsDataPromiseResult : PromiseResult
{
    private BigSymbolSettingsDataPromiseResult( bool succeed, SymbolInfoData data, BigSymbolSettingsDataPromiseError? error ) : base( succeed )
    {
        Data = data;
        Error = error;
    }

    public SymbolInfoData Data { get; }
    public BigSymbolSettingsDataPromiseError? Error { get; }

    public static BigSymbolSettingsDataPromiseResult CreateSuccess( SymbolInfoData data )
    {
        return new BigSymbolSettingsDataPromiseResult( true, data, null );
    }

    public static BigSymbolSettingsDataPromiseResult CreateFailed( BigSymbolSettingsDataPromiseError error )
    {
        return new BigSymbolSettingsDataPromiseResult( false, null, error );
    }
}
}
