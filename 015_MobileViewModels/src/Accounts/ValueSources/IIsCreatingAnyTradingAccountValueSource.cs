using System;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Accounts.ValueSources;

/// <summary>
/// True while a demo or a live trading account is being created.
/// </summary>
public interface IIsCreatingAnyTradingAccountValueSource : IValueSource<bool>, IDisposable
{
}
