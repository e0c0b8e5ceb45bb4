namespace Mobile.Droid.miriNex.Services.MainActivity;

using Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// The current main activity, read on the main (logic) thread.
/// </summary>
public interface IMainThreadMainActivityProvider
{
    MainActivity MainActivity { get; }
}
