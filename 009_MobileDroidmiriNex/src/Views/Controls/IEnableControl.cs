namespace Mobile.Droid.miriNex.Views.Controls
{
    /// <summary>
    /// A control whose Enabled property the binding can set.
    /// </summary>
    public interface IEnableControl
    {
        bool Enabled { get; set; }
    }
}
