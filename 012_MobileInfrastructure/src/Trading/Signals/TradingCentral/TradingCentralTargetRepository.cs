/*
 * Hands out reference-counted targets keyed by symbol alias and term together, so the same alias
 * with another term gets a separate target. The counter builds a missing target through
 * CreateTarget, which starts its load in the background. The load waits for the lazily resolved
 * loader to be ready, asks it for that alias and term, and copies the matching data into the
 * target. Failures are logged and leave the target as it was built.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Extensions;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.Domain.Trading.Signals.TradingCentral;

namespace Mobile.Infrastructure.Trading.Signals.TradingCentral
{
    /// <summary>
    /// One shared target per symbol alias and term, alive while someone holds it. A new target is loaded from the server
    /// once the loader is ready; it stays not ready until the server sends its data.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ITradingCentralTargetRepository))]
    public sealed class TradingCentralTargetRepository : ITradingCentralTargetRepository
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TradingCentralTargetRepository));

        private readonly Lazy<ITradingCentralTargetLoader> _loader;
        private readonly IReferenceCounter<TargetKey, TradingCentralTarget> _targets;

        public TradingCentralTargetRepository(IReferenceCounterFactory referenceCounterFactory, Lazy<ITradingCentralTargetLoader> loader)
        {
            _loader = loader;
            _targets = referenceCounterFactory.Create<TargetKey, TradingCentralTarget>(CreateTarget);
        }

        public IRW<ITradingCentralTarget> GetSingleTarget(string symbolAlias, TargetTerm targetTerm)
        {
            // A new TargetKey is built on every call, so sharing one target between callers rests
            // on TargetKey comparing by value.
            return _targets.GetOrCreate(new TargetKey(symbolAlias, targetTerm));
        }

        private TradingCentralTarget CreateTarget(TargetKey key)
        {
            var target = new TradingCentralTarget(key.SymbolAlias, key.TargetTerm);
            // Not awaited, so GetOrCreate returns at once; LoadAsync catches every exception
            // itself.
            LoadAsync(target).IgnoreResult();
            return target;
        }

        private async System.Threading.Tasks.Task LoadAsync(TradingCentralTarget target)
        {
            try
            {
                var loader = _loader.Value;
                await loader.ReadyAsync();
                var result = await loader.LoadAsync([target.SymbolAlias], target.Term, System.Threading.CancellationToken.None);
                var data = (result as TradingCentralTargetDownloadResult.Success)?.Data
                    .FirstOrDefault(d => d != null && d.SymbolAlias == target.SymbolAlias);
                if (data != null)
                {
                    target.Update(data);
                }
            }
            catch (Exception e)
            {
                _logger.Warn(e, $"Failed to load the TradingCentral target of {target.SymbolAlias}");
            }
        }
    }
}
