/*
 * Holds the currency string and limited-risk flag that the geo-IP factories produce and that the
 * CreateAccount overrides read when building a request.
 */
namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public class CreateDefaultLinkedAccountParams
    {
        public CreateDefaultLinkedAccountParams(
            string currency,
            bool isLimitedRisk)
        {
            Currency = currency;
            IsLimitedRisk = isLimitedRisk;
        }

        public string Currency { get; }
        public bool IsLimitedRisk { get; }
    }
}
