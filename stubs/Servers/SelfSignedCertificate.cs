// Stand-in for the servers' TLS certificate: made at start, self-signed, for the given host names and addresses,
// and written as PEM to a path so that a run (or the app's trust store) can trust it.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Servers;

public static class SelfSignedCertificate
{
	public static X509Certificate2 Create(IEnumerable<string> names, string pemPath)
	{
		using var key = RSA.Create(2048);
		// A name of its own: runs that trust several stand-ins at once must not mistake one's certificate for another's.
		var request = new CertificateRequest($"CN=Stand-in servers {Guid.NewGuid():N}", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
		request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.KeyCertSign, false));
		request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension([new Oid("1.3.6.1.5.5.7.3.1")], false));
		var alternativeNames = new SubjectAlternativeNameBuilder();
		foreach (var name in names.Where(n => !string.IsNullOrWhiteSpace(n)).Distinct())
		{
			if (IPAddress.TryParse(name, out var address)) alternativeNames.AddIpAddress(address);
			else alternativeNames.AddDnsName(name);
		}
		request.CertificateExtensions.Add(alternativeNames.Build());
		using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
		if (pemPath != null)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(pemPath))!);
			File.WriteAllText(pemPath, certificate.ExportCertificatePem() + "\n");
		}
		// Kestrel needs the key in an exportable, loaded form.
		return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
	}
}
