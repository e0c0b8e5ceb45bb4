/*
 * Singleton flag that starts false; SetNeedToShow sets it and ResetNeedToShow clears it. It raises
 * no events, so consumers must read DoesNeedToShow themselves.
 */
using Core.Container;

namespace Mobile.Domain.Invite;

[Export(InstanceKind.Singleton, typeof(IShowPartnerTabOnAttributionStatusProvider))]
public class ShowPartnerTabOnAttributionStatusProvider: IShowPartnerTabOnAttributionStatusProvider
{
    public void SetNeedToShow() => DoesNeedToShow = true;

    public bool DoesNeedToShow { get; private set; }

    public void ResetNeedToShow() => DoesNeedToShow = false;
}
