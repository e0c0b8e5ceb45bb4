namespace Mobile.ViewModels.Symbols
{
    public interface ISymbolStateDescriptionService
    {
    }
}
