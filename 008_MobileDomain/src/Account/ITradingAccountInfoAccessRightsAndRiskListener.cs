/*
 * The callbacks behind AccessRightsOrRiskChanged, one for each kind of change.
 */
namespace Mobile.Domain.Account
{
    public interface ITradingAccountInfoAccessRightsAndRiskListener
    {
        void AccessRightsChanged();

        void IsLimitedRiskChanged();
    }
}
