using System;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

/// <summary>
/// Ask when the Ask field is set, otherwise Bid when the Bid field is set.
/// Documents the same InvalidOperationException as IDepthQuoteTranslator for a quote with no
/// defined type.
/// </summary>
public interface IDepthQuoteTypeProvider
{
    /// <param name="protoDepthQuote">Биржевая котировка из прото сообщения протокола торгового сервера. <see cref="ProtoDepthQuote"/></param>
    /// <exception cref="InvalidOperationException"><label> Тип котировки <see cref="MarketDepthQuoteType"/>
    /// не определён, следовательно невалидна.</label></exception>
    MarketDepthQuoteType GetQuoteType(ProtoDepthQuote protoDepthQuote);
}
