/*
 * Immutable holder pairing the report endpoint URL with its upload parameters. The parameter
 * sequence is stored as given, so a lazy sequence is not evaluated until the uploader enumerates
 * it.
 */
using System;
using System.Collections.Generic;

using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.WebView.Plugins.Report;

internal class PluginReportUploadParameters : IUploadParameters
{
    public PluginReportUploadParameters(Uri url, IEnumerable<IUploadParameter> parameters)
    {
        Url = url;
        Parameters = parameters;
    }

    public Uri Url { get; }
    public IEnumerable<IUploadParameter> Parameters { get; }
}
