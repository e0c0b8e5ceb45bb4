/*
 * Drives one trade order through its lifecycle, with the order request and the handling of events
 * left to subclasses. Execute checks readiness, sends the request and starts watching connection
 * changes. A successful reply registers execution-event and order-error callbacks and passes the
 * reply to OnMatchedByCmdIdResponse. Each terminal helper (done, rejected, error, partial fill)
 * sets State, raises Done or Error, and removes all subscriptions.
 */
using System;
using System.Linq;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises.Requests;
using Mobile.Domain.Symbols;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.LocalizedStrings;

namespace Mobile.Infrastructure.Server.Trading;

public abstract class TradeCommandBase : MemoryTrackingObject, ITradeCommand
{
	static TradeCommandBase()
	{
		// Events of these execution types are dropped before HandlesEvent or any subclass hook
		// sees them.
		_executionTypesToSkip = new[]
		{
			ProtoExecutionType.ExpirationTransformType,
		};
	}

	/// <summary>
	/// Raised on full completion and also on a partial fill.
	/// </summary>
	public event Action<ITradeCommand> Done;
	public event Action<ITradeCommand, OrderErrorEventArgs> Error;

	#region Implementation of ITradeCommand

	public ISymbol Symbol { get; }
	public TradeCommandState State { get; private set; }
	public string SymbolName => Symbol.Name;
	public ErrorCode? ErrorCode { get; private set; }
	public string ServerErrorMessage { get; private set; }

	public void Execute()
	{
		// When the communicator is not ready, Error has already been raised and State is Error, so
		// nothing is sent.
		if (!CheckExecutionPreconditions()) return;

		State = TradeCommandState.InProgress;
		var orderRequest = GetOrderRequest();
		SentRequest = _communicator.SendRequest(orderRequest);
		SentRequest.OnComplete(OnSentRequestComplete);
		// The handler does not read IsReady, so any readiness change while subscribed ends the
		// command as a send failure.
		_communicator.IsReadyChanged += CommunicatorOnIsReadyChanged;
	}

	private void CommunicatorOnIsReadyChanged()
	{
		var errorMessage = MobileStrings.TradeCommand_DISCONNECTED;
		InvokeError(TradeCommandOrderErrorType.OrderSendFailure, errorMessage);
	}

	#endregion

	#region Support

	private readonly ICommunicator _communicator;

	protected TradeCommandBase(ISymbol symbol, ICommunicator communicator)
	{
		Symbol = symbol;
		_communicator = communicator;
		State = TradeCommandState.NotExecuted;
	}

	protected abstract object GetOrderRequest();

	/// <summary>
	/// Assigned by Execute and kept for subclasses to read.
	/// </summary>
	protected IServerRequest SentRequest;

	private bool CheckExecutionPreconditions()
	{
		if (!_communicator.IsReady)
		{
			var errorMessage = MobileStrings.TradeCommand_DISCONNECTED;
			InvokeError(TradeCommandOrderErrorType.OrderSendFailure, errorMessage);
			return false;
		}
		return true;
	}

	private void OnSentRequestComplete(OperationResultArgs operationResultArgs)
	{
		if (operationResultArgs.Succeed)
		{
			OnResponseReceivedForSentRequest(operationResultArgs.Response);
		}
		else
		{
			SentRequestOnFailed(operationResultArgs.Response);
		}
	}

	private void SentRequestOnFailed(object response)
	{
		ErrorCode domainErrorCode = default;
		string description = null;
		if (response is IErrorResponse errorResponse)
		{
			domainErrorCode = errorResponse.ErrorCode.TranslateToDomain();
			// An empty description falls back to the raw code. For a response that is not an
			// IErrorResponse, the message stays null and the code stays default.
			description = !string.IsNullOrEmpty(errorResponse.Description) ? errorResponse.Description : errorResponse.ErrorCode;
		};

		InvokeError(TradeCommandOrderErrorType.MainRequestFailure, description, domainErrorCode);
	}

