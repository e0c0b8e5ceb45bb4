/*
 * Checks, in test-tool builds with the bottom menu disabled, that a back stack about to be applied
 * starts with the trade app or an authentication view model, and reports a developer error
 * otherwise. It never throws: the exception is built only so the logger records a listing of the
 * stack, and a separate dev error then names the root type. NavigationService calls ValidateRoot
 * before it applies a new back stack.
 */
using System.Linq;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.CId;
using Core.Container;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

[Export(InstanceKind.SingleInstance, typeof(IBackStackStateValidationService))]
public class BackStackStateValidationService : IBackStackStateValidationService
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration;

    public BackStackStateValidationService(IBuildConfiguration buildConfiguration,
                                           IBrokerConfigurationRepository brokerConfigurationRepository)
    {
        _buildConfiguration          = buildConfiguration;
        _brokerConfigurationRepository = brokerConfigurationRepository;
    }

    public void ValidateRoot(IBackStackConfiguration backStackConfiguration)
    {
        // The check runs only when test tools are shown, the bottom menu is off and the
        // configuration has at least one item; on an empty stack, First would otherwise throw.
        if (!_buildConfiguration.ShowTestTools
         || _brokerConfigurationRepository.CurrentBrokerConfiguration.IsBottomMenuEnabled
         || backStackConfiguration.BackStack.Count == 0)
        {
            return;
        }

        var rootType = backStackConfiguration.BackStack.First().ViewModelType;
        if (rootType == typeof(TradeAppViewModel)
         || typeof(IAuthenticationViewModelBase).IsAssignableFrom(rootType))
        {
            return;
        }

        // A stack whose top item is a funds management view model, or a subclass of one, is
        // accepted whatever its root.
        var lastItem = backStackConfiguration.BackStack.Last();
        if (lastItem?.ViewModelType.IsAssignableTo<Apps.FundsManagementApp.FundsManagementViewModel>() == true)
        {
            return;
        }

        // Items are numbered before Reverse, so the listing runs top first with the original
        // indices: a stack [A, B, C] prints the header, then C - index: 2, B - index: 1, A -
        // index: 0.
        var ex = new NotSupportedException(
            new[] {"BackStack state:"}
               .Concat(backStackConfiguration.BackStack
                                             .Select((item, i) => $"{item.ViewModelType} - index: {i}")
                                             .Reverse())
               .JoinToString(Environment.NewLine));

        _logger.Info(ex);
        _logger.DevError($"{rootType.Name} is in the root of back stack. " +
                         "When BottomMenu is disabled, only TradeAppViewModel or auth view models may be in root of back stack. " +
                         "Use MultiAppBackStackService to avoid this error.");
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BackStackStateValidationService));
}
