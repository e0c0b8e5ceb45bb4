/*
 * Asynchronously opens the details page of a copy strategy, given the strategy id as a string.
 */
namespace Mobile.ViewModels.Apps.Invite.WebViewInteractionServices;

using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using CopyApp.StrategyProviders.Details;
using Services.Navigation;

public interface INavigateToCopyStrategyDetailsPageService
{
    Task NavigateToStrategy(string strategyIdAsString);
}
