/*
 * The base for every target: readiness reporting plus an Updated event with no arguments.
 */
using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Trading.Signals
{
	public interface ITarget : IReadyStatusProviderExtended
	{
		event Action Updated;
	}
}
