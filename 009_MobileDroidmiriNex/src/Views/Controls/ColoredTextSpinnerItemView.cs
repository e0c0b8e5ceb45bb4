/*
 * A spinner row view that binds the text of its TextView content to a view-model expression and,
 * optionally, its text colour to a bool expression.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls;

public class ColoredTextSpinnerItemView<T, TSourceProperty> : BaseListItemView<ColoredTextSpinnerItemView<T, TSourceProperty>, T>
{
    private readonly Expression<Func<T, bool>> _textBlurringExpression;
    private readonly Expression<Func<T, TSourceProperty>> _textObtainingExpression;

    private readonly ValueConverter<TSourceProperty, string> _converter;

    /// <summary>
    /// The constructor is private, so rows are built only through CreateAndInitialize.
    /// </summary>
    private ColoredTextSpinnerItemView(ILayoutInflaterHolder inflaterHolder, object dataContext, ViewGroup parent, int templateId, Expression<Func<T, TSourceProperty>> textObtainingExpression, Expression<Func<T, bool>> textBlurringExpression, ValueConverter<TSourceProperty, string> converter = null)
        : base(inflaterHolder, dataContext, parent, templateId)
    {
        _textObtainingExpression = textObtainingExpression;
        _textBlurringExpression = textBlurringExpression;
        _converter = converter;
    }

    public static ColoredTextSpinnerItemView<T, TSourceProperty> CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId, Expression<Func<T, TSourceProperty>> textObtainingExpression, Expression<Func<T, bool>> textBlurringExpression, ValueConverter<TSourceProperty, string> converter = null)
    {
        var rowView = new ColoredTextSpinnerItemView<T, TSourceProperty>(layoutInflaterHolder, dataContext, parent, templateId, textObtainingExpression, textBlurringExpression, converter);
        // Initialize runs only after the constructor has stored the expressions and converter that
        // CreateBindings reads.
        rowView.Initialize();

        return rowView;
    }

    protected override void CreateBindings(BindingDescriptionSet<ColoredTextSpinnerItemView<T, TSourceProperty>, T> bindingSet)
    {
        base.CreateBindings(bindingSet);
        // The row's content is cast as a TextView for both bindings below.
        var textView = Content as TextView;
        // The converter may be null, which is the factory's default.
        bindingSet.BindText(textView, _textObtainingExpression, _converter);

        // Without a blurring expression the text colour is left unbound.
        if (_textBlurringExpression != null)
        {
            // BoolToMaterialColorConverter chooses between these two theme attributes based on the
            // bool the expression returns and resolves the result against the row's TextView.
            bindingSet.BindTextColor(textView, _textBlurringExpression, new BoolToMaterialColorConverter(textView), new BoolToIntConverterValues(Resource.Attribute.colorOnSurfaceVariant, Resource.Attribute.colorOnSurface));
        }
    }
}
