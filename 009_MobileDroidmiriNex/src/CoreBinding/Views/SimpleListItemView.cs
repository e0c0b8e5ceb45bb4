/*
 * List item view that shows its data context as plain text when its content is a TextView.
 */
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.CoreBinding.Views;

public class SimpleListItemView : ListItemView
{
    public SimpleListItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        : base(layoutInflaterHolder, dataContext, parent, templateId)
    {
    }

    public override object DataContext
    {
        get => base.DataContext;
        // The assigned value is kept in the local variable. A null context clears the text.
        // Content that is not a TextView is left unchanged.
        set
        {
            var dataContext = base.DataContext = value;
            if (Content is TextView text)
            {
                text.Text = dataContext?.ToString();
            }
        }
    }
}
