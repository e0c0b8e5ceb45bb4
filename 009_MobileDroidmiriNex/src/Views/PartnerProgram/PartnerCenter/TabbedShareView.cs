/*
 * Declares a full-screen tabbed fragment for the partner center view model; it adds no members, so
 * its layout, tabs and bindings all come from BaseFullScreenTabbedFragment.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.Bindings;
using Core.Binding.BindingContext;
using Google.Android.Material;
using Google.Android.Material.Tabs;
using Google.Android.Material.TextView;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.PartnerProgram.SimpleShare;
using Mobile.ViewModels.PartnerProgram.PartnerCenter;

namespace Mobile.Droid.miriNex.Views.PartnerProgram.PartnerCenter
{
    public class TabbedShareView : BaseFullScreenTabbedFragment<PartnerCenterViewModel>
    {
    }
}
