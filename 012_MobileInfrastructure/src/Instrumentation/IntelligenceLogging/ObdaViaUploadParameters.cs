using System;
using System.Collections.Generic;
using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    /// <summary>
    /// One report: the address and the form fields, kept as given.
    /// </summary>
    internal class ObdaViaUploadParameters : IUploadParameters
    {
        public ObdaViaUploadParameters(Uri url, IEnumerable<IUploadParameter> parameters)
        {
            Url = url;
            Parameters = parameters;
        }

        public Uri Url { get; }

        public IEnumerable<IUploadParameter> Parameters { get; }
    }
}
