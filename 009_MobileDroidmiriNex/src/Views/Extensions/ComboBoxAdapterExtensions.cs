/*
 * Sets up a ComboBoxAdapter with text-based item views. Each method installs two creators at once:
 * one for the selected item view and one for the dropdown rows. Every overload passes the
 * adapter's inflater holder, data context, parent and layout id straight to
 * PlainTextSpinnerItemView or ColoredTextSpinnerItemView; the overloads differ only in how the
 * text is obtained. The converter overloads select the whole item with an identity expression and
 * let a converter turn it into a string. The expression overloads read the text through the given
 * expression and pass no converter.
 */
using System;
using System.Linq.Expressions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Views.Extensions
{
    public static class ComboBoxAdapterExtensions
    {
        /// <summary>
        /// One converter serves both the selected view and the dropdown rows, so an item shows the
        /// same string in both places.
        /// </summary>
        public static void SetPlainTextItemView<T>(this ComboBoxAdapter adapter, ValueConverter<T, string> valueConverter)
        {
            // The identity expression s => s passes the item itself, typed as T for both generic
            // arguments, so the converter receives the raw item.
            adapter.SetSelectedItemViewCreator((inflater, dataContext, parent, layoutId) =>
                                               PlainTextSpinnerItemView<T, T>.CreateAndInitialize(inflater, dataContext, parent, layoutId,
                                                                                                  s => s, valueConverter));

            adapter.SetDropdownItemViewCreator((inflater, dataContext, parent, layoutId) =>
                                               PlainTextSpinnerItemView<T, T>.CreateAndInitialize(inflater, dataContext, parent, layoutId,
                                                                                                  s => s, valueConverter));
        }

        /// <summary>
        /// The expression reads the text from an item of type T as an object, and null is passed
        /// where the converter would go.
        /// </summary>
        public static void SetPlainTextItemView<T>(this ComboBoxAdapter adapter, Expression<Func<T, object>> textObtainingExpression)
        {
            adapter.SetSelectedItemViewCreator((inflater, dataContext, parent, layoutId) =>
                                               PlainTextSpinnerItemView<T, object>.CreateAndInitialize(inflater, dataContext,
                                                                                                     parent, layoutId,
                                                                                                     textObtainingExpression, null));

            adapter.SetDropdownItemViewCreator((inflater, dataContext, parent, layoutId) =>
                                               PlainTextSpinnerItemView<T, object>.CreateAndInitialize(inflater, dataContext,
                                                                                                     parent, layoutId,
                                                                                                     textObtainingExpression, null));
        }

        /// <summary>
        /// Lets the selected view and the dropdown rows show different text for the same item. The
        /// parameters come in the order dropdown converter, then selected converter, and each is
        /// wired to its matching creator below.
        /// </summary>
        public static void SetPlainTextItemView<T>(this ComboBoxAdapter adapter, ValueConverter<T, string> dropDownItemValueConverter,
                                                   ValueConverter<T, string> selectedItemValueConverter)
        {
            adapter.SetSelectedItemViewCreator((inflater, dataContext, parent, layoutId) =>
                                               PlainTextSpinnerItemView<T, T>.CreateAndInitialize(inflater, dataContext, parent, layoutId,
                                                                                                  s => s, selectedItemValueConverter));

            adapter.SetDropdownItemViewCreator((inflater, dataContext, parent, layoutId) =>
                                               PlainTextSpinnerItemView<T, T>.CreateAndInitialize(inflater, dataContext, parent, layoutId,
                                                                                                  s => s, dropDownItemValueConverter));
        }

        /// <summary>
        /// Works like the expression overload, and also hands a boolean expression to
        /// ColoredTextSpinnerItemView for both views. T must be a reference type, and no converter
        /// is passed.
        /// </summary>
        public static void SetColoredTextItemView<T>(this ComboBoxAdapter adapter, Expression<Func<T, object>> textObtainingExpression,
                                                     Expression<Func<T, bool>> textBlurringExpression) where T : class
        {
            adapter.SetSelectedItemViewCreator((inflater, dataContext, parent, layoutId) =>
                                               ColoredTextSpinnerItemView<T, object>.CreateAndInitialize(inflater, dataContext,
                                                                                                         parent, layoutId,
                                                                                                         textObtainingExpression,
                                                                                                         textBlurringExpression,
                                                                                                         null));

            adapter.SetDropdownItemViewCreator((inflater, dataContext, parent, layoutId) =>
                                               ColoredTextSpinnerItemView<T, object>.CreateAndInitialize(inflater, dataContext,
                                                                                                         parent, layoutId,
                                                                                                         textObtainingExpression,
                                                                                                         textBlurringExpression,
                                                                                                         null));
        }
    }
}
