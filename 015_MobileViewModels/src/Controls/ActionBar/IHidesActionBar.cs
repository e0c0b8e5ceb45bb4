namespace Mobile.ViewModels.Controls.ActionBar;

/// <summary>
/// A screen shown without the action bar.
/// </summary>
public interface IHidesActionBar
{
}
