namespace Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog
{
    /// <summary>
    /// How the dialog offering to open the first live account in a browser ended.
    /// </summary>
    public enum CreateFirstAccountInBrowserDialogResult
    {
        /// <summary>The account page was opened in the external browser.</summary>
        UrlOpened,

        /// <summary>The account page was opened in the app's own browser page.</summary>
        InternalBrowserOpened,

        /// <summary>The user chose to log in with another cTrader ID instead.</summary>
        CtidChanged
    }
}
