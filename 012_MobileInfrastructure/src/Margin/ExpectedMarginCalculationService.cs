/*
 * Wraps a list of stakes or volumes for one symbol in an ExpectedMarginRequest and hands it to the
 * injected factory. The factory's promise is returned unchanged. Each call fills only one of
 * Stakes or Volumes, leaves the other null, and leaves TraderId at 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Margin
{
    [Export(typeof(IExpectedMarginCalculationService))]
    public class ExpectedMarginCalculationService : IExpectedMarginCalculationService
    {
        private readonly Func<ExpectedMarginRequest, ICalculateExpectedMarginsPromise> _promiseFactory;

        public ExpectedMarginCalculationService(Func<ExpectedMarginRequest, ICalculateExpectedMarginsPromise> promiseFactory)
        {
            _promiseFactory = promiseFactory;
        }

        public virtual IPromise<CalculateExpectedMarginsResult> CalculateByStakesAsync(IEnumerable<decimal> stakes, long symbolId)
        {
            // ToArray copies the sequence at call time, so later changes to the caller's
            // collection do not reach the request.
            return _promiseFactory(new ExpectedMarginRequest
            {
                SymbolId = symbolId,
                Stakes = stakes.ToArray()
            });
        }

        public virtual IPromise<CalculateExpectedMarginsResult> CalculateByVolumesAsync(IEnumerable<decimal> volumes, long symbolId)
        {
            return _promiseFactory(new ExpectedMarginRequest
            {
                SymbolId = symbolId,
                Volumes = volumes.ToArray()
            });
        }
    }
}
