/*
 * Builds report titles and hash tags for exceptions from two hash sources: the injected calculator
 * and a numeric hash service created per instance. The title also carries the product name and
 * version, read once at construction.
 */
using System;
using Core.Container;
using Core.Tools.Application.Exceptions;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    [Export(typeof(IExceptionSerializer))]
    public class ExceptionSerializer : IExceptionSerializer
    {
        private readonly IHashCodeCalculator _mobileHashCodeCalculator;
        private readonly NumericHashService _numericHashService;
        private readonly string _productNameWithVersion;

        public ExceptionSerializer(IInstrumentationConfigurationService instrumentationConfigurationService,
            IHashCodeCalculator mobileHashCodeCalculator)
        {
            _mobileHashCodeCalculator = mobileHashCodeCalculator;
            _productNameWithVersion = instrumentationConfigurationService.SimplifiedProductNameWithVersion;
            _numericHashService = NumericHashService.Create();
        }

        public string ComposeTitle(Exception exception)
        {
            string mobileHashCodeString = _mobileHashCodeCalculator.CalculateHashCode(exception);
            string trendBarsHashCodeString = _numericHashService.CalculateHashCode(exception);

            // Produces text like "Exception #<first> #<second> in <product and version>:", so both
            // hashes appear in the title.
            string title = $@"Exception #{mobileHashCodeString} #{trendBarsHashCodeString} in {_productNameWithVersion}:";
            return title;
        }

        public string ComposeHashCode(Exception exception)
        {
            string mobileHashCodeString = _mobileHashCodeCalculator.CalculateHashCode(exception);

            // Uses only the injected calculator's hash, prefixed with '#', matching the first tag
            // in the title.
            string title = "#" + mobileHashCodeString;
            return title;
        }
    }
}
