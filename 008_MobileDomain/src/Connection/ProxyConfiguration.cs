using System;

namespace Mobile.Domain.Connection
{
    /// <summary>
    /// Configuration of proxy infos.
    /// </summary>
    /// <param name="GenerationTime">
    /// Time of generating.
    /// </param>
    /// <param name="ClientIp">
    /// Client IP.
    /// </param>
    /// <param name="ProxyInfos">
    /// Array of proxy info.
    /// </param>
    public sealed record ProxyConfiguration(DateTime GenerationTime, string ClientIp, IProxyInfo[] ProxyInfos)
        : IProxyConfiguration
    {
    }
}
