/*
 * Converts ProtoSymbolCategory objects into domain categories; implementations are IDisposable, so
 * whoever owns one must dispose it.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.Infrastructure.Server.Translators;

public interface ISymbolCategoryTranslator : IDisposable
{
    ISymbolCategory ToDomain(ProtoSymbolCategory protoObject);
}
