/*
 * Exposes the current view model's errors as a flag and messages, and ErrorsChanged signals
 * updates.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Validation
{
    public interface ICurrentViewModelValidationMessagesProvider
    {
        bool HasErrors { get; }
        IEnumerable<string> ErrorMessages { get; }

        event Action ErrorsChanged;
    }
}
