/*
 * A ready-status provider with one method that takes a sequence of margin calls and returns a
 * sequence of margin calls derived from it.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Trade;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	public interface IDefaultMarginCallsProvider : IReadyStatusProvider
	{
		IEnumerable<CIdMarginCall> GetMissingMarginCalls(IEnumerable<CIdMarginCall> marginCalls);
	}
}
