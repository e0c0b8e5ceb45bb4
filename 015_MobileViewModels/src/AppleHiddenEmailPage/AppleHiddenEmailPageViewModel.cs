/*
 * A page view model with no state or commands: it exposes a localized warning title and a fixed
 * analytics screen id, and is registered under both its interface and its own type.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.AppleHiddenEmailPage
{
    [Export(InstanceKind.PerDependency, ExportedTypes = new[] {typeof(IAppleHiddenEmailPageViewModel),typeof(AppleHiddenEmailPageViewModel)})]
    public sealed class AppleHiddenEmailPageViewModel : ViewModel, IAppleHiddenEmailPageViewModel
    {
        public string Title => MobileStrings.Warning;
        public string AnalyticScreenId => "AppleHiddenEmailWarning";
    }
}
