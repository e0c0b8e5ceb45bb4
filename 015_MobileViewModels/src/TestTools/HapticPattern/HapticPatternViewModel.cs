/*
 * Test tool page view model with no state or commands of its own. It only passes its dispatcher,
 * cancellation and validation dependencies to the page base and names its analytics screen.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.TestTools.HapticPattern
{
    [Export(typeof(IHapticPatternViewModel))]
    public class HapticPatternViewModel
        : PageViewModel<EmptyViewModelParameter>,
            IHapticPatternViewModel
    {
        public HapticPatternViewModel(
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IValidationAdapterFactory validationAdapterFactory)
            : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {}

        /// <summary>
        /// The analytics id is a fixed string, so renaming the class leaves it unchanged.
        /// </summary>
        public override string AnalyticScreenId => "HapticPatternViewModel";
    }
}
