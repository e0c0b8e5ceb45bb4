/*
 * Renders the currently selected language in a language picker, with the same bindings as the
 * dropdown row. The title shows the display name and is bold when IsSelected, and a flag image is
 * derived from the culture name through the converter. Creation goes only through
 * CreateAndInitialize, which runs Initialize right after the private constructor.
 */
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

public class SelectLanguageSelectedItemHolder : BaseListItemView<SelectLanguageSelectedItemHolder, ILanguageViewModel>
{
    private SelectLanguageSelectedItemHolder(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }
        
    public static SelectLanguageSelectedItemHolder CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
    {
        var instance = new SelectLanguageSelectedItemHolder(layoutInflaterHolder, dataContext, parent, templateId);
        instance.Initialize();
        return instance;
    }
        
    protected override void CreateBindings(BindingDescriptionSet<SelectLanguageSelectedItemHolder, ILanguageViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
            
        bindingSet
            .BindText(Title, vm => vm.DisplayName)
            .BindTrueToBold(Title, vm => vm.IsSelected)
            .BindImageResourceFromId(FlagImage, vm => vm.CultureName, CultureInfoNameToFlagImageIdConverter.Instance);
    }

    /// <summary>
    /// Each access searches Content again and asserts non-null. The template passed as templateId
    /// must therefore define the _selected ids, not the _dropdown ones.
    /// </summary>
    private TextView Title => Content.FindViewById<TextView>(Resource.Id.language_title_selected)!;

    private ImageView FlagImage => Content.FindViewById<ImageView>(Resource.Id.language_flag_selected)!;
}
