using Core.Tools.NotifyPropertyChanged;

namespace Core.Tools.Threading.SafeFields;

/// <summary>
/// The calculated-field factory methods of CalculatedFields, callable on the owning view model
/// (this.CreateCalculatedField(...)).
/// </summary>
public static class CalculatedFieldExtensions
{
    public static ICalculatedField<T> CreateCalculatedField<T>(this IViewModel owner, string propertyName, Func<T> calculate, T initialValue = default) =>
        CalculatedFields.CreateCalculatedField(owner, propertyName, calculate, initialValue);

    public static ICalculatedField<T> CreateCalculatedField<T>(this IViewModel owner, string propertyName, Func<T> calculate, Action onChanged) =>
        CalculatedFields.CreateCalculatedField(owner, propertyName, calculate, onChanged);
}
