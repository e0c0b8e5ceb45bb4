/*
 * Rejects a deserialized proxy cloud configuration by throwing at the first broken rule and
 * otherwise returns quietly. Validate first checks that the root and its proxy list are non-null.
 * It then runs three checks in fixed order: each proxy has a DNS name or IPv4 address, no
 * non-empty host name repeats, and every listed environment is live or demo. A list with both a
 * bad address and a duplicate therefore reports only the address error.
 */
using Core.Container;
using Core.Tools.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Mobile.Infrastructure.Server.Connections.BestProxy.Json
{
    [Export(typeof(IJsonProxyCloudConfigurationValidator))]
    public class JsonProxyCloudConfigurationValidator : IJsonProxyCloudConfigurationValidator
    {
        public void Validate(JsonProxyCloudConfiguration proxyCloudConfiguration)
        {
            ValidateIsNotNull(proxyCloudConfiguration, nameof(proxyCloudConfiguration), "The root json object has not been deserialized.");
            // Must follow the root check, because reading ProxyList on a null root would throw
            // NullReferenceException instead of the intended ArgumentNullException.
            ValidateIsNotNull(proxyCloudConfiguration.ProxyList, "proxyList", "The proxyList in ProxyCloudConfiguration has not been deserialized.");
            ValidateProxyList(proxyCloudConfiguration);
        }

        private void ValidateProxyList(JsonProxyCloudConfiguration proxyCloudConfiguration)
        {
            // The list is materialized once, so all three checks enumerate the same items and a
            // lazy sequence is not replayed.
            var proxyInfoListAsArray = proxyCloudConfiguration.ProxyList.ToArray();
            ValidateThatProxyListHasCorrectAddresses(proxyInfoListAsArray);
            ValidateThatProxyListDoesNotContainProxiesWithTheSameHostName(proxyInfoListAsArray);
            ValidateEnvironments(proxyInfoListAsArray);
        }

        private void ValidateEnvironments(JsonProxyInfo[] proxyInfoListAsArray)
        {
            foreach (var proxyInfo in proxyInfoListAsArray)
            {
                if (!proxyInfo.ProxyEnvironments.IsNullOrEmpty())
                {
                    foreach (var proxyEnvironment in proxyInfo.ProxyEnvironments)
                    {
                        // The match is exact and case-sensitive, so "Live" or an empty type is
                        // rejected.
                        if (proxyEnvironment.EnvironmentType is not ("live" or "demo"))
                            throw new ArgumentException(
                                $"Wrong {proxyEnvironment.EnvironmentType} environment type. Only live, demo environment types are allowed");
                    }
                }
            }
        }

        private static void ValidateIsNotNull(object? someObject, string parameterName, string errorMessage)
        {
            if (someObject is null)
            {
                throw new ArgumentNullException(parameterName, errorMessage);
            }
        }

        private static void ValidateThatProxyListDoesNotContainProxiesWithTheSameHostName(IEnumerable<JsonProxyInfo> proxyInfoListAsArray)
        {
            // Proxies without a host name are skipped, so several IP-only proxies pass this check.
            var hostNameList = proxyInfoListAsArray
                .Where(proxyInfo => !string.IsNullOrEmpty(proxyInfo.HostName))
                .GroupBy(proxyInfo => proxyInfo.HostName);
            // Grouping uses default ordinal string equality, so "a.example" and "A.example" fall
            // into different groups and pass.
            if (hostNameList.Any(hostName => hostName.Count() > 1))
            {
                throw
                    new ArgumentException(
                        "Proxy list contains more than one proxy with the same host name.");
            }
        }

        private static void ValidateThatProxyListHasCorrectAddresses(IEnumerable<JsonProxyInfo> proxyInfoListAsArray)
        {
            foreach (var proxyInfo in proxyInfoListAsArray)
            {
                if (!IsNetworkAddressValid(proxyInfo.HostName) && !IsNetworkAddressValid(proxyInfo.IPAddress))
                {
                    throw new ArgumentException("HostName or IPAddress must be specified");
                }
            }
        }

        private static bool IsNetworkAddressValid(string? networkAddress)
        {
            // Uri.CheckHostName returns Unknown for null or empty input, so a missing value counts
            // as invalid.
            return Uri.CheckHostName(networkAddress) == UriHostNameType.Dns ||
                   Uri.CheckHostName(networkAddress) == UriHostNameType.IPv4;
        }
    }
}