	private static readonly ProtoExecutionType[] _executionTypesToSkip;

	protected virtual void OnExecutionEventReceived(ProtoExecutionEvent executionEvent) { }

	protected virtual bool HandlesEvent(ProtoExecutionEvent executionEvent, string cmdId)
	{
		return true;
	}

	private void OnProtoExecutionEventReceivedInternal(ProtoExecutionEvent executionEvent, string cmdId)
	{
		if (_executionTypesToSkip.Contains(executionEvent.ExecutionType)) return;
		if (!HandlesEvent(executionEvent, cmdId)) return;

		var errorCode = executionEvent.ErrorCode;
		// A NoMoney code ends the command with an error, and the event never reaches
		// OnExecutionEventReceived.
		if (errorCode.TranslateToDomain() == Mobile.Domain.Trading.ErrorCode.NoMoney)
		{
			InvokeTradeError(errorCode);
			return;
		}

		OnExecutionEventReceived(executionEvent);
	}

	protected virtual void OnMatchedByCmdIdResponse(object response) { }

	private void OnResponseReceivedForSentRequest(object response)
	{
		// These callbacks exist only after the main request succeeded, and they stay until a
		// terminal helper calls Unsubscribe.
		_communicator.RegisterCallback<ProtoExecutionEvent>(OnProtoExecutionEventReceivedInternal);
		_communicator.RegisterCallback<ProtoOrderErrorEvent>(OnProtoOrderErrorEventReceivedInternal);
		OnMatchedByCmdIdResponse(response);
	}

	protected virtual void OnProtoOrderErrorEventReceivedInternal(ProtoOrderErrorEvent protoOrderErrorEvent, string cmdId) { }

	protected void InvokeDone(ProtoExecutionEvent executionEvent)
	{
		State = TradeCommandState.Done;
		OnDone(executionEvent);
		Done.Raise(this);
		Unsubscribe();
	}

	protected virtual void OnDone(ProtoExecutionEvent executionEvent) { }

	protected void InvokeRejected(string errorCode)
	{
		State = TradeCommandState.Rejected;
		ServerErrorMessage = errorCode;
		// A rejection always reports UnknownError, and the server's text becomes the message.
		Error.Raise(this, new OrderErrorEventArgs(TradeCommandOrderErrorType.OrderRejection, Mobile.Domain.Trading.ErrorCode.UnknownError, errorCode));
		Unsubscribe();
	}

	protected void InvokeError(TradeCommandOrderErrorType errorType, string errorMessage, ErrorCode? errorCode = default)
	{
		State = TradeCommandState.Error;
		ServerErrorMessage = errorMessage;
		// Null for a disconnect and whenever no code is passed.
		ErrorCode = errorCode;
		Error.Raise(this, new OrderErrorEventArgs(errorType, errorCode, errorMessage));
		Unsubscribe();
	}

	protected void InvokeTradeError(string errorCode)
	{
		// A null code gives a null domain error instead of a translated one.
		ErrorCode? potentialError = errorCode?.TranslateToDomain();
		InvokeError(TradeCommandOrderErrorType.OrderRejection, errorCode, potentialError);
	}

	private void Unsubscribe()
	{
		_communicator.UnregisterCallback<ProtoExecutionEvent>(OnProtoExecutionEventReceivedInternal);
		_communicator.UnregisterCallback<ProtoOrderErrorEvent>(OnProtoOrderErrorEventReceivedInternal);
		_communicator.IsReadyChanged -= CommunicatorOnIsReadyChanged;
	}

	protected void InvokePartialFill(string errorCode)
	{
		// A partial fill finishes through Done, not Error, but its code is still kept in
		// ServerErrorMessage.
		State = TradeCommandState.PartialFill;
		ServerErrorMessage = errorCode;
		Done.Raise(this);
		Unsubscribe();
	}
	#endregion
}
