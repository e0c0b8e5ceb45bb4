/*
 * Shows a full-screen loading indicator made of a spinning logo and a large progress bar, bound to
 * a progress view model. The binding on IsLoaderVisible sets Visibility through the converter. The
 * overridden Visibility setter then starts or stops the logo rotation. The _animationStarted flag
 * links these steps, so repeated "show" values do not restart the animation and "hide" only tears
 * it down after a start. Tapping the logo runs the view model's troubleshooting command.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Controls.Progress;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.ProgressCircle")]
    public sealed class ProgressCircle : BindableView<ProgressCircle, IFullScreenProgressViewModel>
    {
        /// <summary>
        /// True from the moment the rotation is started until the next hide, so a
        /// visible-to-visible change leaves the running animation alone.
        /// </summary>
        private bool _animationStarted;
        private Animation? _logoAnimation;

        public ProgressCircle(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Picks one of two layouts from the broker flag in the build configuration. Both layouts
        /// must contain the logo and internalLargeProgressBar ids, because the Visibility setter
        /// requires them.
        /// </summary>
        protected override int LayoutId => DroidBuildConfiguration.Instance.IsElronexBroker
            ? Resource.Layout.ProgressCircle_Elronex
            : Resource.Layout.ProgressCircle_Ctrader;

        protected override InflatePriority InflatePriority => InflatePriority.CustomControl;

        public override ViewStates Visibility
        {
            get => base.Visibility;
            // On a value whose ToBoolean() is true, the base visibility is applied first so the
            // children show up. On the other path the children are hidden before the base
            // visibility changes. Both paths throw through NotNull if either child id is missing
            // from the inflated layout.
            set
            {
                if (value.ToBoolean())
                {
                    base.Visibility = value;
                    View? logo = Logo.NotNull(nameof(Resource.Id.logo));
                    View? progressBar = InternalLargeProgressBar.NotNull(nameof(Resource.Id.internalLargeProgressBar));

                    // When already animating, stop here so the rotation is not restarted.
                    if (_animationStarted)
                    {
                        return;
                    }

                    _animationStarted = true;
                    logo.Visibility = ViewStates.Visible;
                    progressBar.Visibility = ViewStates.Visible;
                    logo.StartAnimation(LogoAnimation);
                }
                else
                {
                    View? logo = Logo.NotNull(nameof(Resource.Id.logo));
                    View? progressBar = InternalLargeProgressBar.NotNull(nameof(Resource.Id.internalLargeProgressBar));

                    // Only undo the animation state if it was started. A hide that arrives before
                    // any show just sets the base visibility.
                    if (_animationStarted)
                    {
                        _animationStarted = false;
                        logo.ClearAnimation();
                        logo.Visibility = ViewStates.Gone;
                        progressBar.Visibility = ViewStates.Gone;
                    }

                    base.Visibility = value;
                }
            }
        }

        /// <summary>
        /// Loads the rotate animation once, on first use, and reuses the same instance on every
        /// later show.
        /// </summary>
        private Animation LogoAnimation => _logoAnimation ??= AnimationUtils.LoadAnimation(Context, Resource.Animation.Rotate);

        private View? Logo => FindViewById(Resource.Id.logo);

        private View? InternalLargeProgressBar => FindViewById(Resource.Id.internalLargeProgressBar);

        protected override void CreateBindings(BindingDescriptionSet<ProgressCircle,
            IFullScreenProgressViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            // Binding visibility to this view goes through the overridden setter above, so loader
            // visibility changes also drive the logo animation.
            bindingSet.BindVisibility(this, vm => vm.IsLoaderVisible, TrueToVisibleFalseToGoneConverter.Instance);
            bindingSet.BindClickAndEnability(Logo, vm => vm.TroubleshootingClickCommand);
        }
    }
}
