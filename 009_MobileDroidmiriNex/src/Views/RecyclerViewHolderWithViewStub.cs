using System;
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;

namespace Mobile.Droid.miriNex.Views
{
    /// <summary>
    /// Row holder whose body sits in a view stub: a bound row first shows a preview (the parts
    /// outside the stub, filled by OnUpdatePreview), and the body is inflated, localized and bound
    /// on the UI thread right after, so a fast scroll does not inflate every row at once.
    /// </summary>
    public abstract class RecyclerViewHolderWithViewStub<T> : BaseRecyclerViewHolder, IBindableViewHolder
        where T : class
    {
        private bool _isStubInflated;
        private bool _bindingsApplied;

        protected RecyclerViewHolderWithViewStub(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
            context.DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The id of the view stub that holds the row's body.
        /// </summary>
        protected abstract int ViewStubResourceId { get; }

        public new T DataContext
        {
            get => (T)base.DataContext;
            set => base.DataContext = value;
        }

        /// <summary>
        /// Fills the views outside the stub, before the body exists.
        /// </summary>
        protected abstract void OnUpdatePreview(T viewModel);

        /// <summary>
        /// Texts of the body; called once the body is inflated and on every culture change after.
        /// </summary>
        protected virtual void Localize()
        {
        }

        protected sealed override void Localize(View view)
        {
            if (_isStubInflated)
                Localize();
        }

        protected virtual void CreateBindings(BindingDescriptionSet<RecyclerViewHolderWithViewStub<T>, T> bindingSet)
        {
        }

        public void ClearBindings()
        {
            _bindingsApplied = false;
            BindingContext?.ClearAllBindings();
        }

        public void RestoreBindings()
        {
            if (_isStubInflated && !_bindingsApplied)
                Bind();
        }

        private void OnDataContextChanged(object sender, EventArgs e)
        {
            if (_isStubInflated || DataContext is not { } viewModel)
                return;

            OnUpdatePreview(viewModel);
            ItemView.Post(InflateStub);
        }

        private void InflateStub()
        {
            if (_isStubInflated)
                return;

            var stub = ItemView.FindViewById<ViewStub>(ViewStubResourceId);
            if (stub == null)
                return;

            stub.Inflate();
            _isStubInflated = true;
            Localize();
            Bind();
        }

        private void Bind()
        {
            _bindingsApplied = true;
            var bindingSet = new BindingDescriptionSet<RecyclerViewHolderWithViewStub<T>, T>(this);
            CreateBindings(bindingSet);
            bindingSet.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && BindingContext != null)
                BindingContext.DataContextChanged -= OnDataContextChanged;

            base.Dispose(disposing);
        }
    }
}
