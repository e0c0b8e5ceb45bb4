/*
 * Renders one language row in the dropdown list of a language picker. It binds the title to the
 * language's display name, makes the title bold while the language is selected, and shows a flag
 * image converted from the culture name. The private constructor and CreateAndInitialize pair
 * construction with Initialize, so callers only ever get initialized holders.
 */
#nullable enable

using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views;
using Mobile.ViewModels.Settings.Language;

namespace Mobile.Droid.miriNex.Infrastructure.Dialogs;

public class SelectLanguageDropdownItemHolder : BaseListItemView<SelectLanguageDropdownItemHolder, ILanguageViewModel>
{
    private SelectLanguageDropdownItemHolder(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }
        
    public static SelectLanguageDropdownItemHolder CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
    {
        var instance = new SelectLanguageDropdownItemHolder(layoutInflaterHolder, dataContext, parent, templateId);
        instance.Initialize();
        return instance;
    }
        
    protected override void CreateBindings(BindingDescriptionSet<SelectLanguageDropdownItemHolder, ILanguageViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
            
        bindingSet
            .BindText(Title, vm => vm.DisplayName)
            .BindTrueToBold(Title, vm => vm.IsSelected)
            .BindImageResourceFromId(FlagImage, vm => vm.CultureName, CultureInfoNameToFlagImageIdConverter.Instance);
    }

    /// <summary>
    /// Looked up on each access and forced non-null, so the inflated template must contain this id.
    /// The dropdown ids differ from those used by the selected-item holder.
    /// </summary>
    private TextView Title => Content.FindViewById<TextView>(Resource.Id.language_title_dropdown)!;

    private ImageView FlagImage => Content.FindViewById<ImageView>(Resource.Id.language_flag_dropdown)!;
}
