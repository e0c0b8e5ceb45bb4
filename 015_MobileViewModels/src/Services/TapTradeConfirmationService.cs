/*
 * Decides whether a tap trade may go ahead. Direct mode returns true at once. Any other mode shows
 * a confirmation dialog describing the market order and returns true only when the dialog result
 * succeeded with true.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(ITapTradeConfirmationService))]
	public class TapTradeConfirmationService : ITapTradeConfirmationService
	{
		private readonly IDepositAssetProvider _depositAssetProvider;

		private readonly IDialogService _dialogService;

		private readonly ISizeFormatter _sizeFormatter;

		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

		public TapTradeConfirmationService(
			IDialogService dialogService,
			ISizeFormatter sizeFormatter,
			ITradingAccountInfoRepository tradingAccountInfoRepository,
			IDepositAssetProvider depositAssetProvider)
		{
			_dialogService = dialogService;
			_sizeFormatter = sizeFormatter;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_depositAssetProvider = depositAssetProvider;
		}

		public async Task<bool> AskForConfirmationIfNeeded(TapTradeMode tradeMode, TradeSide tradeSide, Size size, ISymbol symbol)
		{

			if (tradeMode == TapTradeMode.Direct)
			{
				return true;
			}

			// When the deposit asset provider is not ready, the message uses an empty asset name
			// instead of reading DepositAsset.
			string depositAssetName = _depositAssetProvider.IsReady ? _depositAssetProvider.DepositAsset.Name : string.Empty;
			// The arguments fill the six placeholders in order: side, formatted size, symbol name,
			// account type, login and deposit asset name.
			string message = string.Format(MobileStrings.PlaceNew_0_MarketOrderFor_1_Of_2_On_3_4_5_Account,
				tradeSide,
				_sizeFormatter.Format(size, symbol),
				symbol.Name,
				_tradingAccountInfoRepository.TradingAccountInfo.Type,
				_tradingAccountInfoRepository.TradingAccountInfo.Login,
				depositAssetName);

			var question = await _dialogService.ShowConfirmationAsync(
				MobileStrings.ConfirmOrder,
				message,
				MobileStrings.Yes,
				MobileStrings.No);

			// Any dialog result other than a success carrying true gives the caller false.
			return question.SucceededWith(true);
		}
	}
}
