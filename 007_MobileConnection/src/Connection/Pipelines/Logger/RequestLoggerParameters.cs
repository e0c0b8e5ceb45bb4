using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Connection.Connection.Pipelines.Logger;

/// <summary>
///     Parameters for creation of new <see cref="IRequestLogger" />
/// </summary>
public record RequestLoggerParameters(string Url, string OperationName, ILogger Logger);
