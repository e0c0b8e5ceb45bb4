/*
 * Reads single fields out of plugin JSON messages without binding them to classes. Each Try method
 * parses the message with trailing commas and comments allowed. It returns false on empty input or
 * malformed JSON instead of throwing, and it sets its out value to a default first. Client message
 * id and payload type are looked up at the root first, then inside a "data" string that itself
 * holds JSON, so both flat and wrapped messages are understood.
 */
using System;
using System.IO;
using System.Text.Json;

using Core.Container;
using Mobile.Domain.Plugin.Request;

namespace Mobile.Infrastructure.WebView.Plugins;

[Export(typeof(IPluginMessageParser))]
public class PluginMessageParser : IPluginMessageParser
{
    private const string PayLoadType = "payloadType";
    private const string ClientMessageId = "clientMsgId";
    private const string Payload = "payload";
    private const string Data = "data";
    private const string Url = "url";

    public bool TryParsePublicPayloadType(string message, out PublicMessagePayloadType payloadType)
    {
        // When the method returns false, the out value is this default PublicErrorRes, not a
        // parsed value.
        payloadType = PublicMessagePayloadType.PublicErrorRes;

        if (string.IsNullOrEmpty(message))
            return false;

        try
        {
            JsonDocumentOptions options = new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            JsonDocument document = JsonDocument.Parse(message, options);
            JsonElement rootElement = document.RootElement;

            // A numeric payload type is accepted only if it names a defined enum member: a number
            // with no matching member returns false, and a quoted value such as "5" fails the
            // ValueKind test.
            if (rootElement.TryGetProperty(PayLoadType, out JsonElement payloadTypeElement) && payloadTypeElement.ValueKind == JsonValueKind.Number)
            {
                // GetInt32 throws FormatException for numbers that are not whole or are outside
                // int range, such as 1.5, and the catch below turns that into false.
                int payloadTypeValue = payloadTypeElement.GetInt32();
                if (Enum.IsDefined(typeof(PublicMessagePayloadType), payloadTypeValue))
                {
                    payloadType = (PublicMessagePayloadType)payloadTypeValue;
                    return true;
                }
            }

            return false;
        }
        catch (Exception ex) when (ex is JsonException or InvalidOperationException or FormatException)
        {
            return false;
        }
    }

    public bool TryParseClientMessageId(string message, out string clientMessageId)
    {
        clientMessageId = string.Empty;

        if (string.IsNullOrEmpty(message))
            return false;

        try
        {
            JsonDocumentOptions options = new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            JsonDocument document = JsonDocument.Parse(message, options);

            // A string id at the root wins; an empty root id returns false without looking inside
            // data, and data is searched only when the root has no string-valued id.
            if (document.RootElement.TryGetProperty(ClientMessageId, out JsonElement clientMessageIdElement) && clientMessageIdElement.ValueKind == JsonValueKind.String)
            {
                clientMessageId = clientMessageIdElement.GetString() ?? string.Empty;
                return !string.IsNullOrEmpty(clientMessageId);
            }

            if (document.RootElement.TryGetProperty(Data, out JsonElement dataElement) && dataElement.ValueKind == JsonValueKind.String)
            {
                string? dataString = dataElement.GetString();
                if (string.IsNullOrEmpty(dataString))
                    return false;

                // A data string that is not valid JSON returns false here. If it parses to a
                // non-object such as an array, TryGetProperty throws InvalidOperationException,
                // which the outer catch turns into false.
                try
                {
                    JsonDocumentOptions innerOptions = new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
                    JsonDocument innerDocument = JsonDocument.Parse(dataString, innerOptions);

                    if (innerDocument.RootElement.TryGetProperty(ClientMessageId, out JsonElement innerClientMessageIdElement) && innerClientMessageIdElement.ValueKind == JsonValueKind.String)
                    {
                        clientMessageId = innerClientMessageIdElement.GetString() ?? string.Empty;
                        return !string.IsNullOrEmpty(clientMessageId);
                    }
                }
                catch (JsonException)
                {
                    return false;
                }
            }

            return false;
        }
        catch (Exception ex) when (ex is JsonException or InvalidOperationException)
        {
            return false;
        }
    }

