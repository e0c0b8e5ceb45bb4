/*
 * ViewHolder that owns a binding context and keeps its data context across window detach and
 * reattach. On detach it saves DataContext and clears it; on attach it puts the saved value back
 * if nothing newer was assigned. Recycling drops both. Click and long click are hooked on first
 * attach and both raise ItemSelected with the adapter position. Dispose clears the bindings and
 * unhooks the handlers.
 */
using System;
using Android.Runtime;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.TestTools.Performance;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using AndroidX.RecyclerView.Widget;

namespace Mobile.Droid.miriNex.Views.Controls.RecyclerView
{
	public class RecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IBindingContextOwner, IRecyclerViewHolder
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(RecyclerViewHolder));

		/// <summary>
		/// The context saved at detach, for restoring on reattach; null means there is nothing to
		/// restore.
		/// </summary>
		private object _cachedDataContext;
		/// <summary>
		/// These flags make sure the Click and LongClick handlers are added only once, even though
		/// OnAttachedToWindow runs on every attach.
		/// </summary>
		private bool _clickOverloaded;
		private bool _longClickOverloaded;

		public RecyclerViewHolder(View itemView, IAndroidBindingContext context)
			: base(itemView)
		{
			BindingContext = context;
		}

		/// <summary>
		/// With this constructor BindingContext stays null.
		/// </summary>
		public RecyclerViewHolder(IntPtr handle, JniHandleOwnership ownership)
			: base(handle, ownership)
		{
		}

		public IBindingContext BindingContext { get; }

		public object DataContext
		{
			get => BindingContext.DataContext;
			// Assigning null keeps the cache, so detach can save and then clear the context. Any
			// non-null value drops the cache as stale.
			set
			{
				BindingContext.DataContext = value;
				if (value == null)
				{
					return;
				}

				_cachedDataContext = null;
			}
		}

		public event System.Action<int> ItemSelected;

		public virtual void OnAttachedToWindow()
		{
			EnsureClickOverloaded();
			EnsureLongClickOverloaded();

			// Example: detach saves item X and sets null; on reattach X is restored. If the
			// adapter bound Y in between, the setter cleared the cache, so Y stays.
			bool wasRecovered = _cachedDataContext != null && DataContext == null;
			if (wasRecovered) // restoring the state
			{
				DataContext = _cachedDataContext;
				if (DroidBuildConfiguration.Instance.ShowTestTools)
				{
					_logger.Info(PerformanceLogMark.CustomViewLoaded);
				}
			}
		}

		public virtual void OnDetachedFromWindow()
		{
			_cachedDataContext = DataContext; // saving the data to recovery
			// This must come after saving, since assigning null leaves the cache in place.
			DataContext = null; // clean the holder in case of reusage
		}

		public virtual void OnViewRecycled()
		{
			// Clearing the cache stops a recycled holder from restoring its old item on its next
			// attach.
			_cachedDataContext = null;
			DataContext = null;
		}

		private void EnsureClickOverloaded()
		{
			if (_clickOverloaded)
			{
				return;
			}

			_clickOverloaded = true;
			ItemView.Click += OnItemViewOnClick;
		}

		private void EnsureLongClickOverloaded()
		{
			if (_longClickOverloaded)
			{
				return;
			}

			_longClickOverloaded = true;
			ItemView.LongClick += OnItemViewOnLongClick;
		}

		private void RaiseItemSelectedEvent()
		{
			ItemSelected?.Raise(AdapterPosition);
		}

		private void OnItemViewOnClick(object sender, EventArgs args)
		{
			RaiseItemSelectedEvent();
		}

		private void OnItemViewOnLongClick(object sender, View.LongClickEventArgs args)
		{
			RaiseItemSelectedEvent();
		}

		protected override void Dispose(bool disposing)
		{
			BindingContext?.ClearAllBindings();
			// On the finalizer path only the bindings are cleared; the cache and the event
			// handlers are left as they are.
			if (!disposing)
			{
				base.Dispose(false);
				return;
			}

			_cachedDataContext = null;
			if (ItemView != null)
			{
				ItemView.Click -= OnItemViewOnClick;
				ItemView.LongClick -= OnItemViewOnLongClick;
			}

			base.Dispose(true);
		}
	}
}
