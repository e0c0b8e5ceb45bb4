using System;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

/// <summary>
/// Converts one server quote, reading the price of its side.
/// Quote type is derived from the proto quote itself, unlike IDepthEventTranslator, which takes it
/// as an argument.
/// </summary>
public interface IDepthQuoteTranslator
{
    /// <param name="protoDepthQuote">Биржевая котировка из прото сообщения протокола торгового сервера. <see cref="ProtoDepthQuote"/></param>
    /// <exception cref="InvalidOperationException"><label> Тип котировки <see cref="MarketDepthQuoteType"/>
    /// не определён, следовательно невалидна.</label></exception>
    DepthQuote ToDomain(ProtoDepthQuote protoDepthQuote);
}