    public bool TryParseUrl(string message, out string url)
    {
        url = string.Empty;

        if (string.IsNullOrEmpty(message))
            return false;

        try
        {
            JsonDocumentOptions options = new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            JsonDocument document = JsonDocument.Parse(message, options);

            // The url is looked for only inside a "payload" object; a url at the root, or a
            // payload that is not an object, returns false.
            if (!document.RootElement.TryGetProperty(Payload, out JsonElement payloadElement) || payloadElement.ValueKind != JsonValueKind.Object)
                return false;

            if (payloadElement.TryGetProperty(Url, out JsonElement urlElement) && urlElement.ValueKind == JsonValueKind.String)
            {
                // A present but empty url string still returns true, with url set to an empty
                // string.
                url = urlElement.GetString() ?? string.Empty;
                return true;
            }

            return false;
        }
        catch (Exception ex) when (ex is JsonException or InvalidOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// Returns the payload as compact JSON text. Unlike the other lookups, any JSON kind under
    /// "payload" is accepted; for example, a payload of 5 yields "5".
    /// </summary>
    public bool TryGetPayloadJsonValue(string message, out string payloadJson)
    {
        payloadJson = string.Empty;

        if (string.IsNullOrEmpty(message))
            return false;

        try
        {
            JsonDocumentOptions options = new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            JsonDocument document = JsonDocument.Parse(message, options);

            if (!document.RootElement.TryGetProperty(Payload, out JsonElement payloadElement))
                return false;

            // An empty object short-circuits to "{}" without going through the writer.
            if (payloadElement.ValueKind == JsonValueKind.Object && !payloadElement.EnumerateObject().MoveNext())
            {
                payloadJson = "{}";
                return true;
            }

            using MemoryStream stream = new();
            using (Utf8JsonWriter writer = new(stream, new JsonWriterOptions { Indented = false }))
            {
                payloadElement.WriteTo(writer);
                // Flush is required before ToArray because the writer is still open inside this
                // block; without it, the stream could be empty or partial.
                writer.Flush();
                payloadJson = System.Text.Encoding.UTF8.GetString(stream.ToArray());

                // When the payload object carries a "data" string that parses as JSON, that string
                // replaces the serialized payload. For example, {"data":"{\"a\":1}"} yields
                // {"a":1}, while {"data":"abc"} keeps the full serialized payload.
                if (payloadElement.ValueKind == JsonValueKind.Object
                    && payloadElement.TryGetProperty(Data, out JsonElement dataElement)
                    && dataElement.ValueKind == JsonValueKind.String)
                {
                    string? dataString = dataElement.GetString();
                    // An empty data string keeps the serialized payload, for example {"data":""}.
                    if (string.IsNullOrEmpty(dataString))
                        return true;

                    try
                    {
                        JsonDocument.Parse(dataString, options);
                        payloadJson = dataString;
                    }
                    catch (JsonException)
                    {
                    }

                    return true;
                }
            }

            return true;
        }
        catch (Exception ex) when (ex is JsonException or InvalidOperationException)
        {
            return false;
        }
    }

    public bool TryParsePayloadType(string message, out int payloadType)
    {
        // This uses the same lookup order as TryParseClientMessageId, but any int is accepted
        // without the enum check used by TryParsePublicPayloadType; on false, the out value is 0.
        payloadType = 0;

        if (string.IsNullOrEmpty(message))
            return false;

        try
        {
            JsonDocumentOptions options = new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            JsonDocument document = JsonDocument.Parse(message, options);

            if (document.RootElement.TryGetProperty(PayLoadType, out JsonElement payloadTypeElement) && payloadTypeElement.ValueKind == JsonValueKind.Number)
            {
                payloadType = payloadTypeElement.GetInt32();
                return true;
            }

            // A root payloadType that is present but not a number falls through to the data lookup
            // instead of failing at once.
            if (!document.RootElement.TryGetProperty(Data, out JsonElement dataElement) || dataElement.ValueKind != JsonValueKind.String)
                return false;

            string? dataString = dataElement.GetString();
            if (string.IsNullOrEmpty(dataString))
                return false;

            try
            {
                JsonDocumentOptions innerOptions = new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
                JsonDocument innerDocument = JsonDocument.Parse(dataString, innerOptions);

                if (innerDocument.RootElement.TryGetProperty(PayLoadType, out JsonElement innerPayloadTypeElement) && innerPayloadTypeElement.ValueKind == JsonValueKind.Number)
                {
                    payloadType = innerPayloadTypeElement.GetInt32();
                    return true;
                }
            }
            catch (JsonException)
            {
                return false;
            }

            return false;
        }
        catch (Exception ex) when (ex is JsonException or InvalidOperationException or FormatException)
        {
            return false;
        }
    }
}
