namespace Core.Binding.Attributes;

/// <summary>
/// Marks a member of a view whose value only serves its bindings, so that the platform part may
/// release it once the bindings of the view are gone.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public sealed class SetToNullAfterBindingAttribute : Attribute
{
}
