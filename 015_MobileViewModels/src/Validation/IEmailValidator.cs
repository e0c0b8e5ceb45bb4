/*
 * Checks an email address and returns a nullable error message.
 */
using System.Text.RegularExpressions;

namespace Mobile.ViewModels.Validation;

public interface IEmailValidator
{
    string? TryToGetErrorMessage(string email);
}
