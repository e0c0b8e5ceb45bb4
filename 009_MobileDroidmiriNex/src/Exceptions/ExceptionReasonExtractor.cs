/*
 * Reports an empty string as the reason for any exception.
 */
using System;
using Core.Tools.Application.Exceptions;

namespace Mobile.Droid.miriNex.Exceptions
{
    public class ExceptionReasonExtractor : IExceptionReasonExtractor
    {
        public string GetReason(Exception exception) => string.Empty;
    }
}
