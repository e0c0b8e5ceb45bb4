using Core.Container;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.Autochartists;

/// <summary>
/// The address of a card's image; the view loads the picture from it.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IImageViewModel))]
public class ImageViewModel : ViewModel, IImageViewModel
{
    public ImageViewModel(string imageUrl)
    {
        ImageUrl = imageUrl;
    }

    public string ImageUrl { get; }
}
