/*
 * Gives short haptic feedback for trade actions. From construction until disposal, every
 * CommandExecuting event from the trading command service triggers one short vibration, whatever
 * the command is. Dispose removes the handler so no further vibrations are triggered.
 */
using Core.Container;
using Mobile.Domain.Trading;

namespace Mobile.ViewModels.Services.Vibration;

public interface ITradeCommandVibrationSupervisor : IDisposable;

[Export(InstanceKind.Lazy, typeof(ITradeCommandVibrationSupervisor))]
public class TradeCommandVibrationSupervisor : ITradeCommandVibrationSupervisor
{
	private readonly ITradingCommandService _tradingCommandService;
	private readonly IVibrationService _vibrationService;

	public TradeCommandVibrationSupervisor(ITradingCommandService tradingCommandService, IVibrationService vibrationService)
	{
		_tradingCommandService = tradingCommandService;
		_vibrationService = vibrationService;

		_tradingCommandService.CommandExecuting += TradingCommandServiceOnCommandExecuting;
	}

	private void TradingCommandServiceOnCommandExecuting(Domain.Trading.Commands.ITradeCommand tradeCommand)
	{
		_vibrationService.ShortVibrate();
	}

	public void Dispose()
	{
		_tradingCommandService.CommandExecuting -= TradingCommandServiceOnCommandExecuting;
	}
}
