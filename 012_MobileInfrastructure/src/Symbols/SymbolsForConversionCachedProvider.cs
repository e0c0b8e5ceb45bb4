/*
 * Caches the conversion-symbol promises of an inner provider, one per ordered pair of asset
 * instances. Get returns the stored promise for a (from, to) pair or creates one through the inner
 * provider. Because the promise itself is cached, every later caller shares its outcome, including
 * a failure. This lasts until the inner provider's ready status changes and the whole map is
 * cleared.
 */
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers;
using System;
using System.Collections.Concurrent;

namespace Mobile.Infrastructure.Symbols
{
    [Export(InstanceKind.Singleton, typeof(ISymbolsForConversionCachedProvider))]
    public class SymbolsForConversionCachedProvider : ReadyStatusWrapper, ISymbolsForConversionCachedProvider
    {
        private readonly ISymbolsForConversionProvider _symbolsForConversionProvider;
        /// <summary>
        /// Keys compare assets by reference, not by value.
        /// </summary>
        private readonly ConcurrentDictionary<SymbolConversionKey, IPromise<GetSymbolsForConversionResult>> _promisesMap
            = new ConcurrentDictionary<SymbolConversionKey, IPromise<GetSymbolsForConversionResult>>();

        public SymbolsForConversionCachedProvider(ISymbolsForConversionProvider symbolsForConversionProvider) : base(
            symbolsForConversionProvider)
        {
            _symbolsForConversionProvider = symbolsForConversionProvider;
            _symbolsForConversionProvider.IsReadyChanged += OnInnerProviderIsReadyChanged;
        }

        public IPromise<GetSymbolsForConversionResult> Get(IAsset from, IAsset to)
        {
            // Under concurrent calls, GetOrAdd may run PromiseFactory more than once for the same
            // key, but only one promise is stored and returned to all callers.
            return _promisesMap.GetOrAdd(new SymbolConversionKey(from, to), PromiseFactory);
        }

        private void OnInnerProviderIsReadyChanged()
        {
            // Clearing drops every cached promise, including failed ones, so the next Get for each
            // pair asks the inner provider again.
            _promisesMap.Clear();
        }

        private IPromise<GetSymbolsForConversionResult> PromiseFactory(SymbolConversionKey key)
        {
            return _symbolsForConversionProvider.Get(key.From, key.To);
        }

        public override void Dispose()
        {
            _symbolsForConversionProvider.IsReadyChanged -= OnInnerProviderIsReadyChanged;
            base.Dispose();
        }

        private sealed class SymbolConversionKey : IEquatable<SymbolConversionKey>
        {
            public SymbolConversionKey(IAsset from, IAsset to)
            {
                From = from;
                To = to;
            }

            public IAsset From { get; }

            public IAsset To { get; }

            public bool Equals(SymbolConversionKey other)
            {
                if (other is null)
                {
                    return false;
                }

                // Two distinct asset objects that describe the same asset produce different keys,
                // and order matters: (A, B) and (B, A) are separate entries.
                return ReferenceEquals(From, other.From) && ReferenceEquals(To, other.To);
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as SymbolConversionKey);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // For example, if From hashes to 1 and To hashes to 2, the result is 397 ^ 2 =
                    // 399; a null asset contributes 0.
                    return ((From?.GetHashCode() ?? 0) * 397)
                        ^ (To?.GetHashCode() ?? 0);
                }
            }
        }
    }
}
