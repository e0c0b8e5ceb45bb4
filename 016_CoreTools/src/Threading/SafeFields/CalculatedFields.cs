using Core.Tools.NotifyPropertyChanged;

namespace Core.Tools.Threading.SafeFields;

/// <summary>
/// Creates the calculated fields of a view model. The field calculates its value when first read, and again on
/// each Refresh, which tells the owner when the value changed.
/// </summary>
public static class CalculatedFields
{
    public static ICalculatedField<T> CreateCalculatedField<T>(IViewModel owner, string propertyName, Func<T> calculate, T initialValue = default) =>
        new CalculatedField<T>(owner, propertyName, calculate, initialValue);

    /// <summary>
    /// As above; onChanged runs after each Refresh that changes the value.
    /// </summary>
    public static ICalculatedField<T> CreateCalculatedField<T>(IViewModel owner, string propertyName, Func<T> calculate, Action onChanged)
    {
        var field = new CalculatedField<T>(owner, propertyName, calculate, default);
        field.Changed += onChanged;
        return field;
    }
}
