/*
 * Blotter news card with a title, an image, summary text and a command that shows the details.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;

namespace Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;

public interface IFxStreetNewsItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    IImageViewModel ImageViewModel { get; }

    string Summary { get; }

    IMobileCommand ShowDetailsCommand { get; }
}
