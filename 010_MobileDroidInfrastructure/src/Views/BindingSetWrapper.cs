using Core.Binding.BindingContext;

namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// Carries the typed description set through the untyped <see cref="IBindingSet"/>; views cast
	/// back to it to describe their bindings.
	/// </summary>
	public class BindingSetWrapper<TView, TViewModel> : IBindingSet
		where TView : class, IBindingContextOwner
	{
		public BindingSetWrapper(BindingDescriptionSet<TView, TViewModel> bindingSet)
		{
			BindingSet = bindingSet;
		}

		public BindingDescriptionSet<TView, TViewModel> BindingSet { get; }

		public void Apply()
		{
			BindingSet.Apply();
		}
	}
}
