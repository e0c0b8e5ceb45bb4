/*
 * Renders one action row of the action menu: a caption, an optional subtitle and an icon chosen by
 * the view model's interface type. Tapping anywhere on the row runs the view model's command.
 * Instances are created only through CreateAndInitialize, which calls Initialize before returning
 * the holder.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.Bindings;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public class ActionMenuItemHolder : BaseListItemView<ActionMenuItemHolder, IActionMenuItemViewModel>
    {
        private ActionMenuItemHolder(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        public static ActionMenuItemHolder CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext,
                                                               ViewGroup parent, int templateId)
        {
            var item = new ActionMenuItemHolder(layoutInflaterHolder, dataContext, parent, templateId);
            item.Initialize();
            return item;
        }

        /// <summary>
        /// Each of these looks up its view in the inflated content on every access.
        /// </summary>
        private ImageView IconImageView => Content.FindViewById<ImageView>(Resource.Id.image);
        private TextView CaptionTextView => Content.FindViewById<TextView>(Resource.Id.caption);
        private TextView SubtitleTextView => Content.FindViewById<TextView>(Resource.Id.subtitle);

        protected override void CreateBindings(BindingDescriptionSet<ActionMenuItemHolder, IActionMenuItemViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The caption binds one way; the subtitle text is bound without an explicit mode.
            bindingSet
                .BindText(CaptionTextView, vm => vm.Caption, BindingMode.OneWay)
                .BindText(SubtitleTextView, vm => vm.Subtitle)
                .BindVisibility(SubtitleTextView, vm => vm.Subtitle, subtitle => subtitle.HasChars())
                .BindClick(Content, vm => vm.Command)
                .BindDrawableId(IconImageView, vm => vm, vm =>
                    vm switch
                    {
                        IAddFundsMenuItemViewModel => Resource.Drawable.add_plus,
                        IRemoveFundsMenuItemViewModel => Resource.Drawable.ic_remove_funds,
                        IRestartCopyingMenuItemViewModel => Resource.Drawable.ic_restart,
                        ISetEquityStopLossMenuItemViewModel => Resource.Drawable.ic_shield,
                        IStartCopyingMenuItemViewModel => Resource.Drawable.ic_play,
                        IStopCopyingMenuItemViewModel => Resource.Drawable.ic_stop,
                        _ => throw new ArgumentOutOfRangeException(nameof(vm))
                    });
        }
    }
}
