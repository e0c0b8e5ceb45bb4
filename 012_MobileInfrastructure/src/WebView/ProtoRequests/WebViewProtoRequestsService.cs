/*
 * Bridges JSON requests from a web view to the trading connection. Each message names a protobuf
 * request type and carries a JSON payload. The service builds that type by reflection and copies
 * payload fields into its public properties, then sends it. It then awaits a TaskCompletionSource
 * kept in a dictionary keyed by ClientMsgId. The connection's completion callback looks that entry
 * up, completes it with a JSON envelope and removes it, so every path answers with a
 * WebViewProtoResponseData string.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises.Requests;
using ProtoBuf;

namespace Mobile.Infrastructure.WebView.ProtoRequests;

[Export(typeof(IWebViewProtoRequestsService))]
public class WebViewProtoRequestsService : IWebViewProtoRequestsService
{
  private static readonly ILogger _logger = LoggerFactory.GetClassLogger("WebViewProtoRequestsService");
  private readonly ITradingConnection _tradingConnection;
  /// <summary>
  /// Holds one entry per request in flight, keyed by the caller's ClientMsgId; a repeated id
  /// replaces the earlier entry.
  /// </summary>
  private readonly Dictionary<string, TaskCompletionSource<string>> _pendingRequests = new();

  public WebViewProtoRequestsService(ITradingConnection tradingConnection)
  {
    _tradingConnection = tradingConnection;
  }

  public async Task<string> HandleProtoRequestAsync(string message)
  {
    try
    {
      var requestData = JsonSerializer.Deserialize<WebViewProtoRequestData>(message);
      if (requestData == null)
      {
        _logger.DevError("Failed to deserialize request data");
        return CreateErrorResponse("Failed to deserialize request data", null);
      }

      var tcs = new TaskCompletionSource<string>();
      // The entry is registered before the request is built or sent, so the completion callback
      // can always find it.
      _pendingRequests[requestData.ClientMsgId] = tcs;

      var request = CreateProtoRequest(requestData);

      if (request == null)
      {
        // Removed here because no response will ever arrive for a request that was never sent.
        _pendingRequests.Remove(requestData.ClientMsgId);
        return CreateErrorResponse("Failed to create request of type: " + requestData.ProtoRequestName,
          requestData.ClientMsgId);
      }

      _logger.Info("Sending proto request of type: " + request.GetType().Name + ", ClientMsgId: " +
                   requestData.ClientMsgId);

      // The callback captures ClientMsgId, which is the only link between the connection's
      // response and the awaiting caller.
      _tradingConnection.SendRequest(request)
         .OnComplete(args => OnResponseReceived(args, requestData.ClientMsgId));

      // Completes only when OnResponseReceived sets a result; every branch there uses
      // TrySetResult.
      return await tcs.Task;
    }
    catch (System.Exception ex)
    {
      _logger.Info(ex, "Error handling proto request " + ex.Message);
      _logger.DevError("Error handling proto request:");
      // Errors caught here carry an empty ClientMsgId, because the request id may not have been
      // read yet.
      return CreateErrorResponse("Error: " + ex.Message, null);
    }
  }

  private void OnResponseReceived(OperationResultArgs args, string clientMsgId)
  {
    // A missing entry means the id was already completed and removed, or was replaced, so the
    // response is dropped.
    if (!_pendingRequests.TryGetValue(clientMsgId, out var tcs))
    {
      _logger.DevError("No pending request found for clientMsgId: " + clientMsgId);
      return;
    }

    try
    {
      if (args.Succeed == false)
      {
        tcs.TrySetResult(CreateErrorResponse("Operation failed", clientMsgId));
        return;
      }

      // A successful operation with no response object still answers success, just with no payload
      // field.
      if (args.Response == null)
      {
        var json = JsonSerializer.Serialize(new WebViewProtoResponseData()
        {
          ClientMsgId = clientMsgId,
          Success = true
        });
        tcs.TrySetResult(json);
        return;
      }

      string? responseJson;
      try
      {
        responseJson = JsonSerializer.Serialize(args.Response);
      }
      catch (System.Exception ex)
      {
        _logger.Info(ex, "Error serializing response object: " + ex.Message);
        tcs.TrySetResult(CreateErrorResponse("Error serializing response: " + ex.Message, clientMsgId));
        return;
      }

      // The payload is the response serialized to its own JSON string and then embedded as a
      // string value, so the web side must parse it a second time.
      var jsonListResponse = JsonSerializer.Serialize(new WebViewProtoResponseData()
      {
        ClientMsgId = clientMsgId,
        Success = true,
        Payload = responseJson
      });
      tcs.TrySetResult(jsonListResponse);
    }
    catch (System.Exception ex)
    {
      _logger.Info(ex, "Error processing response: " + ex.Message);
      _logger.DevError("Error processing response");
      tcs.TrySetResult(CreateErrorResponse("Error processing response: " + ex.Message, clientMsgId));
    }
    finally
    {
      // Runs on every path, so an answered id never stays in the dictionary.
      _pendingRequests.Remove(clientMsgId);
    }
  }

  /// <summary>
  /// Returns null on any failure, including an unknown type, a non-request type, bad payload JSON
  /// or an unreadable number, and logs why; the caller turns null into an error response.
  /// </summary>
  private static object? CreateProtoRequest(WebViewProtoRequestData requestData)
  {
    try
    {
      // The name is first tried as written, for example an assembly-qualified name; if that fails,
      // a short name such as "Foo" is looked up as "Core.Protobuf.Server.Common.Foo" in the
      // Core.Protobuf assembly.
      var requestType = Type.GetType(requestData.ProtoRequestName);

      if (requestType == null)
      {
        var coreProtobufAssembly = Assembly.Load("Core.Protobuf");
        var fullName = "Core.Protobuf.Server.Common." + requestData.ProtoRequestName;
        requestType = coreProtobufAssembly.GetType(fullName);

        if (requestType == null)
        {
          _logger.DevError("Could not find type: " + requestData.ProtoRequestName);
          return null;
        }
      }

      // This check limits reflection to concrete protobuf contract classes that the next line can
      // build.
      if (!IsProtoRequestType(requestType))
      {
        _logger.DevError("Type is not a proto request: " + requestData.ProtoRequestName);
        return null;
      }

      var instance = Activator.CreateInstance(requestType);
      if (instance == null)
      {
        _logger.DevError("Failed to create instance of type: " + requestData.ProtoRequestName);
        return null;
      }

      if (!string.IsNullOrEmpty(requestData.Payload))
      {
        var payloadDoc = JsonDocument.Parse(requestData.Payload);
        var properties = requestType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

        foreach (var property in properties)
        {
          // JSON names must match C# property names exactly, since TryGetProperty compares
          // case-sensitively; JSON properties with no matching C# property are ignored.
          if (!payloadDoc.RootElement.TryGetProperty(property.Name, out var propertyValue))
          {
            continue;
          }
          
          object? value = null;

          switch (propertyValue.ValueKind)
          {
            case JsonValueKind.String:
              value = propertyValue.GetString();
              break;
            // int, long, double and decimal are read directly; for example, 5 read into an int
            // property fails with an exception if it becomes 5.5 or goes past the int range, and
            // the outer catch returns null. Enums, float, uint and ulong go through the
            // serializer, while other numeric types such as short stay null and are skipped.
            case JsonValueKind.Number:
              if (property.PropertyType == typeof(int) || property.PropertyType == typeof(int?))
              {
                value = propertyValue.GetInt32();
              }
              else if (property.PropertyType == typeof(long) || property.PropertyType == typeof(long?))
              {
                value = propertyValue.GetInt64();
              }
              else if (property.PropertyType == typeof(double) || property.PropertyType == typeof(double?))
              {
                value = propertyValue.GetDouble();
              }
              else if (property.PropertyType == typeof(decimal) || property.PropertyType == typeof(decimal?))
              {
                value = propertyValue.GetDecimal();
              }
              else
              {
                var numericType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (numericType.IsEnum || numericType == typeof(float) || numericType == typeof(uint) ||
                    numericType == typeof(ulong))
                {
                  value = JsonSerializer.Deserialize(propertyValue.GetRawText(), property.PropertyType);
                }
              }

              break;
            case JsonValueKind.True:
            case JsonValueKind.False:
              value = propertyValue.GetBoolean();
              break;
            case JsonValueKind.Object:
              value = JsonSerializer.Deserialize(propertyValue.GetRawText(), property.PropertyType);
              break;
            case JsonValueKind.Array:
              value = JsonSerializer.Deserialize(propertyValue.GetRawText(), property.PropertyType);
              break;
          }

          // JSON null, or a number of a type not handled above, leaves value null, so the property
          // keeps its default.
          if (value != null)
          {
            try
            {
              // A kind mismatch, such as a JSON string for an int property, throws here; it is
              // logged and only that property is skipped.
              property.SetValue(instance, value);
            }
            catch (Exception ex)
            {
              _logger.Info(ex, $"Failed to set property {property.Name} with value {value}");
            }
          }
        }
      }

      return instance;
    }
    catch (System.Exception ex)
    {
      _logger.Info(ex, "Error creating request of type " + requestData.ProtoRequestName + " with payload " +
                       requestData.Payload);
      _logger.DevError("Error creating request");
      return null;
    }
  }

  private static bool IsProtoRequestType(Type type)
  {
    // ProtoContract must sit on the type itself, because inherit is false, and a public
    // parameterless constructor is needed for Activator.CreateInstance.
    return type.IsClass
           && !type.IsAbstract
           && !type.ContainsGenericParameters
           && type.IsDefined(typeof(ProtoContractAttribute), false)
           && type.GetConstructor(Type.EmptyTypes) != null;
  }

  /// <summary>
  /// A null id becomes an empty string, so clientMsgId is always present in the JSON.
  /// </summary>
  private static string CreateErrorResponse(string errorMessage, string? clientMsgId)
  {
    var response = new WebViewProtoResponseData()
    {
      ClientMsgId = clientMsgId ?? string.Empty,
      Success = false,
      ErrorMessage = errorMessage,
    };

    return JsonSerializer.Serialize(response);
  }
}

/// <summary>
/// The camelCase JSON names form the contract with the web side; changing them breaks the page that
/// reads these responses.
/// </summary>
public class WebViewProtoResponseData
{
  [JsonPropertyName("clientMsgId")] public string ClientMsgId { get; set; } = string.Empty;

  [JsonPropertyName("success")] public bool Success { get; set; }

  [JsonPropertyName("errorMessage")] public string? ErrorMessage { get; set; }

  [JsonPropertyName("payload")] public string? Payload { get; set; }
}
