namespace Mobile.ViewModels.Apps.Invite.InviteTabs
{
    /// <summary>
    /// The tabs of the invite app that a link or a deep link can open.
    /// </summary>
    public enum InviteTabs
    {
        InvitedTraders,
        PartnershipShareTab
    }
}
