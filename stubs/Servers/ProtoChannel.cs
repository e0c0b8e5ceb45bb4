// Stand-in for the servers' wire end: one secure WebSocket, one ProtoMessage (payloadType, payload, clientMsgId)
// per binary WebSocket message with no length prefix, as the app's WebSocketSslStream and ProtoMessageSerializer expect.
using System.Net.WebSockets;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Servers;

public sealed class ProtoChannel(WebSocket socket, string name)
{
	private readonly System.Threading.Channels.Channel<byte[]> _outbox = System.Threading.Channels.Channel.CreateUnbounded<byte[]>();

	public string Name { get; } = name;
	public bool IsOpen => socket.State == WebSocketState.Open;

	public static T Read<T>(ProtoMessage message) where T : new()
	{
		if (message.Payload == null || message.Payload.Length == 0) return new T();
		using var stream = new MemoryStream(message.Payload);
		return Serializer.Deserialize<T>(stream);
	}

	public static ProtoMessage Wrap(IHasPayloadType payload, string clientMsgId)
	{
		using var stream = new MemoryStream();
		Serializer.NonGeneric.Serialize(stream, payload);
		var message = new ProtoMessage { PayloadType = payload.PayloadType, Payload = stream.ToArray() };
		if (!string.IsNullOrEmpty(clientMsgId)) message.ClientMsgId = clientMsgId;
		return message;
	}

	/// <summary>Queues one message; a single writer sends the queue in order. A closed socket drops it.</summary>
	public void Post(IHasPayloadType payload, string clientMsgId = null)
	{
		using var stream = new MemoryStream();
		Serializer.Serialize(stream, Wrap(payload, clientMsgId));
		_outbox.Writer.TryWrite(stream.ToArray());
	}

	/// <summary>Queues a message with no payload: a response whose type has no fields.</summary>
	public void PostEmpty(uint payloadType, string clientMsgId)
	{
		using var stream = new MemoryStream();
		var message = new ProtoMessage { PayloadType = payloadType };
		if (!string.IsNullOrEmpty(clientMsgId)) message.ClientMsgId = clientMsgId;
		Serializer.Serialize(stream, message);
		_outbox.Writer.TryWrite(stream.ToArray());
	}

	/// <summary>Closes the connection once the messages queued before it are sent (an empty entry in the queue).</summary>
	public void Close() => _outbox.Writer.TryWrite([]);

	private async Task WriteLoopAsync(CancellationToken cancellationToken)
	{
		await foreach (var bytes in _outbox.Reader.ReadAllAsync(cancellationToken))
		{
			if (!IsOpen) return;
			if (bytes.Length == 0)
			{
				await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "closed by the server", cancellationToken);
				return;
			}
			await socket.SendAsync(bytes, WebSocketMessageType.Binary, true, cancellationToken);
		}
	}

	/// <summary>Reads messages until the peer closes; sends a heartbeat event every heartbeat period meanwhile.</summary>
	public async Task RunAsync(Action<ProtoMessage> handle, TimeSpan heartbeat, CancellationToken cancellationToken)
	{
		using var stop = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
		var writer = WriteLoopAsync(stop.Token);
		var beats = Task.Run(async () =>
		{
			using var timer = new PeriodicTimer(heartbeat);
			while (await timer.WaitForNextTickAsync(stop.Token)) Post(new ProtoHeartbeatEvent());
		}, stop.Token);
		var buffer = new byte[64 * 1024];
		using var message = new MemoryStream();
		try
		{
			while (IsOpen)
			{
				var result = await socket.ReceiveAsync(buffer, stop.Token);
				if (result.MessageType == WebSocketMessageType.Close)
				{
					await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "bye", CancellationToken.None);
					break;
				}
				message.Write(buffer, 0, result.Count);
				if (!result.EndOfMessage) continue;
				ProtoMessage envelope;
				try { envelope = Serializer.Deserialize<ProtoMessage>(new MemoryStream(message.ToArray())); }
				catch (ProtoException ex) { Console.WriteLine($"[{Name}] bad envelope: {ex.Message}"); continue; }
				finally { message.SetLength(0); }
				try { handle(envelope); }
				catch (Exception ex) when (ex is ProtoException or InvalidOperationException or ArgumentException or KeyNotFoundException)
				{
					Console.WriteLine($"[{Name}] payload {envelope.PayloadType} failed: {ex.Message}");
					Post(new ProtoErrorRes { ErrorCode = "INVALID_REQUEST", Description = ex.Message }, envelope.ClientMsgId);
				}
			}
		}
		catch (Exception ex) when (ex is WebSocketException or OperationCanceledException) { }
		finally
		{
			stop.Cancel();
			_outbox.Writer.TryComplete();
			try { await Task.WhenAll(beats, writer); } catch (Exception ex) when (ex is OperationCanceledException or WebSocketException or ObjectDisposedException) { }
		}
	}
}
