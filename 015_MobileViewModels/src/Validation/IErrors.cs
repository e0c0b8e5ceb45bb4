/*
 * Validation results keyed by property name, with a nullable lookup for each property, all
 * messages as an array and a flag for whether any exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Validation;

public interface IErrors
{
    IEnumerable<KeyValuePair<string, string>> PropertyErrors { get; }
    string? this[string propertyName] { get; }
    string[] GetAllErrors();
    bool HasAny { get; }
}
