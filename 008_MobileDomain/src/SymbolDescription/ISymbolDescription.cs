/*
 * Symbol description as HTML text, image bytes and the id of the symbol it belongs to.
 */
namespace Mobile.Domain.SymbolDescription
{
    public interface ISymbolDescription
    {
        string DescriptionHtml { get; }
        byte[] ImageByteArray { get; }
        long SymbolId { get; }
    }
}
