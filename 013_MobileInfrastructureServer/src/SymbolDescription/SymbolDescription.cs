/*
 * Immutable value holding a symbol's id, logo bytes and HTML description; the constructor stores
 * the given array and strings as they are, without copying or checks.
 */
using Mobile.Domain.SymbolDescription;

namespace Mobile.Infrastructure.Server.SymbolDescription
{
    public class SymbolDescription : ISymbolDescription
    {
        public SymbolDescription(long symbolId, byte[] symbolLogo, string longDescription)
        {
            SymbolId = symbolId;
            ImageByteArray = symbolLogo;
            DescriptionHtml = longDescription;
        }

        public string DescriptionHtml { get; }
        public byte[] ImageByteArray { get; }
        public long SymbolId { get; }
    }
}
