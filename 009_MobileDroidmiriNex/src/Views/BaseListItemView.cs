/*
 * A list item view that inflates its template through its own binding context and holds a live
 * data context only while its content is attached to a window. On detach it saves the data
 * context, drops the binding behavior and clears the context. On attach it restores the saved
 * context and rebuilds the behavior. A value assigned while detached is saved rather than applied.
 * The generic subclass adds a typed DataContext and creates the binding behavior through a
 * factory, using the subclass type itself.
 */
using System;
using Android.Runtime;
using Android.Views;
using Core.Binding.Attributes;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure.Views;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.Infrastructure;

namespace Mobile.Droid.miriNex.Views
{
    public abstract class BaseListItemView : Java.Lang.Object, IListItemView, View.IOnAttachStateChangeListener
    {
        private readonly IAndroidBindingContext _bindingContext;
        /// <summary>
        /// Holds a data context assigned while detached, or the one saved at detach, until the next
        /// attach restores it.
        /// </summary>
        private object _cachedDataContext;
        private View _content;
        private bool _isAttachedToWindow;

        protected abstract void DropBindingBehavior();
        protected abstract void RecreateBindingBehavior();

        public IBindingContext BindingContext => _bindingContext;

        protected BaseListItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            _bindingContext = new AndroidBindingContext(layoutInflaterHolder, dataContext);

            TemplateId = templateId;
            // Inflated without being attached to the parent. The parent is used only for layout
            // parameters, and adding the view is left to the caller.
            _content = _bindingContext.BindingInflate(templateId, parent, false);
            _content.AddOnAttachStateChangeListener(this);
        }

        /// <summary>
        /// Assigning a new view registers this object for that view's attach events, so the
        /// save-and-restore logic follows the new content.
        /// </summary>
        public View Content
        {
            get => _content;
            set
            {
                _content = value;
                _content.AddOnAttachStateChangeListener(this);
            }
        }

        public virtual void WillUseItemView(object dataContext)
        {

        }

        /// <summary>
        /// Example: assigning a view model while detached saves it and leaves the binding context
        /// null. On the next attach, the context is null and the saved value is not, so it is
        /// applied and the bindings are rebuilt.
        /// </summary>
        public virtual object DataContext
        {
            get => _bindingContext.DataContext;
            set
            {
                if (_isAttachedToWindow)
                {
                    _bindingContext.DataContext = value;
                }
                else
                {
                    _cachedDataContext = value;
                    _bindingContext.DataContext = null;
                }
            }
        }

        public int TemplateId { get; }

        public void OnViewAttachedToWindow(View attachedView)
        {
            _isAttachedToWindow = true;
            // Restores only when nothing was applied in the meantime, so a value set after
            // attaching is not overwritten by the saved one.
            if (_cachedDataContext != null && DataContext == null)
            {
                DataContext = _cachedDataContext;
                RecreateBindingBehavior();
            }
        }

        /// <summary>
        /// The order matters here. The flag is cleared last so that setting DataContext to null
        /// still takes the attached branch. If the flag were cleared first, the setter would
        /// overwrite the value just saved with null.
        /// </summary>
        public void OnViewDetachedFromWindow(View detachedView)
        {
            _cachedDataContext = DataContext;
            DropBindingBehavior();
            DataContext = null;
            _isAttachedToWindow = false;
        }

        public virtual void Initialize()
        {
            ApplyStyles();
            Localize();
        }

        protected virtual void ApplyStyles()
        {
        }

        public virtual void Localize()
        {
        }
    }

    /// <summary>
    /// TView is the concrete subclass itself. This lets the factory and the binding set be typed to
    /// it through the cast of this.
    /// </summary>
    public abstract class BaseListItemView<TView, TViewModel> : BaseListItemView, IBindable<TViewModel>
        where TView : BaseListItemView<TView, TViewModel>
    {
        private IBindingBehavior _bindingBehavior;

        protected BaseListItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        [SetToNullAfterBinding]
        public new TViewModel DataContext
        {
            // For value types, a null from the base becomes default before the cast. For example,
            // an int view model reads as 0 instead of throwing. Reference types are cast directly,
            // so null stays null.
            get => typeof(TViewModel).IsValueType
                ? (TViewModel)(base.DataContext ?? default(TViewModel))
                : (TViewModel)base.DataContext;

            set => base.DataContext = value;
        }

        void IBindable<TViewModel>.CreateBindings(IBindingSet bindingSet)
        {
            // The binding set must be a BindingSetWrapper of these exact type arguments. Any other
            // type throws InvalidCastException at the cast.
            CreateBindings(((BindingSetWrapper<TView, TViewModel>)bindingSet).BindingSet);
        }

        public virtual BindMode Prebind(TViewModel viewModel)
        {
            return BindMode.Undefined;
        }

        /// <summary>
        /// Styles and localization from the base run first, then the binding behavior is created,
        /// and then Localize runs a second time.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            RecreateBindingBehavior();
            Localize();
        }

        protected override void DropBindingBehavior()
        {
            _bindingBehavior?.Dispose();
            _bindingBehavior = null;
        }

        protected override void RecreateBindingBehavior()
        {
            // Any existing behavior is disposed before it is replaced, so only one is active at a
            // time.
            _bindingBehavior?.Dispose();
            _bindingBehavior = DroidInfrastructureServices.BindingBehaviorFactory.Create<TView, TViewModel>((TView)this);
        }

        protected virtual void CreateBindings(BindingDescriptionSet<TView, TViewModel> bindingSet)
        {
        }
    }
}
