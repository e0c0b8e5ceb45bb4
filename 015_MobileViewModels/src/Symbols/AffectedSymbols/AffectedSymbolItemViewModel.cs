/*
 * A list row for one affected symbol. It shows the symbol's name and description, and its command
 * pushes the symbol overview page for that symbol. Dispose releases the command once; a repeated
 * call only logs a developer error.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.AffectedSymbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Symbols.AffectedSymbols
{
    public class AffectedSymbolItemViewModel : IAffectedSymbolItemViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly ILightSymbol _symbol;

        public AffectedSymbolItemViewModel(ILightSymbol symbol,
                                           INavigationService navigationService,
                                           INavigationCommandFactory navigationCommandFactory)
        {
            _symbol = symbol;
            _navigationService = navigationService;

            // Name and Description are read from the symbol once here and are not refreshed
            // afterwards.
            Name = symbol.Name;
            Description = symbol.Description;
            ShowSymbolOverviewCommand = navigationCommandFactory.Create(ShowSymbolOverview);
        }

        public string Name { get; }
        public string Description { get; }
        public IMobileCommand ShowSymbolOverviewCommand { get; }

        /// <summary>
        /// Only the symbol name is passed. The target page is given by its type, and it receives
        /// SymbolOverviewViewModelParameters.
        /// </summary>
        private void ShowSymbolOverview()
        {
            var parameters = new SymbolOverviewViewModelParameters
                             {
                                 SymbolName = _symbol.Name
                             };

            _navigationService.Push(typeof (SymbolOverviewViewModel), parameters);
        }

        private bool _disposed;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AffectedSymbolItemViewModel));

        /// <summary>
        /// The flag is set before the command is disposed, so a second call logs and returns
        /// instead of disposing the command again.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                _logger.DevError($"CTXM-9487 Double dispose is prohibited for {GetType().Name}");
                return;
            }

            _disposed = true;

            ShowSymbolOverviewCommand.Dispose();
        }
    }
}
