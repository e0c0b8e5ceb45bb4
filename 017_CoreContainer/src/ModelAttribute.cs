namespace Core.Container;

/// <summary>
/// Marks a dependency that belongs to the model, not to the view model that receives it: a
/// constructor parameter resolved from the application scope even when the view model lives in a
/// child scope, or a property holding such model data. The view model does not own it and does
/// not dispose it.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public sealed class ModelAttribute : Attribute
{
}
