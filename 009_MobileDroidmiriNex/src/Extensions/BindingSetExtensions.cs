/*
 * Extension methods on BindingDescriptionSet that connect Android views and custom controls to
 * view-model properties and commands. Each one starts a description with set.Bind(target) and
 * picks the target side in one of two ways: a property expression or property name through For, or
 * a custom binding object built by ForTargetBindingFactory. It then attaches the source with To or
 * ByCombining and adds conversion, fallback and mode as needed. Several helpers are built from the
 * others. For example, the validation helpers bind a control's value and also its error, which
 * they read from vm.Errors under the bound property's name. Every method except the overload
 * taking an after set returns the set it was called on, so calls can be chained.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using Com.Airbnb.Lottie;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Binding.Combiners;
using Core.Binding.Converters;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.Helpers;
using Core.Tools.System;
using Google.Android.Material.Button;
using Google.Android.Material.TextField;
using Mobile.Domain.Broker;
using Mobile.Droid.miriNex.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Views.Chart.Trades.Protection;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Instrumentation.Collections;
using AndroidTextView = Android.Widget.TextView;
using Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;
using ViewModelMapCoordinate = Mobile.ViewModels.Apps.Blotter.Items.CtidLogin.MapCoordinate;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Trades;
using Mobile.ViewModels.Controls.Hyperlink;
using Mobile.ViewModels.Converters;
using Mobile.ViewModels.Validation;
using Com.Airbnb.Lottie.Value;
using Android.Gms.Maps;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.Autochartists;

namespace Mobile.Droid.miriNex.Extensions;

public static class BindingSetExtensions
{
    /// <summary>
    /// The command expression feeds a ClickAndEnabilityBinding created over the view. No Mode is
    /// set, so the library's default mode applies.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindClickAndEnability<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, View target, Expression<Func<TSource, IMobileCommand>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner
    {
        // The factory receives the target untyped and casts it back to View. The same pattern of
        // factory plus cast is used by most of the custom bindings below.
        set.Bind(target).ForTargetBindingFactory((v) => new ClickAndEnabilityBinding((View)v)).To(sourceCommand);
        return set;
    }

    /// <summary>
    /// TDataContext must derive from the control's TControlDataContext, so a source of a narrower
    /// view-model type can be assigned to the control's DataContext without conversion.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindDataContext<TOwningTarget, TSource, TDataContext, TControlDataContext>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        IBindable<TControlDataContext> target, Expression<Func<TSource, TDataContext>> source)
        where TOwningTarget : class, IBindingContextOwner
        where TControlDataContext : class, INotifyPropertyChanged
        where TDataContext : TControlDataContext
    {
        // This is the only method in this class that checks its target for null. Passing null
        // throws before anything is added to the set.
        if (target == null)
        {
            throw new ArgumentNullException(nameof(target));
        }

        set.Bind(target).For(v => v.DataContext).To(source);
        return set;
    }

    /// <summary>
    /// The converter may be null, in which case the source value reaches
    /// MaterialButtonIconResourceBinding as is.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindIconResource<TOwningTarget, TSource, TSourceProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        MaterialButton target, Expression<Func<TSource, TSourceProperty>> sourceProperty, ValueConverter<TSourceProperty, int> converter)
        where TOwningTarget : class, IBindingContextOwner
    {
        var desc = set.Bind((MaterialButton)target).ForTargetBindingFactory(v => new MaterialButtonIconResourceBinding((MaterialButton)v)).To(sourceProperty);

        if (converter != null)
        {
            // WithConversion's result is assigned back to desc, so the Mode call below is applied
            // to the description that carries the converter.
            desc = desc.WithConversion(converter);
        }

        // The mode is set last, after the optional conversion, using the library's OneWayToSource
        // mode, as the other image bindings in this class do.
        desc.Mode(BindingMode.OneWayToSource);

        return set;
    }

    /// <summary>
    /// This overload does the same as the MaterialButton overload for an ImageView, routing through
    /// ImageViewIconResourceBinding instead.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindIconResource<TOwningTarget, TSource, TSourceProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        ImageView target, Expression<Func<TSource, TSourceProperty>> sourceProperty, ValueConverter<TSourceProperty, int> converter)
        where TOwningTarget : class, IBindingContextOwner
    {
        var desc = set.Bind((ImageView)target).ForTargetBindingFactory(v => new ImageViewIconResourceBinding((ImageView)v)).To(sourceProperty);

        if (converter != null)
        {
            desc = desc.WithConversion(converter);
        }

        desc.Mode(BindingMode.OneWayToSource);

        return set;
    }

    /// <summary>
    /// TChildTarget is any ImageView subtype. The byte array is handed to
    /// ImageViewFromByteArrayBinding without conversion, in OneWayToSource mode.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindImageFromByteArray<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Expression<Func<TSource, byte[]>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : ImageView
    {
        set.Bind((TChildTarget)target).ForTargetBindingFactory(v => new ImageViewFromByteArrayBinding((ImageView)v)).To(sourceProperty).Mode(BindingMode.OneWayToSource);

        return set;
    }

    /// <summary>
    /// This is the general one-way hook. Each source value is passed to the caller's action
    /// together with the target, through AndroidOneWayActionBinding. For example,
    /// BindProgressBarValue passes (v, value) =&gt; v.Max = value to set a SeekBar's maximum.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWay<TOwningTarget, TSource, TChildTarget, TValue>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Action<TChildTarget, TValue> action,
        Expression<Func<TSource, TValue>> source)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, Android.Runtime.IJavaObject
    {
        set.Bind((TChildTarget)target)
            .ForTargetBindingFactory(v => new AndroidOneWayActionBinding<TChildTarget, TValue>((TChildTarget)v, action))
            .To(source)
            .OneWay();

        return set;
    }

    /// <summary>
    /// Two source expressions are merged by the combiner into a single TTarget, which is then
    /// passed to the action.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWayCombining<TOwningTarget, TSource, TChildTarget, TSourceProperty1, TSourceProperty2, TTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Action<TChildTarget, TTarget> action,
        ValueCombiner<TSourceProperty1, TSourceProperty2, TTarget> combiner,
        Expression<Func<TSource, TSourceProperty1>> sourceExpression1,
        Expression<Func<TSource, TSourceProperty2>> sourceExpression2)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, Android.Runtime.IJavaObject
    {
        set.Bind((TChildTarget)target)
            .ForTargetBindingFactory(v => new AndroidOneWayActionBinding<TChildTarget, TTarget>((TChildTarget)v, action))
            .ByCombining(combiner, sourceExpression1, sourceExpression2)
            .WithFallback(default(TTarget))
            .OneWay();

        return set;
    }

    /// <summary>
    /// This is the three-source version of the combining overload above. It has the same action,
    /// the same default(TTarget) fallback and is also one-way.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWayCombining<TOwningTarget, TSource, TChildTarget, TSourceProperty1, TSourceProperty2, TSourceProperty3, TTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Action<TChildTarget, TTarget> action,
        ValueCombiner<TSourceProperty1, TSourceProperty2, TSourceProperty3, TTarget> combiner,
        Expression<Func<TSource, TSourceProperty1>> sourceExpression1,
        Expression<Func<TSource, TSourceProperty2>> sourceExpression2,
        Expression<Func<TSource, TSourceProperty3>> sourceExpression3)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, Android.Runtime.IJavaObject
    {
        set.Bind((TChildTarget)target)
            .ForTargetBindingFactory(v => new AndroidOneWayActionBinding<TChildTarget, TTarget>((TChildTarget)v, action))
            .ByCombining(combiner, sourceExpression1, sourceExpression2, sourceExpression3)
            .WithFallback(default(TTarget))
            .OneWay();

        return set;
    }

    /// <summary>
    /// The SeekBar needs two source values: the maximum, bound one-way through an action, and the
    /// progress, bound two-way so that dragging the bar writes back to the view model.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindProgressBarValue<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, SeekBar target,
        Expression<Func<TSource, int>> valueSourceExpression, Expression<Func<TSource, int>> maxValueSourceExpression)
        where TOwningTarget : class, IBindingContextOwner
    {
        // Max is registered before the progress binding. If bindings are applied in registration
        // order, the range is in place before the progress is set, which matters because a SeekBar
        // clamps its progress to the current Max.
        set.BindOneWay(target, (v, value) => v.Max = value, maxValueSourceExpression);
        set.Bind(target).ForTargetBindingFactory((v) => new SeekBarProgressTargetBinding((SeekBar)v)).To(valueSourceExpression).TwoWay();

        return set;
    }

    /// <summary>
    /// This matches BindClickAndEnability but uses SkipQuickClickCommandAndEnabilityBinding, and
    /// the target is typed as any View subtype.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindClickAndEnabilityIgnoreQuickClick<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target, Expression<Func<TSource, IMobileCommand>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new SkipQuickClickCommandAndEnabilityBinding((View)v)).To(sourceCommand);
        return set;
    }

    /// <summary>
    /// Unlike the enability variants, the binding here is SkipQuickClickCommandBinding, which is
    /// given only the command.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindClickIgnoreQuickClick<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, View target, Expression<Func<TSource, IMobileCommand>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new SkipQuickClickCommandBinding(v)).To(sourceCommand);
        return set;
    }

    /// <summary>
    /// This is the plain click variant: the command goes to a ClickBinding with no enability
    /// binding.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindClick<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, View target, Expression<Func<TSource, IMobileCommand>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ClickBinding(v)).To(sourceCommand);
        return set;
    }

    /// <summary>
    /// BindGotFocus and BindLostFocus build the same FocusBinding. The boolean argument is the only
    /// difference: true here, false in BindLostFocus.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindGotFocus<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, View target, Expression<Func<TSource, IMobileCommand>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new FocusBinding(v, true)).To(sourceCommand);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindLostFocus<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, View target, Expression<Func<TSource, IMobileCommand>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new FocusBinding(v, false)).To(sourceCommand);
        return set;
    }

    /// <summary>
    /// The default mode is TwoWay, so a date picked on the DatePicker is written back to the
    /// DateOnly source unless the caller passes another mode.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindDate<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, DatePicker target,
        Expression<Func<TSource, DateOnly>> sourcePropertyExpression,
        BindingMode bindMode = BindingMode.TwoWay)
        where TOwningTarget : class, IBindingContextOwner
    {
        // Here Mode is set before To. BindTime uses the same order.
        set.Bind(target)
            .ForTargetBindingFactory((v) => new DateChangedBinding(v))
            .Mode(bindMode)
            .To(sourcePropertyExpression);

        return set;
    }

    /// <summary>
    /// This is the TimePicker counterpart of BindDate, with a TimeOnly source and the same TwoWay
    /// default.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTime<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, TimePicker target,
        Expression<Func<TSource, TimeOnly>> sourcePropertyExpression, BindingMode bindMode = BindingMode.TwoWay)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new TimeChangedBinding(v)).
            Mode(bindMode).
            To(sourcePropertyExpression);

        return set;
    }

    /// <summary>
    /// The command expression is nullable, so the source may yield no command.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindLongClick<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Expression<Func<TSource, IMobileCommand?>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ViewLongClickBinding((View)v)).To(sourceCommand);
        return set;
    }

    /// <summary>
    /// The caller binds only the text. The error side is derived from the view model's Errors,
    /// keyed by the name of the property in textSource, which is why TSource must implement
    /// IViewModelWithValidation.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTextWithValidation<TOwningTarget, TSource, TSourceProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set, TextInputLayout target, Expression<Func<TSource, TSourceProperty>> textSource, ValueConverter<TSourceProperty, string> converter = null, object converterParameter = null, bool isErrorMessageHidden = false, BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner
        where TSource : IViewModelWithValidation
    {
        // The name is taken from the text expression, so the error key is the same as the property
        // being edited. For vm => vm.Price, the error is read from vm.Errors under the name
        // returned for that expression.
        var propertyName = PropertyChangedHelper.GetPropertyName(textSource);
        Expression<Func<TSource, string>> errorSource = vm => vm.Errors[propertyName];

        // bindMode is given both to the TextInputLayoutTextTwoWayBinding constructor and to the
        // description, so the two stay in agreement.
        var desc = set.Bind(target).ForTargetBindingFactory((v) => new TextInputLayoutTextTwoWayBinding(v, bindMode)).Mode(bindMode).To(textSource);

        // The converter is optional. converterParameter is passed only when a converter is
        // present.
        if (converter != null)
        {
            desc.WithConversion(converter, converterParameter);
        }

        // ErrorEnabled is driven by the same error text through
        // NullOrEmptyStringToFalseOtherwiseToTrueConverter.
        set.BindProperty(target, v => v.ErrorEnabled, errorSource, NullOrEmptyStringToFalseOtherwiseToTrueConverter.Instance, null, BindingMode.OneWayToSource);

        // When isErrorMessageHidden is true, only ErrorEnabled is bound and the layout's Error
        // text is never set by this method.
        if (!isErrorMessageHidden)
        {
            set.BindProperty(target, v => v.Error, errorSource, BindingMode.OneWayToSource);
        }

        return set;
    }

    /// <summary>
    /// This is a two-way text binding for a TextInputLayout. The mode is fixed to TwoWay on both
    /// the binding object and the description.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTextInputLayout<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TextInputLayout target, Expression<Func<TSource, string?>> sourcePropertyExpression)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target)
           .ForTargetBindingFactory((v) => new TextInputLayoutTextTwoWayBinding(v, BindingMode.TwoWay))
           .Mode(BindingMode.TwoWay)
           .To(sourcePropertyExpression);
        return set;
    }

    /// <summary>
    /// This works the same way as BindTextInputLayout, but for a TextInputEditText through
    /// TextInputEditTextTextTwoWayBinding.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTextInputEditText<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TextInputEditText target, Expression<Func<TSource, string>> sourcePropertyExpression)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target)
           .ForTargetBindingFactory((v) => new TextInputEditTextTextTwoWayBinding(v))
           .Mode(BindingMode.TwoWay)
           .To(sourcePropertyExpression);
        return set;
    }

    /// <summary>
    /// For the spinner, the caller supplies errorSource directly instead of having it derived from
    /// Errors. Text goes through the optional converter in the given mode, and Error in
    /// OneWayToSource mode.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTextWithValidation<TOwningTarget, TSource, TSourceProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set, SizeEditableBindableSpinner target, Expression<Func<TSource, TSourceProperty>> textSource, Expression<Func<TSource, string>> errorSource, ValueConverter<TSourceProperty, string> converter = null, object converterParameter = null, BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner
        where TSource : IViewModelWithValidation
    {
        set.BindProperty(target, v => v.Text, textSource, converter, converterParameter, bindMode);
        set.BindProperty(target, v => v.Error, errorSource, BindingMode.OneWayToSource);

        return set;
    }

    /// <summary>
    /// This suits a view model that is not IViewModelWithValidation. The error text comes from any
    /// string expression and is bound twice: once to turn ErrorEnabled on when HasChars of the text
    /// is true, and once to show the text itself.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTextWithValidationInSpecificViewModel<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TextInputLayout target,
        Expression<Func<TSource, string>> sourceExpression,
        Expression<Func<TSource, string>> errorExpression)
        where TOwningTarget : class, IBindingContextOwner
    {
        // The text is bound two-way through BindTextInputLayout. Each BindOneWay returns the set,
        // which lets the three calls chain.
        set.BindTextInputLayout(target, sourceExpression)
           .BindOneWay(target, (v, value) => v.ErrorEnabled = value.HasChars(), errorExpression)
           .BindOneWay(target, (v, value) => v.Error = value, errorExpression);

        return set;
    }

    /// <summary>
    /// This is a plain text binding with no converter. To is attached before Mode, and the default
    /// mode is OneWay.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindText<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, AndroidTextView target, Expression<Func<TSource, string?>> sourceExpression, BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target)
            .ForTargetBindingFactory((v) => new TextViewTextTargetBinding(v))
            .To(sourceExpression)
            .Mode(bindMode);

        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindText<TOwningTarget, TSource, TSourceProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set, AndroidTextView target,
        Expression<Func<TSource, TSourceProperty>> sourceText,
        ValueConverter<TSourceProperty, string> converter,
        object? converterParameter = null,
        string? fallback = null,
        BindingMode bindMode = BindingMode.OneWay,
        string? nullValue = null)
        where TOwningTarget : class, IBindingContextOwner
    {
        // With nullValue, a null source value shows that text instead of going through the converter.
        if (nullValue != null)
        {
            converter = new NullToTextConverter<TSourceProperty>(converter, nullValue);
        }

        // converterParameter reaches whichever converter is in place at this point, including the
        // NullToTextConverter wrapper. The fallback string is applied even when it is null.
        set.Bind(target).ForTargetBindingFactory((v) => new TextViewTextTargetBinding(v)).To(sourceText).WithConversion(converter, converterParameter).Mode(bindMode).WithFallback(fallback);
        return set;
    }

    /// <summary>
    /// The text goes to TextViewTextWithLinksBinding instead of TextViewTextTargetBinding. No
    /// converter is involved.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTextWithLinks<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, AndroidTextView target, Expression<Func<TSource, string?>> sourceText, BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target)
            .ForTargetBindingFactory((v) => new TextViewTextWithLinksBinding(v))
            .To(sourceText)
            .Mode(bindMode);

        return set;
    }

    /// <summary>
    /// The target is a SelectableTradeButton subtype. IsSelected is bound by property expression,
    /// not by a custom binding, and a bool converter is required.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindIsSelected<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Expression<Func<TSource, TSourceProperty>> sourceExpression, ValueConverter<TSourceProperty, bool> converter,
        BindingMode bindingMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : SelectableTradeButton
    {
        set.Bind(target)
            .For(btn => btn.IsSelected)
            .To(sourceExpression)
            .Mode(bindingMode)
            .WithConversion(converter);

        return set;
    }

    /// <summary>
    /// The delegate is wrapped in an ExpressionConverter, and TChildTargetProperty is inferred from
    /// its return type. A lambda can therefore take the place of a ValueConverter class.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindText<TOwningTarget, TSource, TSourceProperty, TChildTarget, TChildTargetProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, TSourceProperty>> sourceText,
         Func<TSourceProperty, TChildTargetProperty> convertExpression,
         BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : AndroidTextView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new TextViewTextTargetBinding(v))
            .To(sourceText)
            .WithConversion(new ExpressionConverter<TSourceProperty, TChildTargetProperty>(convertExpression))
            .Mode(bindMode);

        return set;
    }

    /// <summary>
    /// The bool source is handed to TrueToBoldBinding on any TextView subtype.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTrueToBold<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target, Expression<Func<TSource, bool>> sourceText)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : AndroidTextView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new TrueToBoldBinding(v)).To(sourceText);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindEnability<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        IEnableControl target, Expression<Func<TSource, bool>> sourceValue, BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner
    {
        // The property is chosen by the string "Enabled", so the compiler does not check that name
        // against IEnableControl.
        return set.BindProperty(target, "Enabled", sourceValue, bindMode: bindMode);
    }

    /// <summary>
    /// The source is a UIThreadCollection of hyperlink view models, consumed by
    /// HyperlinkUIThreadCollectionBinding on the TextView.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindHyperlinks<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, AndroidTextView target,
        Expression<Func<TSource, UIThreadCollection<IHyperlinkViewModel>>> sourceExpression)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new HyperlinkUIThreadCollectionBinding(v)).To(sourceExpression);
        return set;
    }

    /// <summary>
    /// The bool converter is optional and is applied only when given. Mode is set after the
    /// conversion.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindChecked<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Expression<Func<TSource, bool>> sourceProperty, BindingMode bindMode = BindingMode.OneWay, ValueConverter<bool, bool>? converter = null)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : CompoundButton
    {
        // CompoundButtonCheckedTargetBinding2 is generic over the concrete button type, so
        // subclasses keep their type inside the binding.
        var desc = set.Bind(target).ForTargetBindingFactory((v) => new CompoundButtonCheckedTargetBinding2<TChildTarget>(v)).To(sourceProperty);

        if (converter != null)
        {
            desc.WithConversion(converter);
        }

        desc.Mode(bindMode);
        return set;
    }

    /// <summary>
    /// The mode is fixed to TwoWay, so the converter is used in both directions between the source
    /// type and the switch's IsHighlightingRightOption flag.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTwoSideSwitch<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource,
            TSourceProperty>> isHighlightingRightOptionSource, ValueConverter<TSourceProperty, bool> converter)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : TwoSideSwitch
    {
        return set.BindProperty(target, v => v.IsHighlightingRightOption, isHighlightingRightOptionSource, converter, null, BindingMode.TwoWay);
    }

    /// <summary>
    /// This is a property-expression binding of ItemsSource, with the default OneWay mode and no
    /// converter.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindItemsSource<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        DecoratedRecyclerViewBase target, Expression<Func<TSource, IEnumerable?>> source)
        where TOwningTarget : class, IBindingContextOwner
    {
        return set.BindProperty(target, v => v.ItemsSource, source);
    }

    /// <summary>
    /// The binding takes a DecoratedRecyclerView, not the base type, and passes the optional
    /// command to ScrolledToBottomBinding.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindScrolledToBottom<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        DecoratedRecyclerView target,
        Expression<Func<TSource, IMobileCommand?>> sourceExpression)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ScrolledToBottomBinding(v)).To(sourceExpression);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindFooterContext<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, INotifyPropertyChanged?>> source)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : DecoratedRecyclerViewBase
    {
        // "FooterDataContext" is matched by string name, so renaming that property on the control
        // would not be caught at compile time.
        return set.BindProperty(target, "FooterDataContext", source);
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindHeaderContext<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, INotifyPropertyChanged?>> source)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : DecoratedRecyclerViewBase
    {
        // This binds by string name, like the footer binding above, here for "HeaderDataContext".
        return set.BindProperty(target, "HeaderDataContext", source);
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindExpandableItemsSource<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        DecoratedExpandableRecyclerView target, Expression<Func<TSource, IExpandableCollectionAdapter>> source)
        where TOwningTarget : class, IBindingContextOwner
    {
        // "ExpandableCollectionAdapter" is also resolved by name. The source must yield an
        // IExpandableCollectionAdapter.
        return set.BindProperty(target, "ExpandableCollectionAdapter", source);
    }

    /// <summary>
    /// This is the string-named base overload that the Enabled, header, footer, adapter and
    /// combo-box-with-footer helpers all call.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindProperty<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, string propertyName,
        Expression<Func<TSource, TSourceProperty>> source,
        IValueConverter? converter = null,
        object converterParameter = null,
        object fallback = null,
        BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : class
    {
        var desc = set.Bind(target).For(propertyName).To(source).Mode(bindMode);
        // A null converter leaves the value unconverted. converterParameter is ignored in that
        // case.
        if (converter != null)
        {
            desc.WithConversion(converter, converterParameter);
        }
        // Because of this check, null cannot be used as a fallback value. Passing null means the
        // description gets no fallback at all.
        if (fallback != null)
        {
            desc.WithFallback(fallback);
        }

        return set;
    }

    /// <summary>
    /// The target property is named by string, and two sources are merged by the combiner into a
    /// TChildTargetProperty.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindManyProperties<TOwningTarget, TSource, TChildTarget, TSourceProperty1, TSourceProperty2, TChildTargetProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target, string propertyName,
        ValueCombiner<TSourceProperty1, TSourceProperty2, TChildTargetProperty> combiner,
        Expression<Func<TSource, TSourceProperty1>> sourceExpression1,
        Expression<Func<TSource, TSourceProperty2>> sourceExpression2)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : class
    {
        // Mode is set before ByCombining, here to OneWayToSource.
        set.Bind(target).For(propertyName).Mode(BindingMode.OneWayToSource).ByCombining(combiner, sourceExpression1, sourceExpression2);
        return set;
    }

    /// <summary>
    /// Unlike BindProperty, the fallback is always applied, even when it is
    /// default(TChildTargetProperty), and the converter is always attached.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindPropertyWithFallback<TOwningTarget, TSource, TSourceProperty, TChildTarget, TChildTargetProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TChildTarget, TChildTargetProperty>> targetExpression,
        Expression<Func<TSource, TSourceProperty>> sourceExpression, ValueConverter<TSourceProperty, TChildTargetProperty> converter, TChildTargetProperty fallbackValue, BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class
    {
        set.Bind(target)
            .For(targetExpression)
            .To(sourceExpression)
            .Mode(bindMode)
            .WithConversion(converter)
            .WithFallback(fallbackValue);
        return set;
    }

    /// <summary>
    /// This is the typed-target overload with a ValueConverter. BindNumericWithValidation calls it
    /// with a null converter to bind without conversion.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindProperty<TOwningTarget, TSource, TSourceProperty, TChildTarget, TChildTargetProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TChildTarget, TChildTargetProperty>> propertyExpression,
        Expression<Func<TSource, TSourceProperty>> source,
        ValueConverter<TSourceProperty, TChildTargetProperty> converter,
        object converterParameter = null,
        BindingMode bindMode = BindingMode.OneWay) where TOwningTarget : class, IBindingContextOwner where TChildTarget : class
    {
        // Mode is set before the optional conversion. converterParameter is only used when a
        // converter is given.
        var desc = set.Bind(target).For(propertyExpression).To(source).Mode(bindMode);
        if (converter != null)
        {
            desc.WithConversion(converter, converterParameter);
        }
        return set;
    }

    /// <summary>
    /// This overload takes a plain Func and wraps it in an ExpressionConverter, so the conversion
    /// is always attached.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindProperty<TOwningTarget, TSource, TSourceProperty, TChildTarget, TChildTargetProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target, Expression<Func<TChildTarget, TChildTargetProperty>> propertyExpression, Expression<Func<TSource, TSourceProperty>> source, Func<TSourceProperty, TChildTargetProperty> convertFunc, BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : class
    {
        set.Bind(target).For(propertyExpression).To(source).Mode(bindMode).
            WithConversion(new ExpressionConverter<TSourceProperty, TChildTargetProperty>(convertFunc));
        return set;
    }   

    /// <summary>
    /// Source and target share TChildTargetProperty, so no converter is needed. This is the
    /// overload the combo-box and numeric helpers use for direct properties.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindProperty<TOwningTarget, TSource, TChildTarget, TChildTargetProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Expression<Func<TChildTarget, TChildTargetProperty>> targetPropertyExpression, Expression<Func<TSource, TChildTargetProperty>> sourcePropertyExpression, BindingMode bindMode = BindingMode.OneWay)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : class
    {
        set.Bind(target).For(targetPropertyExpression).To(sourcePropertyExpression).Mode(bindMode);
        return set;
    }

    /// <summary>
    /// The action receives only the target, never the source value. Each change of the source is a
    /// trigger to run it once.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindViewInteraction<TOwningTarget, TSource, TChildTarget, TChildTargetProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Action<TChildTarget> actionToRun,
        Expression<Func<TSource, TChildTargetProperty>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ViewInteractionBinding<TChildTarget>(v, actionToRun)).To(sourceProperty).OneWay();
        return set;
    }

    /// <summary>
    /// A bool source feeds TextViewIsSelectedFontFamilyBinding, bound one-way.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindIsSelectedFontFamily<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        AndroidTextView target,
        Expression<Func<TSource, bool>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new TextViewIsSelectedFontFamilyBinding(v)).To(sourceProperty).OneWay();
        return set;
    }

    /// <summary>
    /// The source is converted to an Android Color before it reaches TextViewTextColorBinding. Both
    /// the converter and its parameter are passed through.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindTextColor<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, TSourceProperty>> sourceProperty,
        ValueConverter<TSourceProperty, Android.Graphics.Color> converter,
        object converterParameter = null)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : AndroidTextView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new TextViewTextColorBinding(v)).To(sourceProperty).WithConversion(converter, converterParameter);
        return set;
    }

    /// <summary>
    /// The nullable bool goes to DrawerLayoutVisibilityBinding in TwoWay mode, so a drawer opened
    /// or closed on the view can be written back.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindDrawerLayoutVisibility<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, bool?>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : DrawerLayout
    {
        set.Bind(target).ForTargetBindingFactory((v) => new DrawerLayoutVisibilityBinding((DrawerLayout)v)).
            To(sourceProperty).Mode(BindingMode.TwoWay);
        return set;
    }

    /// <summary>
    /// BindUrl and BindHtmlContent both target a WebView. They differ only in the binding class the
    /// string is given to.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindUrl<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, string?>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : Android.Webkit.WebView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new UrlBinding(v)).To(sourceProperty);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindHtmlContent<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, string?>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : Android.Webkit.WebView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new HtmlContentBinding(v)).To(sourceProperty);
        return set;
    }

    /// <summary>
    /// The whole IChartProtectionViewModel is passed to ProtectionDirtyPriceBinding, not a single
    /// property.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindProtectionDirtyPrice<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, IChartProtectionViewModel>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : FakeProtectionDetailsView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ProtectionDirtyPriceBinding((FakeProtectionDetailsView)v)).To(sourceProperty);
        return set;
    }

    /// <summary>
    /// TChildTarget must be a class implementing IViewWithBounds. The IBoundsViewModel source goes
    /// to ViewBoundsBinding.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindBounds<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, IBoundsViewModel>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : class, IViewWithBounds
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ViewBoundsBinding((IViewWithBounds)v)).To(sourceProperty);
        return set;
    }

    /// <summary>
    /// The nullable index is handed to IndexToScrollBinding on the recycler view.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindIndexToScroll<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, int?>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : DecoratedRecyclerViewBase
    {
        set.Bind(target).ForTargetBindingFactory((v) => new IndexToScrollBinding((DecoratedRecyclerViewBase)v)).To(sourceProperty);
        return set;
    }

    /// <summary>
    /// The converter must produce an int for BackgroundResourceIdBinding. converterParameter is
    /// passed along with it.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindBackgroundResourceId<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TSourceProperty>> sourceProperty, ValueConverter<TSourceProperty, int> converter, object converterParameter = null)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new BackgroundResourceIdBinding(v)).To(sourceProperty).WithConversion(converter, converterParameter);
        return set;
    }

    /// <summary>
    /// An Argb source is given to BackgroundArgbBinding directly, with no converter.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindBackgroundToArgb<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, Argb>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new BackgroundArgbBinding(v)).To(sourceProperty);
        return set;
    }

    /// <summary>
    /// This mirrors BindClickAndEnability, using SingleClickAndEnabilityBinding for any View
    /// subtype.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindSingleClickAndEnability<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, IMobileCommand>> commandExpression)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new SingleClickAndEnabilityBinding((View)v)).To(commandExpression);
        return set;
    }

    /// <summary>
    /// The command goes to DoubleClickBinding over the view.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindDoubleClick<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, IMobileCommand>> commandExpression)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new DoubleClickBinding((View)v)).To(commandExpression);
        return set;
    }

    /// <summary>
    /// Of the two overloads, this one takes a converter to int? and the next takes one to int. Both
    /// are bound through ImageResourceFromIdBinding in OneWayToSource mode.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindImageResourceFromId<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TSourceProperty>> sourceProperty, ValueConverter<TSourceProperty, int?> converter)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : ImageView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ImageResourceFromIdBinding(v)).To(sourceProperty).WithConversion(converter).Mode(BindingMode.OneWayToSource);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindImageResourceFromId<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TSourceProperty>> sourceProperty, ValueConverter<TSourceProperty, int> converter)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : ImageView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ImageResourceFromIdBinding(v)).To(sourceProperty).WithConversion(converter).Mode(BindingMode.OneWayToSource);
        return set;
    }

    /// <summary>
    /// The IBrokerLogo source may be null and is passed to ImageFromPlatformImageWrapperBinding
    /// without conversion.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindImageFromPlatformImageWrapper<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, IBrokerLogo?>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : ImageView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ImageFromPlatformImageWrapperBinding(v)).To(sourceProperty).Mode(BindingMode.OneWayToSource);
        return set;
    }

    /// <summary>
    /// The overloads differ only in the converter form: a ValueConverter here, and a Func in the
    /// next overload, which is wrapped in an ExpressionConverter.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindDrawableId<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TSourceProperty>> sourceProperty, ValueConverter<TSourceProperty, int> converter)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : ImageView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ImageViewDrawableTargetBinding(v))
            .To(sourceProperty).WithConversion(converter).Mode(BindingMode.OneWayToSource);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindDrawableId<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TSourceProperty>> sourceProperty, Func<TSourceProperty, int> convertExpression)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : ImageView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ImageViewDrawableTargetBinding(v))
            .To(sourceProperty).WithConversion(new ExpressionConverter<TSourceProperty, int>(convertExpression)).Mode(BindingMode.OneWayToSource);
        return set;
    }

    /// <summary>
    /// The source is converted to a Color before it reaches ImageTintFromColorBinding, in
    /// OneWayToSource mode.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindImageTintFromColor<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TSourceProperty>> sourceProperty, ValueConverter<TSourceProperty, Android.Graphics.Color> converter)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : ImageView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ImageTintFromColorBinding(v))
            .To(sourceProperty).WithConversion(converter).Mode(BindingMode.OneWayToSource);
        return set;
    }

    /// <summary>
    /// The Func returns a bool and is wrapped in a VisibilityExpressionConverter. This overload
    /// sets no fallback.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindVisibility<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, TSourceProperty>> source, Func<TSourceProperty, bool> convertExpression)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ViewVisibilityBinding(v)).
            To(source).WithConversion(new VisibilityExpressionConverter<TSourceProperty>(convertExpression));
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindVisibility<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, bool>> source, object fallback = null)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : View
    {
        // If the binding falls back, the view is Gone unless the caller supplies a different
        // fallback. For example, fallback: ViewStates.Invisible keeps the layout space.
        set.Bind(target).ForTargetBindingFactory((v) => new ViewVisibilityBinding(v)).
            To(source).WithConversion(TrueToVisibleFalseToGoneConverter.Instance, null).WithFallback(fallback ?? ViewStates.Gone);
        return set;
    }

    /// <summary>
    /// Binds the target's visibility after the bindings chained into <paramref name="after"/> (the
    /// target's data context, for example), so the target shows only once those are applied.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindVisibility<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        BindingDescriptionSet<TOwningTarget, TSource> after, TChildTarget target, Expression<Func<TSource, bool>> source)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : View
    {
        // The description is added to after, and after is what is returned, so chaining continues
        // on that set.
        return after.BindVisibility(target, source);
    }

    /// <summary>
    /// The combiner merges two bool sources into one bool. That result then passes through
    /// TrueToVisibleFalseToGoneConverter, with the same Gone fallback as the single-source
    /// overload.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindVisibility<TOwningTarget, TSource, TChildTarget, TSourceProperty1, TSourceProperty2>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, ValueCombiner<TSourceProperty1, TSourceProperty2, bool> combiner,
        Expression<Func<TSource, bool>> source1,
        Expression<Func<TSource, bool>> source2,
        object fallback = null)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ViewVisibilityBinding(v)).
            ByCombining(combiner, source1, source2).WithConversion(TrueToVisibleFalseToGoneConverter.Instance, null).WithFallback(fallback ?? ViewStates.Gone);
        return set;
    }

    /// <summary>
    /// The caller's converter produces ViewStates directly. The fallback again defaults to
    /// ViewStates.Gone when none is given.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindVisibility<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TSourceProperty>> source, ValueConverter<TSourceProperty, ViewStates> converter, object converterParameter = null, object fallback = null)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ViewVisibilityBinding(v)).To(source).WithConversion(converter, converterParameter).WithFallback(fallback ?? ViewStates.Gone);
        return set;
    }

    /// <summary>
    /// The view's visibility follows the command through VisibilityFromCommandExecutabilityBinding
    /// instead of a bool property.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindVisibilityFromCommandExecutability<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, IMobileCommand>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory((v) => new VisibilityFromCommandExecutabilityBinding(v)).To(sourceCommand);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindInvertedVisibility<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, bool>> source)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : View
    {
        // This uses FalseToVisibleTrueToGoneConverter and, unlike BindVisibility for a bool, sets
        // no fallback.
        set.Bind(target).ForTargetBindingFactory((v) => new ViewVisibilityBinding(v)).
            To(source).WithConversion(FalseToVisibleTrueToGoneConverter.Instance, null);
        return set;
    }

    /// <summary>
    /// This works like BindOneWay, but uses AndroidOneWayActionSetToNullAfterBindingBinding, and
    /// TValue must be a reference type.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWayNullifyOnDispose<TOwningTarget, TSource, TChildTarget, TValue>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Action<TChildTarget, TValue> action, Expression<Func<TSource, TValue>> source)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, Android.Runtime.IJavaObject
        where TValue : class
    {
        set.Bind(target)
            .ForTargetBindingFactory(v => new AndroidOneWayActionSetToNullAfterBindingBinding<TChildTarget, TValue>((TChildTarget)v, action))
            .To(source)
            .OneWay();

        return set;
    }

    /// <summary>
    /// The action receives the target and a bool, passed through
    /// ActionFromCommandCanExecuteBinding, from the optional command.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWayCanExecute<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target, Action<TChildTarget, bool> action, Expression<Func<TSource, IMobileCommand?>> sourceExpression)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
    {
        set.Bind(target).ForTargetBindingFactory(v => new ActionFromCommandCanExecuteBinding<TChildTarget>(v, action)).To(sourceExpression);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindComboBox<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        ComboBox target, Expression<Func<TSource, IEnumerable?>> itemsSource, Expression<Func<TSource, object?>> selectedItem)
        where TOwningTarget : class, IBindingContextOwner
    {
        // Both properties are bound one-way by default. Unlike BindItemsSourceAndSelectedItem, no
        // selection change on the control is written back.
        set.BindProperty(target, v => v.ItemsSource, itemsSource);
        set.BindProperty(target, v => v.SelectedItem, selectedItem);

        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindItemsSourceAndSelectedItem<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, TextInputLayoutDropDown target, Expression<Func<TSource, IEnumerable?>> itemsSource, Expression<Func<TSource, object?>> selectedItem)
        where TOwningTarget : class, IBindingContextOwner
    {
        // The items go through BindOneWayNullifyOnDispose, and the selected item is bound two-way
        // so that a choice in the drop-down updates the source.
        set.BindOneWayNullifyOnDispose(target, (v, value) => v.ItemsSource = value, itemsSource);
        set.BindProperty(target, x => x.SelectedItem, selectedItem, bindMode: BindingMode.TwoWay);

        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindComboBoxWithMultipleLayouts<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        ComboBoxWithMultipleLayouts target, Expression<Func<TSource, IEnumerable?>> itemsSource, Expression<Func<TSource, object?>> selectedItem)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.BindProperty(target, v => v.ItemsSource, itemsSource);
        set.BindProperty(target, v => v.SelectedItem, selectedItem);

        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindComboBoxWithFooter<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        ComboBoxWithFooter target, Expression<Func<TSource, IEnumerable?>> itemsSource,
        Expression<Func<TSource, object?>> selectedItem,
        Expression<Func<TSource, object?>> footerContext,
        Expression<Func<TSource, object?>> footerClick,
        Expression<Func<TSource, object?>> enability = null)
        where TOwningTarget : class, IBindingContextOwner
    {
        // All properties here are named by string. Enabled is bound only when an enability
        // expression is given; otherwise the control's own Enabled is left alone.
        set.BindProperty(target, "ItemsSource", itemsSource);
        set.BindProperty(target, "SelectedItem", selectedItem);
        set.BindProperty(target, "FooterDataContext", footerContext);
        set.BindProperty(target, "FooterClick", footerClick);
        if (enability != null)
        {
            set.BindProperty(target, "Enabled", enability);
        }

        return set;
    }

    /// <summary>
    /// The error key is the propertyName the caller passes, not one derived from the expression, so
    /// it must match the key the view model uses in Errors.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindWithValidation<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        MaterialIncrementableNumericControl target, string propertyName, Expression<Func<TSource, decimal>> propertyExpression)
        where TOwningTarget : class, IBindingContextOwner where TSource : IViewModelWithValidation
    {
        Expression<Func<TSource, string>> errorPropertyExpression = vm => vm.Errors[propertyName];

        // The error is bound one-way. The Value binding below sets no mode and uses the library
        // default.
        set.Bind(target).For(v => v.Error).To(errorPropertyExpression).OneWay();
        set.Bind(target).For(v => v.Value).To(propertyExpression);
        return set;
    }

    /// <summary>
    /// If errorSource is omitted, it is built from Errors using the name of valueSource's property.
    /// Step size is bound only when a source for it is given.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindWithValidation<TOwningTarget, TSource, TSourceProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        MaterialIncrementableNumericControl target,
        Expression<Func<TSource, TSourceProperty>> valueSource,
        Expression<Func<TSource, string>>? errorSource = null,
        Expression<Func<TSource, decimal>>? stepSizeSource = null,
        ValueConverter<TSourceProperty, decimal> converter = null)
        where TOwningTarget : class, IBindingContextOwner where TSource : IViewModelWithValidation
    {
        if (errorSource == null)
        {
            var valuePropertyName = PropertyChangedHelper.GetPropertyName(valueSource);
            errorSource = vm => vm.Errors[valuePropertyName];
        }

        set.BindProperty(target, v => v.Error, errorSource, bindMode: BindingMode.OneWayToSource);

        if (stepSizeSource != null)
        {
            set.BindProperty(target, c => c.StepSize, stepSizeSource, bindMode: BindingMode.OneWayToSource);
        }

        // Value goes through BindProperty with the optional converter to decimal. A null converter
        // binds without conversion, in the default OneWay mode.
        set.BindProperty(target, c => c.Value, valueSource, converter);

        return set;
    }

    /// <summary>
    /// This is the same as the MaterialIncrementableNumericControl overload with an explicit
    /// property name, here for CommandIncrementableNumericControl.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindWithValidation<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        CommandIncrementableNumericControl target, string propertyName, Expression<Func<TSource, decimal>> propertyExpression)
        where TOwningTarget : class, IBindingContextOwner where TSource : IViewModelWithValidation
    {
        Expression<Func<TSource, string>> errorPropertyExpression = vm => vm.Errors[propertyName];

        set.Bind(target).For(v => v.Error).To(errorPropertyExpression).OneWay();
        set.Bind(target).For(v => v.Value).To(propertyExpression);
        return set;
    }

    /// <summary>
    /// This mirrors the generic MaterialIncrementableNumericControl overload: a derived error
    /// source when none is given, an optional step size, and the value bound last.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindWithValidation<TOwningTarget, TSource, TSourceProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        CommandIncrementableNumericControl target,
        Expression<Func<TSource, TSourceProperty>> valueSource,
        Expression<Func<TSource, string>> errorSource = null,
        Expression<Func<TSource, decimal>>? stepSizeSource = null,
        ValueConverter<TSourceProperty, decimal> converter = null)
        where TOwningTarget : class, IBindingContextOwner where TSource : IViewModelWithValidation
    {
        if (errorSource == null)
        {
            var valuePropertyName = PropertyChangedHelper.GetPropertyName(valueSource);
            errorSource = vm => vm.Errors[valuePropertyName];
        }

        set.BindProperty(target, v => v.Error, errorSource, bindMode: BindingMode.OneWayToSource);

        if (stepSizeSource != null)
        {
            set.BindProperty(target, c => c.StepSize, stepSizeSource, bindMode: BindingMode.OneWayToSource);
        }

        set.BindProperty(target, c => c.Value, valueSource, converter);

        return set;
    }

    /// <summary>
    /// The error text, keyed by the value property's name, is bound twice: once to Error, and once
    /// to ErrorEnabled through HasChars.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindNumericWithValidation<TOwningTarget, TSource, TSourceProperty>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        MaterialNumericControl target,
        Expression<Func<TSource, TSourceProperty>> valueSource)
        where TOwningTarget : class, IBindingContextOwner where TSource : IViewModelWithValidation
    {
        var valuePropertyName = PropertyChangedHelper.GetPropertyName(valueSource);
        Expression<Func<TSource, string>> errorSource = vm => vm.Errors[valuePropertyName];

        set.BindOneWay(target, (v, value) => v.Error = value, errorSource);
        set.BindOneWay(target, (v, value) => v.ErrorEnabled = value.HasChars(), errorSource);

        // The null is cast to ValueConverter<TSourceProperty, decimal?> because a bare null would
        // match both the ValueConverter and the Func overloads of BindProperty. The cast also
        // fixes the target type as decimal?. Since the converter is null, no conversion is
        // attached, and the value is bound two-way.
        set.BindProperty(target, c => c.Value, valueSource, (ValueConverter<TSourceProperty, decimal?>)null, bindMode: BindingMode.TwoWay);

        return set;
    }

    /// <summary>
    /// For ProgressBarCanvasView, Value is set by property expression and bound one-way from a
    /// nullable int.
    /// </summary>
    public static BindingDescriptionSet<TTarget, TSource> BindProgressBarValue<TTarget, TSource>(this BindingDescriptionSet<TTarget, TSource> bindingSet, ProgressBarCanvasView progressBar, Expression<Func<TSource, int?>> valueSource)
        where TTarget : class, IBindingContextOwner
    {
        bindingSet.Bind(progressBar).For(v => v.Value).To(valueSource).OneWay();

        return bindingSet;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindEnabilityFromCommandExecutability<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target, Expression<Func<TSource, IMobileCommand>> sourceCommand)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : View
    {
        // The view's enabled state follows the command through
        // EnabilityFromCommandExecutabilityBinding.
        set.Bind(target).ForTargetBindingFactory((v) => new EnabilityFromCommandExecutabilityBinding((View)v)).To(sourceCommand);
        return set;
    }

    /// <summary>
    /// useDarkPostfixForFileName is passed to LottieAnimationBinding along with the string source.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindAnimation<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, string>> sourceProperty, bool useDarkPostfixForFileName = false)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : LottieAnimationView
    {
        set.Bind(target).ForTargetBindingFactory((v) => new LottieAnimationBinding((LottieAnimationView)v, useDarkPostfixForFileName)).To(sourceProperty);
        return set;
    }

    /// <summary>
    /// Any ProgressBar subtype is supported, through ProgressBarValueBinding with the default mode.
    /// This is separate from the SeekBar overload, which also binds Max.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindProgressBarValue<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set, TChildTarget target,
        Expression<Func<TSource, int>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner where TChildTarget : ProgressBar
    {
        set.Bind(target).ForTargetBindingFactory((v) => new ProgressBarValueBinding(v)).To(sourceProperty);
        return set;
    }

    /// <summary>
    /// The source is the view-model MapCoordinate, named through the ViewModelMapCoordinate alias,
    /// and it is given to GoogleMapBinding over the MapView.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindCoordinate<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        MapView target,
        Expression<Func<TSource, ViewModelMapCoordinate>> coordinateSource)
        where TOwningTarget : class, IBindingContextOwner
    {
        set.Bind(target).ForTargetBindingFactory((v) => new GoogleMapBinding(v)).To(coordinateSource);
        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindActionCommand<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, TextInputEditText target, Expression<Func<TSource, IMobileCommand?>> propertyExpression)
        where TOwningTarget : class, IBindingContextOwner
    {
        // The optional command is bound one-way into TextInputEditTextActionBinding.
        set.Bind(target).ForTargetBindingFactory((v) => new TextInputEditTextActionBinding(v)).To(propertyExpression)
           .OneWay();

        return set;
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindClicksAndEnability<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set, IEnumerable<Button> buttons,
        Expression<Func<TSource, IMobileCommand[]>> sourceProperty)
        where TOwningTarget : class, IBindingContextOwner
    {
        // The whole button sequence is a single binding target. ToArray copies it when the factory
        // runs, so buttons added to the sequence after that are not included.
        set.Bind(buttons).ForTargetBindingFactory((v) => new ViewArrayCommandBinding(((IEnumerable<View>)v).ToArray())).To(sourceProperty);
        return set;
    }
}
