/*
 * Decides whether a plugin request may be sent by checking its payload type against a fixed set of
 * integers; any value outside the set is rejected.
 */
using System.Collections.Generic;

using Core.Container;
using Core.Tools.Security;
using Mobile.Domain.Plugin.Request;

namespace Mobile.Infrastructure.WebView.Plugins;

[Export(typeof(IPluginRequestWhitelist))]
public class PluginRequestWhitelist : IPluginRequestWhitelist
{
    private readonly HashSet<int> _allowedRequestTypes = new() { 175, 176, 477, 178, 841, 163, 858, 601, 608, 143, 144, 145, 146, 147 };

    public bool IsAllowed(int payloadType)
        => _allowedRequestTypes.Contains(payloadType);
}
