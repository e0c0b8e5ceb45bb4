namespace Mobile.ViewModels.Chart.Context
{
    /// <summary>
    /// Told on the UI thread when the Y transformation of a panel changed.
    /// </summary>
    public interface IPriceTransformationChangedListener
    {
        void OnYTransformationChanged();
    }
}
