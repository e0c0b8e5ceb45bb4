/*
 * Result of the start copying warning; Canceled equals Other, so both compare equal as 0.
 */
namespace Mobile.ViewModels.Apps.CopyApp.Copying
{
    public enum StartCopyingWarningResult
    {
        Other = 0,
        Ok = 1,
        Canceled = Other,
    }
}
