/*
 * Builds a spinner list item whose inflated content shows one text value taken from each bound
 * item. The static factory constructs the view and then calls Initialize. Initialize is expected
 * to lead into CreateBindings, which binds the content's text through the stored expression and
 * optional converter. The constructor is private, so the factory is the only way to create an
 * item. This keeps the expression and converter in their fields before any binding is built.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public class PlainTextSpinnerItemView<T, TSourceProperty> : BaseListItemView<PlainTextSpinnerItemView<T, TSourceProperty>, T>
    {
        private readonly ValueConverter<TSourceProperty, string>? _converter;

        private readonly Expression<Func<T, TSourceProperty>> _textObtainingExpression;

        private PlainTextSpinnerItemView(ILayoutInflaterHolder inflaterHolder, object dataContext, ViewGroup parent, int templateId,
            Expression<Func<T, TSourceProperty>> textObtainingExpression, ValueConverter<TSourceProperty, string>? converter = null)
            : base(inflaterHolder, dataContext, parent, templateId)
        {
            _textObtainingExpression = textObtainingExpression;
            _converter = converter;
        }

        /// <summary>
        /// Constructs the item and then calls Initialize, so both fields are already set when the
        /// bindings are created from them.
        /// </summary>
        public static PlainTextSpinnerItemView<T, TSourceProperty> CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext,
            ViewGroup parent,
            int templateId,
            Expression<Func<T, TSourceProperty>> textObtainingExpression,
            ValueConverter<TSourceProperty, string>? converter = null)
        {
            PlainTextSpinnerItemView<T, TSourceProperty>? view = new PlainTextSpinnerItemView<T, TSourceProperty>(layoutInflaterHolder,
                dataContext, parent, templateId, textObtainingExpression, converter);
            view.Initialize();

            return view;
        }

        /// <summary>
        /// Treats the inflated content as a TextView and binds its text to the value the expression
        /// selects from the item. The value passes through the converter when one was given, for
        /// example a number formatted into a string. Content is cast with "as", so content that is
        /// not a TextView passes null to BindText.
        /// </summary>
        protected override void CreateBindings(BindingDescriptionSet<PlainTextSpinnerItemView<T, TSourceProperty>, T> bindingSet)
        {
            base.CreateBindings(bindingSet);

            TextView? textView = Content as TextView;
            bindingSet.BindText(textView, _textObtainingExpression, _converter);
        }
    }
}
