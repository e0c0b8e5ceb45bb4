namespace Mobile.ViewModels.Services.Dialogs
{
    /// <summary>
    /// What the user chose in the dialog that asks to log in again.
    /// </summary>
    public enum ReloginDialogResult
    {
        /// <summary>The user agreed and was logged out, so that they can log in again.</summary>
        LoggedOut,

        /// <summary>The user declined; the session stays as it was.</summary>
        Declined
    }
}
