namespace Mobile.ViewModels.Validation;

/// <summary>
/// Adds no rules, so any non-null view model yields no errors.
/// </summary>
public class EmptyValidator : MobileValidatorBase<object>
{
  private EmptyValidator()
  {
  }

  /// THIS VALIDATOR IS INTENDED FOR EMPTY VIEW MODEL NEEDED BY CONTEXT SCHEMA,
  /// SEE ViewModelThatHasOpenFailedState CLASS
  public static readonly EmptyValidator Instance = new();
}
