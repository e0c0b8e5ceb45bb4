using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Infrastructure.Server.Symbols;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// The symbol made by the program's translator keeps the description that the server's symbol carries (a deal's details show it).
/// </summary>
public class SymbolTranslatorTests
{
    [Fact]
    public void A_symbol_keeps_the_servers_description()
    {
        var translator = new ExportContainer([typeof(SymbolTranslator).Assembly]).Resolve<ISymbolTranslator>();

        var symbol = translator.Translate(new ProtoSymbol { SymbolId = 2, Name = "GBPUSD", Digits = 5, Description = "British Pound vs US Dollar" }, null, null, null, null);

        Assert.Equal("British Pound vs US Dollar", symbol.Description);
    }
}
