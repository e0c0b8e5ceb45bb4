using System;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Core.Binding.BindingContext;

namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// An activity with a binding context: its ViewModel is the context's data context, and its
	/// bindings are cleared when the activity is destroyed.
	/// </summary>
	public abstract class BindableActivity : AppCompatActivity, IBindingContextOwner
	{
		protected BindableActivity()
		{
			BindingContext = new BindingContext();
		}

		protected BindableActivity(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			BindingContext = new BindingContext();
		}

		public IBindingContext BindingContext { get; }

		public object ViewModel
		{
			get => BindingContext.DataContext;
			set => BindingContext.DataContext = value;
		}

		protected override void OnDestroy()
		{
			BindingContext.ClearAllBindings();
			base.OnDestroy();
		}
	}
}
