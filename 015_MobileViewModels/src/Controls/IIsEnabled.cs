namespace Mobile.ViewModels.Controls
{
    /// <summary>
    /// An item of a selector that can be shown but not chosen while IsEnabled is false.
    /// </summary>
    public interface IIsEnabled
    {
        bool IsEnabled { get; }
    }
}
