/*
 * Names the environment kinds that ITradingAccountInfo.Type reports for an account.
 */
namespace Mobile.Domain.Account
{
    public enum EnvironmentType
    {
        Demo,
        Live,
        Real,
        MT5
    }
}
