/*
 * Wraps the Material Slider so callers work with decimal values. MinValue, MaxValue and Value keep
 * decimal copies and push float conversions into the base slider. While attached, the slider
 * registers itself as its own change listener through Java reflection on addOnChangeListener and
 * removeOnChangeListener. OnValueChange then turns user drags into the decimal Value and a
 * ValueChanged event; changes made in code do not raise ValueChanged.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Core.Tools.Extensions;
using Google.Android.Material.Slider;
using Java.Lang;
using System;
using JavaMath = Java.Lang.Math;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.SliderWithOneThumb")]
    public sealed class SliderWithOneThumb : Slider, IBaseOnChangeListener
    {
        #region Private Static Fields
        /// <summary>
        /// The Java class and method handles are resolved once, on first use, and shared by every
        /// instance.
        /// </summary>
        private static readonly System.Lazy<Java.Lang.Class> _javaClass =
            new System.Lazy<Java.Lang.Class>(() => Java.Lang.Class.ForName("com.google.android.material.slider.Slider"));

        private static readonly System.Lazy<Java.Lang.Reflect.Method> _addOnChangeListenerMethod =
            new System.Lazy<Java.Lang.Reflect.Method>(() => _javaClass.Value
                .GetMethod("addOnChangeListener", Java.Lang.Class.ForName("com.google.android.material.slider.BaseOnChangeListener")));

        private static readonly System.Lazy<Java.Lang.Reflect.Method> _removeOnChangeListenerMethod =
            new System.Lazy<Java.Lang.Reflect.Method>(() => _javaClass.Value
                .GetMethod("removeOnChangeListener", Java.Lang.Class.ForName("com.google.android.material.slider.BaseOnChangeListener")));
        #endregion

        #region Private Fields
        private decimal _maxValue;
        private decimal _minValue;
        /// <summary>
        /// Holds the decimal last set in code or by the user. The base slider holds only a float
        /// conversion of it, which can differ by rounding.
        /// </summary>
        private decimal _value;
        #endregion

        #region Constructors
        public SliderWithOneThumb(Context context) : base(context)
        {
        }

        public SliderWithOneThumb(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
        #endregion

        #region Public Properties
        public decimal MinValue
        {
            get => _minValue;
            set 
            {
                _minValue = value;
                ValueFrom = (float) value;
            } 
        }
        public decimal MaxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                ValueTo = (float) value;
            }
        }
        public decimal Value
        {
            get => _value;
            set 
            {
                // Skipping equal values avoids pushing the same float into the base slider again.
                if (_value == value)
                {
                    return;
                }

                _value = value;
                base.Value = (float)value;
            } 
        }
        #endregion

        #region Public Methods
        public void OnValueChange(Java.Lang.Object obj, float value, bool fromUser)
        {
            // Only user drags update the decimal copy and raise ValueChanged. Changes pushed
            // through Value arrive with fromUser false, so they do not echo back as events.
            if (!fromUser)
            {
                return;
            }

            // Stores the float converted to decimal; MinValue and MaxValue are not consulted here.
            _value = (decimal) value;
            ValueChanged.Raise(this);
        }
        #endregion

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Passes this instance as both the target slider and the listener, so OnValueChange
            // receives this slider's changes while it is attached.
            _addOnChangeListenerMethod.Value?.Invoke(this, this);
        }

        protected override void OnDetachedFromWindow()
        {
            // Removed before the base detach runs, pairing with the registration in
            // OnAttachedToWindow.
            _removeOnChangeListenerMethod.Value?.Invoke(this, this);
            base.OnDetachedFromWindow();
        }

        #region Public Event Handlers
        public event EventHandler ValueChanged;
        #endregion
    }
}
