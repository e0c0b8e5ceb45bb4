/*
 * Renders the header row of the action menu for a copy follower view model. Its text follows
 * CopyingStatusDescription. Its text color is produced by CopyingStatusToMenuTitleColorCombiner
 * from CopyingStatus and IsCollateralOver.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Mobile.Droid.miriNex.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.Bindings;
using Core.Binding.BindingContext;
using Core.Tools.System;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Google.Android.Material.Color;
using System.Linq.Expressions;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public class ActionMenuHeaderHolder : BaseListItemView<ActionMenuHeaderHolder, IFollowerViewModel>
    {
        private ActionMenuHeaderHolder(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(layoutInflaterHolder, dataContext, parent, templateId)
        { }

        /// <summary>
        /// The constructor is private, so every instance is created here and has Initialize called
        /// before it is returned.
        /// </summary>
        public static ActionMenuHeaderHolder CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            var item = new ActionMenuHeaderHolder(layoutInflaterHolder, dataContext, parent, templateId);
            item.Initialize();
            return item;
        }

        /// <summary>
        /// Looked up in the inflated content on every access rather than cached.
        /// </summary>
        private TextView HeaderTextView => Content.FindViewById<TextView>(Resource.Id.header);

        protected override void CreateBindings(BindingDescriptionSet<ActionMenuHeaderHolder, IFollowerViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Two bindings target the same TextView: a one-way text binding, and a text color
            // binding whose value is combined from two view model properties through the combiner,
            // which is given the view itself.
            bindingSet
                .BindText(HeaderTextView, vm => vm.CopyingStatusDescription, BindingMode.OneWay)
                .Bind(HeaderTextView)
                .ForTargetBindingFactory(v => new TextViewTextColorBinding(v))
                .ByCombining(new CopyingStatusToMenuTitleColorCombiner(HeaderTextView),
                    vm => vm.CopyingStatus,
                    vm => vm.IsCollateralOver)
                ;
        }
    }
}
