/*
 * A generic contract that translates a proto object to a domain object asynchronously, returning a
 * Result and taking a cancellation token.
 */
using Core.Tools.Cancellation;
using Core.Tools.Tasks;

namespace Mobile.Infrastructure.Server.Translators;

public interface IAsyncSymbolDependentTranslator<in TProto, TDomain>
{
    Task<Result<TDomain>> TranslateAsync(TProto protoObject,
        IPublicCancellationToken publicCancellationToken);
}
