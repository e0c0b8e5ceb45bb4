/*
 * Limits repeated reports: exceptions are counted by their hash string and errors by their exact
 * text, each in its own counter. A report is allowed while its count stays at or below the
 * configured maximum.
 */
using System;
using Core.Tools.Application.Exceptions;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public class ObdaViaSpamPreventionService : IObdaViaSpamPreventionService
    {
        private readonly InstanceCounter<string> _errorsCounter;
        private readonly InstanceCounter<string> _exceptionsCounter;
        private readonly IHashCodeCalculator _hashCodeCalculator;
        private readonly uint _maxSentCount;

        public ObdaViaSpamPreventionService(IObdaViaParametersProvider obdaViaParametersProvider,
            IHashCodeCalculator hashCodeCalculator)
        {
            _maxSentCount = obdaViaParametersProvider.MaximumSimilarErrorsSent;
            _hashCodeCalculator = hashCodeCalculator;
            _exceptionsCounter = new InstanceCounter<string>();
            _errorsCounter = new InstanceCounter<string>();
        }

        public bool RegisterError(string error)
        {
            // With a maximum of 3, the first three identical errors return true and the fourth
            // returns false; a maximum of 0 refuses every error.
            return _errorsCounter.Count(error) <= _maxSentCount;
        }

        public bool RegisterException(Exception exception)
        {
            string mobileHashCodeString = _hashCodeCalculator.CalculateHashCode(exception);
            return _exceptionsCounter.Count(mobileHashCodeString) <= _maxSentCount;

        }
    }
}
