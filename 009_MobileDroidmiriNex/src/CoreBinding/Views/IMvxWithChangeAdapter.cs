using Android.Widget;

namespace Mobile.Droid.miriNex.CoreBinding.Views;

/// <summary>
/// A view group whose children are the views of its adapter, kept in step with the adapter's
/// collection changes (see MvxViewGroupExtensions.UpdateDataSetFromChange).
/// </summary>
public interface IMvxWithChangeAdapter
{
    IAdapter Adapter { get; }
}
