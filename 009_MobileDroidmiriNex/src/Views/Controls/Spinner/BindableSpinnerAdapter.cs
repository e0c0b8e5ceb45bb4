using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;

namespace Mobile.Droid.miriNex.Views.Controls.Spinner
{
    /// <summary>
    /// Adapter of the size spinner's popup list: its rows show the items of ItemsSource as text, and
    /// it converts between a row and the text shown in the owner's field.
    /// </summary>
    public class BindableSpinnerAdapter : AbstractAdapter
    {
        public BindableSpinnerAdapter(Context context)
            : base(context, new AndroidBindingContext(new SimpleLayoutInflaterHolder(LayoutInflater.From(context)), null))
        {
        }

        protected BindableSpinnerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The spinner that shows this adapter's list.
        /// </summary>
        public SizeEditableBindableSpinner Owner { get; set; }

        /// <summary>
        /// The text of the item at <paramref name="position"/>, empty when there is none.
        /// </summary>
        public string GetItemText(int position)
        {
            if (position < 0 || position >= Count)
            {
                return string.Empty;
            }

            return GetRawItem(position)?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// The position of the first item whose text is <paramref name="text"/>, or -1.
        /// </summary>
        public int GetItemIndex(string text)
        {
            for (var i = 0; i < Count; i++)
            {
                if (string.Equals(GetItemText(i), text, StringComparison.Ordinal))
                {
                    return i;
                }
            }

            return -1;
        }

        protected override IListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            return new SimpleListItemView(BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }
    }
}
