/*
 * URL span whose click runs a supplied action instead of opening the URL. Drawing keeps the base
 * link styling, then overrides the text color when one was given. Underlining follows
 * underlineText, which defaults to on.
 */
using System;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles
{
    public sealed class ActionUrlSpan : URLSpan
    {
        private readonly Action _action;
        private readonly Color? _color;
        private readonly bool _underlineText;

        public ActionUrlSpan(string url, Action action, Color? color = null, bool underlineText = true) : base(url)
        {
            _action = action;
            _color = color;
            _underlineText = underlineText;
        }

        public override void OnClick(View? widget)
        {
            _action.Invoke();
        }

        public override void UpdateDrawState(TextPaint? ds)
        {
            base.UpdateDrawState(ds);

            if (_color.HasValue)
            {
                ds.Color = _color.Value;
            }

            ds.UnderlineText = _underlineText;
        }
    }
}
