using Android.Views;

namespace Mobile.Droid.miriNex.CoreBinding.Views;

/// <summary>
/// Gives the inflater a view or fragment inflates its layouts with.
/// </summary>
public interface ILayoutInflaterHolder
{
    LayoutInflater LayoutInflater { get; }
}
