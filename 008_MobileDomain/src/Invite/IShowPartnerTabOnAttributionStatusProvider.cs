/*
 * Flag for showing the partner tab, which can be set and reset explicitly.
 */
namespace Mobile.Domain.Invite;

public interface IShowPartnerTabOnAttributionStatusProvider
{
    bool DoesNeedToShow { get; }
    void SetNeedToShow();
            
    void ResetNeedToShow();
}
