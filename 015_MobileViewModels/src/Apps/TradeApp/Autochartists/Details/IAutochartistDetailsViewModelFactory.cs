using Mobile.Domain.Autochartist;

namespace Mobile.ViewModels.Apps.TradeApp.Autochartists.Details;

public interface IAutochartistDetailsViewModelFactory
{
    /// <summary>
    /// The source names the place the details were opened from, for analytics.
    /// </summary>
    IAutochartistDetailsViewModel Create(IAutochartist autochartist, string symbolName, string source);
}
