namespace Core.Binding.Bindings;

/// <summary>
/// A binding applied to a target. Setting <see cref="DataContext"/> makes it read its source paths
/// from the new object; disposing it stops all updates.
/// </summary>
public interface IBinding : IDisposable
{
    object DataContext { get; set; }
}
