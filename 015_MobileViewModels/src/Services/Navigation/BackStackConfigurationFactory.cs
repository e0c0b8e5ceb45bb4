/*
 * Ready-made back stack configurations, where the first item is the bottom of the stack and the
 * last item is the screen shown. The top-level Create methods make a single entry for any view
 * model. The nested classes build stacks per app. The trade app inserts its own root below other
 * screens. The copy app puts CopyAppViewModel on a chosen tab beneath a detail screen. The invite
 * and algo apps give single-entry stacks.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Core.Tools.Extensions;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Apps.CopyApp;
using Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;
using Mobile.ViewModels.Apps.Invite.InviteTabs;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details;

namespace Mobile.ViewModels.Services.Navigation;

public static class BackStackConfigurationFactory
{
    /// <summary>
    /// Creates a one-entry stack with no parameter for the given view model type.
    /// </summary>
    public static IBackStackConfiguration Create<TViewModelType>()
    {
        return new BackStackConfiguration(new[]
        {
            new BackStackConfigurationItem(typeof(TViewModelType)),
        });
    }

    /// <summary>
    /// Creates a one-entry stack whose only entry carries the given parameter object.
    /// </summary>
    public static IBackStackConfiguration Create<TViewModelType>(object parameters)
    {
        return new BackStackConfiguration(new[]
        {
            new BackStackConfigurationItem(typeof(TViewModelType), parameters),
        });
    }

    public static class TradeApp
    {
        /// <summary>
        /// The trade app alone, on its default screen.
        /// </summary>
        public static IBackStackConfiguration Create()
        {
            // Inside TradeApp this call resolves to the nested generic Create with a null
            // parameter, because the nested class's own overloads are found before the outer ones.
            return Create<TradeAppViewModel>();
        }

        /// <summary>
        /// Creates a single TradeAppViewModel entry carrying the parameter, with no extra root.
        /// </summary>
        public static IBackStackConfiguration Create(TradeAppViewModelParameters parameter)
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(typeof(TradeAppViewModel), parameter),
            });
        }

        public static IBackStackConfiguration Create<TViewModelType>(object? parameter = null)
        {
            var backStack = new List<IBackStackConfigurationItem>();

            // The TradeAppViewModel root is added only when the target is not assignable to it, so
            // the trade app is not stacked twice. For example, Create<SymbolOverviewViewModel>(p)
            // gives [TradeAppViewModel, SymbolOverviewViewModel(p)], and the root carries no
            // parameter.
            if (!typeof(TViewModelType).IsAssignableTo<TradeAppViewModel>())
            {
                backStack.Add(new BackStackConfigurationItem(typeof(TradeAppViewModel))); // root TradeAppViewModel
            }

            backStack.Add(new BackStackConfigurationItem(typeof(TViewModelType), parameter));

            return new BackStackConfiguration(backStack);
        }

        /// <summary>
        /// Same layering as the generic overload, but for a type known only at run time.
        /// </summary>
        public static IBackStackConfiguration Create(Type viewModelType, object? parameter = null)
        {
            var backStack = new List<IBackStackConfigurationItem>();

            if (!viewModelType.IsAssignableTo<TradeAppViewModel>())
            {
                backStack.Add(new BackStackConfigurationItem(typeof(TradeAppViewModel))); // root TradeAppViewModel
            }

            backStack.Add(new BackStackConfigurationItem(viewModelType, parameter));

            return new BackStackConfiguration(backStack);
        }
    }

    /// <summary>
    /// The root is always CopyAppViewModel. The plain Create opens the FilteredStrategyProviders
    /// tab. The two-entry stacks open the Copying tab, so going back from the detail screen lands
    /// on Copying.
    /// </summary>
    public static class CopyApp
    {
        public static IBackStackConfiguration Create()
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(
                    typeof(CopyAppViewModel),
                    new TabbedViewModelInitParameters<CopyAppTabKind> { DesiredTabKind = CopyAppTabKind.FilteredStrategyProviders }),
            });
        }

        /// <summary>
        /// Gives [CopyAppViewModel on Copying, StrategyProviderDetailsTabbedViewModel for
        /// strategyId].
        /// </summary>
        public static IBackStackConfiguration CreateWithStrategy(long strategyId)
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(
                    typeof(CopyAppViewModel),
                    new TabbedViewModelInitParameters<CopyAppTabKind> { DesiredTabKind = CopyAppTabKind.Copying }),
                new BackStackConfigurationItem(
                    typeof(StrategyProviderDetailsTabbedViewModel),
                    StrategyProviderDetailsTabbedViewModelParameters.Create(strategyId)),
            });
        }

        /// <summary>
        /// Same stack as the overload above, but the details parameters also carry the invite link
        /// code and id.
        /// </summary>
        public static IBackStackConfiguration CreateWithStrategy(long strategyId, string inviteLinkCode, long inviteLinkId)
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(
                    typeof(CopyAppViewModel),
                    new TabbedViewModelInitParameters<CopyAppTabKind> { DesiredTabKind = CopyAppTabKind.Copying }),
                new BackStackConfigurationItem(
                    typeof(StrategyProviderDetailsTabbedViewModel),
                    StrategyProviderDetailsTabbedViewModelParameters.CreateWithInviteParams(strategyId, inviteLinkCode, inviteLinkId)),
            });
        }

        /// <summary>
        /// Gives [CopyAppViewModel on Copying, RemoveFundsViewModel for followerId].
        /// </summary>
        public static IBackStackConfiguration CreateWithRemoveFundsViewModel(long followerId)
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(
                    typeof(CopyAppViewModel),
                    new TabbedViewModelInitParameters<CopyAppTabKind> { DesiredTabKind = CopyAppTabKind.Copying }),
                new BackStackConfigurationItem(
                    typeof(RemoveFundsViewModel),
                    new RemoveFundsViewModelParameter { FollowerId = followerId }),
            });
        }

        /// <summary>
        /// Gives [CopyAppViewModel on Copying, FollowerDetailsViewModel for followerId].
        /// </summary>
        public static IBackStackConfiguration CreateWithFollowerDetails(long followerId)
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(
                    typeof(CopyAppViewModel),
                    new TabbedViewModelInitParameters<CopyAppTabKind> { DesiredTabKind = CopyAppTabKind.Copying }),
                new BackStackConfigurationItem(
                    typeof(FollowerDetailsViewModel),
                    FollowerDetailsViewModelParameters.Create(followerId)),
            });
        }
    }

    public static class InviteApp
    {
        /// <summary>
        /// Creates a single InviteAppViewModel entry with the given parameters.
        /// </summary>
        public static IBackStackConfiguration Create(InviteAppViewModelParameters parameter)
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(typeof(InviteAppViewModel), parameter),
            });
        }
    }

    public static class AlgoApp
    {
        public static IBackStackConfiguration Create(AlgoAppViewModelParameters parameter)
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(typeof(AlgoAppViewModel), parameter),
            });
        }

        /// <summary>
        /// Same as the overload above but with no parameter. The explicit null has the same effect
        /// as leaving the argument out.
        /// </summary>
        public static IBackStackConfiguration Create()
        {
            return new BackStackConfiguration(new[]
            {
                new BackStackConfigurationItem(typeof(AlgoAppViewModel), null),
            });
        }
    }
}
