using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// A frame around one text field, for controls that add their own behaviour to the field (such as
/// opening a picker instead of typing). The field fills the frame's width.
/// </summary>
[Register("mirinex.DecoratedEditText")]
public class DecoratedEditText : FrameLayout
{
    public DecoratedEditText(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
        EditText = new EditText(context, attrs);
        AddView(EditText, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
    }

    /// <summary>
    /// A view that wraps an existing Java object has no field of its own.
    /// </summary>
    protected DecoratedEditText(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public EditText EditText { get; }
}
