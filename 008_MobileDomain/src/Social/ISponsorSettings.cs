/*
 * Redirect switches for live and demo account creation, deposit and withdrawal, plus partner
 * profile visibility and availability.
 */
namespace Mobile.Domain.Social
{
    public interface ISponsorSettings
    {
        bool LiveAccountCreationRedirect { get; }
        bool DemoAccountCreationRedirect { get; }
        bool DepositRedirect { get; }
        bool WithdrawalRedirect { get; }
        bool ShowMyPartnerProfileSection { get; }
        bool IsAvailable { get; }
    }
}
