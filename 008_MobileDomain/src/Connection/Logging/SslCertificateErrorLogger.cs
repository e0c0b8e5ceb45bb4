/*
 * Logs TLS certificate validation failures for the whole process by hooking the static
 * ServicePointManager validation callback from construction until Dispose. With no policy errors
 * the connection is accepted. Otherwise the errors, the server certificate and every chain element
 * are logged, and the certificate is rejected.
 */
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Core.Tools.Application.Instrumentation.Log;
using Core.Container;

namespace Mobile.Domain.Connection.Logging;

[Export]
public class SslCertificateErrorLogger : IDisposable
{
    private const string Indent = "  ";
    private static readonly string _newLine = Environment.NewLine;
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SslCertificateErrorLogger));

    public SslCertificateErrorLogger()
    {
        ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
    }

    private bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        if (sslPolicyErrors == SslPolicyErrors.None)
        {
            // Returning true accepts the certificate; the false returned at the end rejects it.
            return true;
        }

        var toLog = $"SslPolicyErrors: {sslPolicyErrors}{_newLine}" +
                    FormatForLog(certificate) +
                    FormatForLog(chain) +
                    "Server information:" + _newLine;

        _logger.Info(toLog);

        return false;
    }

    /// <summary>
    /// Null-conditional access lets a missing certificate print empty fields instead of throwing.
    /// </summary>
    private static string FormatForLog(X509Certificate certificate)
    {
        return $"{nameof(X509Certificate)}:{_newLine}" +
               $"{Indent}Subject: {certificate?.Subject}{_newLine}" +
               $"{Indent}Issuer: {certificate?.Issuer}{_newLine}" +
               $"{Indent}Not before: {certificate?.GetEffectiveDateString()}{_newLine}" +
               $"{Indent}Not after: {certificate?.GetExpirationDateString()}" +
               _newLine + _newLine;
    }

    private static string FormatForLog(X509Chain? chain)
    {
        // A null chain is reported as -1 elements and adds no certificate blocks.
        var result = $"{nameof(X509Chain)} ({chain?.ChainElements.Count ?? -1} elements):{_newLine}";
        result += string.Join("", chain?.ChainElements.Select(element => FormatForLog(element.Certificate)) ?? Enumerable.Empty<string>());
        return result;
    }

    /// <summary>
    /// Detaches from the static callback; otherwise the handler stays attached after this object is
    /// disposed.
    /// </summary>
    public void Dispose()
    {
        ServicePointManager.ServerCertificateValidationCallback -= ServerCertificateValidationCallback;
    }
}
