/*
 * Serves secure WebSocket connections on loopback port 5034 for the pipeline tests. The
 * constructor makes a self-signed certificate, adds a public copy to the current user's root store
 * and starts the accept loop. DisposeAsync cancels and stops the listener, waits for the loop and
 * removes the copy again, so a server must be disposed before another can bind the port. Each
 * accepted client is served on its own task: a TLS handshake, a hand-written HTTP upgrade, then a
 * receive loop. That loop decodes each message as a ProtoMessage, records it and sends back
 * whatever the respond function returns.
 */
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Core.Protobuf.Common;

namespace Mobile.Connection.Tests;

/// <summary>
/// A secure WebSocket server on 127.0.0.1 for the pipeline tests. The app's socket layer always
/// connects with wss:// to port 5034, so the server listens there with TLS. Its self-signed
/// certificate is trusted for the time of the test by adding it to the user's root store (removed
/// again on dispose); it names 127.0.0.1 (or certificateAddress), which an IP-only end point is
/// checked against. Each binary WebSocket message is one ProtoMessage; Respond gives the messages
/// sent back for it.
/// </summary>
public sealed class TestWebSocketServer : IAsyncDisposable
{
    public const int Port = 5034;

    /// <summary>
    /// Carries the private key, because it was loaded from a PFX; SslStream authenticates with it.
    /// </summary>
    private readonly X509Certificate2 _certificate;
    /// <summary>
    /// A public-only copy built from the raw bytes. The same object is added to the root store and
    /// later removed.
    /// </summary>
    private readonly X509Certificate2 _trustedCertificate;
    private readonly CancellationTokenSource _cancellationTokenSource = new();
    private readonly TcpListener _listener;
    private readonly Func<ProtoMessage, IEnumerable<ProtoMessage>> _respond;
    private readonly Task _acceptLoop;

    public TestWebSocketServer(Func<ProtoMessage, IEnumerable<ProtoMessage>> respond, IPAddress certificateAddress = null)
    {
        _respond = respond;
        // With no address given, the certificate names loopback, matching the address the client
        // connects to.
        _certificate = CreateCertificate(certificateAddress ?? IPAddress.Loopback);
        _trustedCertificate = X509CertificateLoader.LoadCertificate(_certificate.RawData);

        using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
        {
            store.Open(OpenFlags.ReadWrite);
            store.Add(_trustedCertificate);
        }

        // Listens on loopback only, at the fixed port; starting a second server while one is
        // running fails because the port is taken.
        _listener = new TcpListener(IPAddress.Loopback, Port);
        _listener.Start();
        _acceptLoop = AcceptLoopAsync(_cancellationTokenSource.Token);
    }

    /// <summary>
    /// Filled by the connection tasks under a lock on the list itself.
    /// </summary>
    public List<string> RequestedSubProtocols { get; } = new();

    public List<ProtoMessage> ReceivedMessages { get; } = new();

    public async ValueTask DisposeAsync()
    {
        // Cancelling ends the serve loops; stopping the listener ends a pending accept.
        _cancellationTokenSource.Cancel();
        _listener.Stop();
        try
        {
            await _acceptLoop;
        }
        catch (Exception)
        {
            // The loop ends with the listener.
        }

        // Takes the trust away again, so the certificate does not stay in the root store after the
        // test.
        using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
        {
            store.Open(OpenFlags.ReadWrite);
            store.Remove(_trustedCertificate);
        }

        _certificate.Dispose();
        _trustedCertificate.Dispose();
    }

    private static X509Certificate2 CreateCertificate(IPAddress address)
    {
        using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var request = new CertificateRequest($"CN=Mobile.Connection.Tests {Guid.NewGuid():N}", key, HashAlgorithmName.SHA256);
        // Marked as a certificate authority, since the self-signed certificate sits in the root
        // store as its own issuer.
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        var subjectAlternativeNames = new SubjectAlternativeNameBuilder();
        // The only alternative name is this IP address, so hostname validation succeeds only for a
        // client connecting to exactly this address.
        subjectAlternativeNames.AddIpAddress(address);
        request.CertificateExtensions.Add(subjectAlternativeNames.Build());

        // Valid from a day before to a day after now, so small clock differences do not fail
        // validation.
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
        // The PFX round trip gives a certificate that keeps its own private key after key and the
        // temporary certificate are disposed.
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }

    private async Task AcceptLoopAsync(CancellationToken cancellationToken)
    {
        var clients = new List<Task>();
        while (!cancellationToken.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                // Throws once the listener is stopped or the token is cancelled; the catch turns
                // that into the end of the loop.
                client = await _listener.AcceptTcpClientAsync(cancellationToken);
            }
            catch (Exception)
            {
                break;
            }

            // Clients are served concurrently; their tasks are kept so disposal can wait for them.
            clients.Add(ServeAsync(client, cancellationToken));
        }

