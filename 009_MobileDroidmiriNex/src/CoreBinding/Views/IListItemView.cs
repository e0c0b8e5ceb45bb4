using Android.Views;

namespace Mobile.Droid.miriNex.CoreBinding.Views;

/// <summary>
/// A list row built from a layout template: its inflated content, the template it came from and
/// the item it shows.
/// </summary>
public interface IListItemView
{
    View Content { get; }

    int TemplateId { get; }

    object DataContext { get; set; }
}
