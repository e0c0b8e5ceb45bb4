using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.CoreBinding.Views;

/// <summary>
/// A list row that inflates its template through its own binding context, so bindings declared in
/// the template follow the row's data context.
/// </summary>
public class ListItemView : Java.Lang.Object, IListItemView, IBindingContextOwner
{
    private readonly IAndroidBindingContext _bindingContext;

    public ListItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
    {
        _bindingContext = new AndroidBindingContext(layoutInflaterHolder, dataContext);
        TemplateId = templateId;

        // Inflated without attaching: the parent only supplies layout parameters.
        Content = _bindingContext.BindingInflate(templateId, parent, false);
    }

    public IBindingContext BindingContext => _bindingContext;

    public View Content { get; }

    public int TemplateId { get; }

    public virtual object DataContext
    {
        get => _bindingContext.DataContext;
        set => _bindingContext.DataContext = value;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _bindingContext.ClearAllBindings();
        }

        base.Dispose(disposing);
    }
}
