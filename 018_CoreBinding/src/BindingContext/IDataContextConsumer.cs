namespace Core.Binding.BindingContext;

/// <summary>
/// Something that holds a data context, read and replaced as a plain object.
/// </summary>
public interface IDataContextConsumer
{
    object DataContext { get; set; }
}
