using System;

namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// Binds a view to its data context; disposing it removes the bindings.
	/// </summary>
	public interface IBindingBehavior : IDisposable
	{
		/// <summary>
		/// Clears the bindings and binds again.
		/// </summary>
		void InvalidateBindings();
	}
}