        // ContinueWith swallows each task's fault, so disposal waits for every connection without
        // rethrowing a failed one.
        await Task.WhenAll(clients.Select(task => task.ContinueWith(_ => { })));
    }

    private async Task ServeAsync(TcpClient client, CancellationToken cancellationToken)
    {
        using var _ = client;
        await using var sslStream = new SslStream(client.GetStream());
        await sslStream.AuthenticateAsServerAsync(_certificate);

        // The request is read up to its blank line and no further, so no WebSocket frame bytes are
        // consumed.
        var headers = await ReadHttpRequestAsync(sslStream, cancellationToken);
        var key = GetHeader(headers, "Sec-WebSocket-Key");
        // Null if the client offered none; the sub-protocol is echoed in the response only when
        // present.
        var protocol = GetHeader(headers, "Sec-WebSocket-Protocol");
        lock (RequestedSubProtocols)
        {
            RequestedSubProtocols.Add(protocol);
        }

        // The handshake's accept value: SHA-1 of the client's key plus the protocol's fixed GUID,
        // in Base64.
        var accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
        var response = "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n" +
                       $"Sec-WebSocket-Accept: {accept}\r\n" +
                       (protocol == null ? string.Empty : $"Sec-WebSocket-Protocol: {protocol}\r\n") + "\r\n";
        await sslStream.WriteAsync(Encoding.ASCII.GetBytes(response), cancellationToken);

        using var webSocket = WebSocket.CreateFromStream(sslStream,
            new WebSocketCreationOptions { IsServer = true, SubProtocol = protocol });

        // Messages larger than the 64 KB buffer are assembled over several receives into the
        // MemoryStream.
        var buffer = new byte[64 * 1024];
        while (!cancellationToken.IsCancellationRequested && webSocket.State == WebSocketState.Open)
        {
            using var message = new MemoryStream();
            WebSocketReceiveResult result;
            try
            {
                do
                {
                    result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), cancellationToken);
                    message.Write(buffer, 0, result.Count);
                } while (!result.EndOfMessage);
            }
            catch (Exception)
            {
                // A failed or cancelled receive (for example, the client went away) quietly ends
                // this connection.
                return;
            }

            if (result.MessageType == WebSocketMessageType.Close)
            {
                await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "Bye", CancellationToken.None);
                return;
            }

            // Rewound so the whole message is read back from its start.
            message.Position = 0;
            var protoMessage = ProtoBuf.Serializer.Deserialize<ProtoMessage>(message);
            lock (ReceivedMessages)
            {
                ReceivedMessages.Add(protoMessage);
            }

            // Replies go out in the order given, each as one complete binary message.
            foreach (var reply in _respond(protoMessage))
            {
                using var replyStream = new MemoryStream();
                ProtoBuf.Serializer.Serialize(replyStream, reply);
                await webSocket.SendAsync(new ArraySegment<byte>(replyStream.ToArray()), WebSocketMessageType.Binary, true,
                    cancellationToken);
            }
        }
    }

    private static async Task<string[]> ReadHttpRequestAsync(Stream stream, CancellationToken cancellationToken)
    {
        var bytes = new List<byte>();
        var one = new byte[1];
        // Keeps reading one byte at a time until the last four bytes are CR LF CR LF.
        while (bytes.Count < 4 || bytes[^1] != '\n' || bytes[^2] != '\r' || bytes[^3] != '\n' || bytes[^4] != '\r')
        {
            if (await stream.ReadAsync(one, cancellationToken) == 0)
            {
                throw new IOException("The client closed before the WebSocket handshake");
            }

            bytes.Add(one[0]);
        }

        // Yields the request line and the headers, followed by two empty strings from the final CR
        // LF pair.
        return Encoding.ASCII.GetString(bytes.ToArray()).Split("\r\n");
    }

    private static string GetHeader(string[] lines, string name)
    {
        // The match is a case-insensitive "Name:" prefix; the value after the colon is trimmed,
        // and a missing header gives null. Example: "Sec-WebSocket-Protocol: uproxy-hub-v1" gives
        // "uproxy-hub-v1".
        var line = lines.FirstOrDefault(l => l.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase));
        return line?[(name.Length + 1)..].Trim();
    }

    public static ProtoMessage Wrap(object payload, uint payloadType, string clientMsgId)
    {
        using var stream = new MemoryStream();
        // Serialized by the payload's runtime type, so a test can wrap any message with the
        // payload type and client message id it wants to echo.
        ProtoBuf.Serializer.NonGeneric.Serialize(stream, payload);
        return new ProtoMessage { PayloadType = payloadType, Payload = stream.ToArray(), ClientMsgId = clientMsgId };
    }
}
