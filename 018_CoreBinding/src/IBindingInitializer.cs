namespace Core.Binding;

/// <summary>
/// Registers the platform parts of the binding layer; run once at start.
/// </summary>
public interface IBindingInitializer
{
    void Initialize();
}
