/*
 * Pairs one property name with one message; a property can have several of these, one per failing
 * rule.
 */
namespace Mobile.ViewModels.Validation;

public class ValidationError
{
  public ValidationError(string propertyName, string errorMessage)
  {
    PropertyName = propertyName;
    ErrorMessage = errorMessage;
  }

  public string PropertyName { get; }

  public string ErrorMessage { get; }

  public override string ToString() => $"PropertyName: {PropertyName}, ErrorMessage: {ErrorMessage}";
}
