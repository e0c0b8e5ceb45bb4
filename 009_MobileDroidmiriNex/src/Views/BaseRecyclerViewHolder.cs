/*
 * Base recycler view holders that localize their item view once at construction and again on every
 * culture change while the view is attached to a window. The generic subclass applies bindings
 * during construction. It tracks whether they are in place, so ClearBindings followed by
 * RestoreBindings rebuilds them exactly once.
 */
using Android.Views;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Localization;
using Mobile.Droid.Infrastructure;

namespace Mobile.Droid.miriNex.Views
{
    public abstract class BaseRecyclerViewHolder : RecyclerViewHolder, ICurrentCultureChangedUIThreadListener
    {
        private readonly View _itemView;

        protected BaseRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
            _itemView = itemView.NotNull();
            // Runs inside the constructor, before any derived constructor body, so an override
            // cannot rely on fields that a subclass sets in its constructor.
            Localize(itemView);
        }

        public void OnCurrentCultureChangedInUIThread()
        {
            Localize(_itemView);
        }

        protected virtual void Localize(View view)
        {
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // The holder listens for culture changes only while attached and stops on detach. A
            // detached holder is therefore not relocalized until it is next bound and shown.
            DroidInfrastructureServices.CurrentCultureUIThreadNotificationService.CurrentCultureChangedEvent.AddListener(this, true);
        }

        public override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            DroidInfrastructureServices.CurrentCultureUIThreadNotificationService.CurrentCultureChangedEvent.RemoveListener(this);
        }

        public void ClearAnimation()
        {
            _itemView.ClearAnimation();

        }

        protected T FindViewById<T>(int id)
            where T : View
        {
            return ItemView.FindViewById<T>(id);
        }
    }

    public abstract class BaseRecyclerViewHolder<T> : BaseRecyclerViewHolder, IBindableViewHolder
    {
        /// <summary>
        /// True while bindings are in place. It stops RestoreBindings from applying a second set on
        /// top of the existing ones.
        /// </summary>
        private bool _bindingsApplied;

        protected BaseRecyclerViewHolder(View itemView, IAndroidBindingContext context) 
            : base(itemView, context)
        {
            // This is called from the constructor, so a subclass's CreateBindings override runs
            // before that subclass's constructor body.
            Bind(itemView);
        }

        /// <summary>
        /// The row's view model, typed.
        /// </summary>
        public new T DataContext
        {
            get => (T)base.DataContext;
            set => base.DataContext = value;
        }

        public void ClearBindings()
        {
            // The flag is reset even when BindingContext is null, so the next RestoreBindings
            // still rebuilds the bindings.
            _bindingsApplied = false;
            BindingContext?.ClearAllBindings();
        }

        public void RestoreBindings()
        {
            if (!_bindingsApplied) 
                Bind(ItemView);
        }

        private void Bind(View itemView)
        {
            // The flag is set before the binding set is built and applied, which marks the
            // bindings as present from this point.
            _bindingsApplied = true;
            var bindingSet = new Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<T>, T>(this);
            CreateBindings(itemView, bindingSet);
            bindingSet.Apply();
        }

        protected virtual void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<T>, T> bindingSet)
        {
        }
    }
}
