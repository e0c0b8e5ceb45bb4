namespace Mobile.ViewModels.Apps.Menu.Items.Refer
{
    /// <summary>
    /// What the refer entry of the menu opens: nothing (hidden), the referral programme or a simple share.
    /// </summary>
    public enum ReferMenuType
    {
        None,
        ReferralProgram,
        SimpleShare
    }
}
