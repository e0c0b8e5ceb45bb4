/*
 * Suspends validation on the given validator and returns a disposable scope whose disposal resumes
 * it, so a using block runs with validation switched off.
 */
using System;
using Core.Tools.Disposables;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Extensions
{
    public static class AbstractValidatorExtensions
    {
        public static IDisposable CreateValidationSuppressionScope(this IAbstractValidator abstractValidator)
        {
            abstractValidator.SuspendValidation();
            DisposableObject scope = new DisposableObject();
            scope.WhenDisposed(abstractValidator.ResumeValidation);
            return scope;
        }
    }
}
