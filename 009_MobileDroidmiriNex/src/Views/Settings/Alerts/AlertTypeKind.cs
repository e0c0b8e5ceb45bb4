namespace Mobile.Droid.miriNex.Views.Settings.Alerts
{
    /// <summary>
    /// Which switches an alert row shows.
    /// </summary>
    public enum AlertTypeKind
    {
        EmailOnly,
        PushOnly,
        PushAndEmail,
        MarginCall
    }
}
