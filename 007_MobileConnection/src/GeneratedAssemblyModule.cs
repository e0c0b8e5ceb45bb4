/*
 * Registers this assembly's connection, pipeline, serialization, translation, logging and
 * maintenance services with the StrongInject container, each pairing an implementation with the
 * interfaces it is resolved as. The class has no members; a container picks up these registrations
 * by importing the module. Scope.SingleInstance gives one shared object per container, so the
 * maintenance event sources let every raiser and subscriber see the same event, and the single
 * ProtoMessageTypesProvider hands every mapper the same cached mapping.
 * Scope.InstancePerDependency builds a new object for each injection.
 */
#pragma warning disable 0219
using System.Runtime.CompilerServices;
using StrongInject;
namespace Mobile.Connection
{
    // A few registrations list more than one service type: SentMessageLogHandler is also exposed
    // as IOutboundHandler, and ProtoMessageSerializer and ChunkyStrategy<> can also be requested
    // by their concrete type. PipelineManagerFactory<> and ChunkyStrategy<> are open generics,
    // closed over whatever type argument the requester asks for. Per-dependency items such as
    // PipelineManager, HeartbeatService, ReadLoopInboundHandler and ProtobufMessageMapper are
    // never shared between two consumers, so state kept inside one of them stays with that
    // consumer; changing a scope here changes that sharing.
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.CId.Translators.CIdErrorMessageTranslator), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.CId.Translators.ICIdErrorMessageTranslator))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.CId.Translators.CIdErrorTranslator), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.CId.Translators.ICIdErrorTranslator))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.Factories.SslEncryptedConnectionFactory), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.Factories.ISslConnectionFactory))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.PipelineFactories.CIdPipelineFactory), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.PipelineFactories.ICIdPipelineFactory))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.PipelineManagement.PipelineManager), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Connection.PipelineManagement.IPipelineManager))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.PipelineManagement.PipelineManagerFactory<>), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.PipelineManagement.IPipelineManagerFactory<>))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.Pipelines.Logger.NetworkActivityLogger), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.Pipelines.Logger.INetworkActivityLogger))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.ServerRequests.DisconnectedSentRequest), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Connection.ServerRequests.DisconnectedSentRequest))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.ServerRequests.ProtoErrorCodeTranslator), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Connection.ServerRequests.IProtoErrorCodeTranslator))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.ServerRequests.ServerRequestFactory), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.ServerRequests.IServerRequestFactory))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.Services.BufferPoolService), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.Services.IBufferPoolService))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.Services.CriticalRequestsDetector), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.Services.ICriticalRequestsDetector))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.Services.CriticalRequestsTimeoutService), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Connection.Services.ICriticalRequestsTimeoutService))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.Services.HeartbeatService), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Connection.Services.IHeartbeatService))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Connection.Services.SocketBytesReceivedEventSource), Scope.SingleInstance, typeof(global::Mobile.Connection.Connection.Services.ISocketBytesReceivedEventSource))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Handlers.ConnectionPipelineHandlerFactory), Scope.SingleInstance, typeof(global::Mobile.Connection.Handlers.IConnectionPipelineHandlerFactory))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Handlers.Inbound.ConnectionBufferFactory), Scope.SingleInstance, typeof(global::Mobile.Connection.Handlers.Inbound.IConnectionBufferFactory))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Handlers.Inbound.FinalInboundHandler), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Handlers.Inbound.IFinalInboundHandler))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Handlers.InboundAndOutbound.ReadLoop.ReadLoopInboundHandler), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Handlers.InboundAndOutbound.ReadLoop.IReadLoopInboundHandler))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Handlers.Outbound.ProtoToProtoMessageHandler), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Handlers.Outbound.IProtoToProtoMessageHandler))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Handlers.Outbound.SentMessageLogHandler), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Handlers.Outbound.ISentMessageLogHandler), typeof(global::Mobile.Connection.Connection.Pipelines.IOutboundHandler))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Http.HttpResponseSplitter), Scope.SingleInstance, typeof(global::Mobile.Connection.Http.IHttpResponseSplitter))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Http.HttpTextSerializer), Scope.SingleInstance, typeof(global::Mobile.Connection.Http.IHttpTextSerializer))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Implementation.Chunks.ChunkyStrategy<>), Scope.InstancePerDependency, typeof(global::Mobile.Connection.Chunks.IChunkyStrategy<>), typeof(global::Mobile.Connection.Implementation.Chunks.ChunkyStrategy<>))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Implementation.Log.ProtoObjectLogger), Scope.SingleInstance, typeof(global::Mobile.Connection.Log.IProtoObjectLogger))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Implementation.ProtobufMessageMapper), Scope.InstancePerDependency, typeof(global::Mobile.Connection.IProtoMessageMapper))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Maintenance.MaintenanceErrorResponseEventSource), Scope.SingleInstance, typeof(global::Mobile.Connection.Maintenance.IMaintenanceErrorResponseEventSource))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Maintenance.MaintenanceModeExitEventSource), Scope.SingleInstance, typeof(global::Mobile.Connection.Maintenance.IMaintenanceModeExitEventSource))]
    [RegisterAttribute(typeof(global::Mobile.Connection.ProtoMessageTypesProvider), Scope.SingleInstance, typeof(global::Mobile.Connection.IProtoMessageTypesProvider))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Serialization.ProtoMessageSerializer), Scope.SingleInstance, typeof(global::Mobile.Connection.Serialization.IProtoMessageSerializer), typeof(global::Mobile.Connection.Serialization.ProtoMessageSerializer))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Translators.ProtoRangeBarTranslator), Scope.SingleInstance, typeof(global::Mobile.Connection.Translators.IProtoRangeBarTranslator))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Translators.ProtoTickBarTranslator), Scope.SingleInstance, typeof(global::Mobile.Connection.Translators.IProtoTickBarTranslator))]
    [RegisterAttribute(typeof(global::Mobile.Connection.Translators.ServerErrorTranslator), Scope.SingleInstance, typeof(global::Mobile.Connection.Translators.IServerErrorTranslator))]
    public sealed class GeneratedAssemblyModule
    {
    }
}
#pragma warning restore 0219
