using System;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Repositories.Orders;

/// <summary>
/// Определяет сервис, предоставляющий журнальные события репозитория ордеров.
/// </summary>
public interface IOrderRepositoryJournalEventsProvider
{
	/// <summary>
	/// Возникает при обработках журнального события.
	/// </summary>
	event Action<ProtoExecutionEvent>? ExecutionEventHandled;
}
