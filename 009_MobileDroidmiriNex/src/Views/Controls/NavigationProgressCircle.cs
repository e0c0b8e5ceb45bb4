/*
 * A bindable loading indicator that shows a logo and a progress bar while the view model's
 * IsInProgress is true. A build configuration flag selects both the layout and the progress bar
 * id. Setting LoaderVisibility applies the state to the view and to both children, then starts or
 * clears the logo's rotation animation.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.miriNex.Converters;
using Mobile.Domain.Application.Configuration;
using Mobile.Droid.miriNex.Extensions;
using BindingSetExtensions = Mobile.Droid.miriNex.Extensions.BindingSetExtensions;
using Mobile.Droid.ViewModels.Main.Progress;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.NavigationProgressCircle")]
    public class NavigationProgressCircle : BindableView<NavigationProgressCircle, INavigationProgressViewModel>
    {
        public NavigationProgressCircle(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _logoAnimation = AnimationUtils.LoadAnimation(context, Resource.Animation.ctrader_logo_rotating);
            // AnimateLogo does nothing until this flag is set, so _logoAnimation is never used
            // before it has been loaded.
            _isInitialized = true;
            // _loaderVisibility starts as ViewStates.Visible, the enum's zero value. A binding to
            // Visible would therefore stop at the setter's equality check, so this call applies
            // the initial state to the children.
            UpdateChildrenVisibility(LoaderVisibility);
        }

        private View? Logo => FindViewById(Resource.Id.ctraderLogo);
        /// <summary>
        /// The id must match the layout chosen in LayoutId under the same flag.
        /// </summary>
        private View? ProgressBar => FindViewById(IsElronexBroker ? Resource.Id.elronexBrokerProgress : Resource.Id.ctraderProgress);
        public ViewStates LoaderVisibility
        {
            get => _loaderVisibility;
            set
            {
                if (_loaderVisibility == value)
                {
                    return;
                }

                _loaderVisibility = value;
                Visibility = value;
                UpdateChildrenVisibility(value);
            }
        }

        private static bool IsElronexBroker => ((IBuildConfiguration)DroidBuildConfiguration.Instance).IsElronexBroker;
        protected override int LayoutId => IsElronexBroker ? Resource.Layout.elronex_navigation_progress : Resource.Layout.navigation_progress;

        private void UpdateChildrenVisibility(ViewStates value)
        {
            // Logo is null until the layout is inflated; in that case nothing is changed or
            // logged.
            if (Logo == null)
            {
                return;
            }

            _logger.Info($"{nameof(NavigationProgressCircle)} visibility set to {value}");

            Logo.Visibility = value;
            ProgressBar.Visibility = value;

            AnimateLogo();
        }

        protected override void CreateBindings(BindingDescriptionSet<NavigationProgressCircle, INavigationProgressViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            // Maps IsInProgress true to Visible and false to Gone through the converter.
            bindingSet.BindProperty(this, nameof(LoaderVisibility), vm => vm.IsInProgress, TrueToVisibleFalseToGoneConverter.Instance,
                null, ViewStates.Visible);
        }

        private void AnimateLogo()
        {
            if (!_isInitialized || Logo == null)
            {
                return;
            }

            // The animation restarts on every visibility update while the logo is visible, and is
            // cleared otherwise.
            if (Logo.Visibility == ViewStates.Visible)
            {
                Logo.StartAnimation(_logoAnimation);
                return;
            }

            Logo.ClearAnimation();
        }

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NavigationProgressCircle));
        private readonly bool _isInitialized;
        private readonly Animation _logoAnimation;
        private ViewStates _loaderVisibility;
    }
}
