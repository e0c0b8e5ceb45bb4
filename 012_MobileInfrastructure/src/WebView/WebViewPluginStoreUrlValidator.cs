/*
 * Accepts a URL only when its host matches the host of the configured plugin store URL, ignoring
 * case. Scheme, port and path are not compared. Empty input, a relative or badly formed URL, or a
 * missing configuration all give false.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.WebView;

[Export(typeof(IWebViewPluginStoreUrlValidator))]
public sealed class WebViewPluginStoreUrlValidator : IWebViewPluginStoreUrlValidator, IUrlValidator
{
  private readonly IBuildConfiguration _buildConfiguration;

  public WebViewPluginStoreUrlValidator(IBuildConfiguration buildConfiguration)
  {
    _buildConfiguration = buildConfiguration;
  }

  public bool IsAllowedUrl(string url)
  {
    if (string.IsNullOrEmpty(url))
    {
      return false;
    }

    try
    {
      // A relative string such as "/store" throws UriFormatException here, so only absolute URLs
      // can pass.
      var uri = new Uri(url);
      return IsAllowedHost(uri.Host);
    }
    catch (UriFormatException)
    {
      return false;
    }
  }

  public bool IsAllowedUrl(Uri uri)
  {
    return IsAllowedHost(uri.Host);
  }

  private bool IsAllowedHost(string host)
  {
    if (string.IsNullOrEmpty(host))
    {
      return false;
    }

    // With no configured store URL, every host is rejected.
    if (string.IsNullOrEmpty(_buildConfiguration.WebViewPluginStoreUrl))
    {
      return false;
    }

    try
    {
      // The configured URL is parsed on every call, so a change to the configuration takes effect
      // without rebuilding this object.
      var databaseUri = new Uri(_buildConfiguration.WebViewPluginStoreUrl);
      // Use StringComparison.OrdinalIgnoreCase for hostnames - DNS is case-insensitive,
      // so "WWW.Example.com" and "www.example.com" should be treated as the same host
      return host.Equals(databaseUri.Host, StringComparison.OrdinalIgnoreCase);
    }
    catch (UriFormatException)
    {
      return false;
    }
  }
}
