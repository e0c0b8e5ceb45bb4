/*
 * Exposes the binding context of an object that owns bindings.
 */
namespace Core.Binding.BindingContext;

public interface IBindingContextOwner
{
    IBindingContext BindingContext { get; }
}
