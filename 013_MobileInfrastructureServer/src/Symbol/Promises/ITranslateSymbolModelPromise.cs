/*
 * Names a promise whose result is a SymbolModelPromiseResult; it adds no members, so anything
 * holding it uses only what IPromise offers.
 */
using System.Linq;
using System.Threading;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Symbols;

namespace Mobile.Infrastructure.Server.Symbol.Promises;

public interface ITranslateSymbolModelPromise : IPromise<SymbolModelPromiseResult>
{
}
