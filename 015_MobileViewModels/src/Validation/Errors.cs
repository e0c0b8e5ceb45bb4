/*
 * Holds the outcome of one validation pass: general messages plus at most one message per property
 * name. HasAny is fixed when the object is built. Equals and GetHashCode both use one string that
 * is built lazily on first use, so two instances of this type are equal when their concatenated
 * text matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Validation;

public class Errors : IErrors
{
  private readonly string[] _generalErrors;
  private readonly Dictionary<string, string> _propertyErrors;
  private string? _aggregatedError;

  public Errors(string[] generalErrors, Dictionary<string, string> propertyErrors)
  {
    _generalErrors = generalErrors;
    _propertyErrors = propertyErrors;
    // Both general and property errors count here.
    HasAny = _generalErrors.Length > 0 || _propertyErrors.Count > 0;
  }

  private string AggregatedError => _aggregatedError ??= CreateAggregatedError(this);

  public IEnumerable<string> GeneralErrors => _generalErrors;

  public IEnumerable<KeyValuePair<string, string>> PropertyErrors => _propertyErrors;

  /// <summary>
  /// Passes string.Empty as the fallback, so a property with no entry reads as an empty string
  /// here.
  /// </summary>
  public string? this[string propertyName] => _propertyErrors.GetItemOrDefault(propertyName, string.Empty);

  public string[] GetAllErrors()
  {
    var propertyErrors = _propertyErrors.Values.ToArray();
    // General messages come first, then property messages, with the property names dropped.
    return GeneralErrors.Concat(propertyErrors).ToArray();
  }

  public bool HasAny { get; }

  public override bool Equals(object? obj)
  {
    if (ReferenceEquals(null, obj))
    {
      return false;
    }

    if (ReferenceEquals(this, obj))
    {
      return true;
    }

    if (obj.GetType() != GetType())
    {
      return false;
    }

    var other = (Errors)obj;
    return other.AggregatedError == AggregatedError;
  }

  public override int GetHashCode()
  {
    return AggregatedError.GetHashCode();
  }

  public static Errors Empty()
  {
    return new Errors(Array.Empty<string>(), new Dictionary<string, string>());
  }

  private static string CreateAggregatedError(Errors errors)
  {
    // Parts are joined with no separator, so general errors ["ab"] and ["a", "b"] yield the same
    // text and compare equal.
    var generalErrors = errors.GeneralErrors.Aggregate(string.Empty, (current, generalError) => current + generalError);
    var propertyErrors = errors.PropertyErrors.Aggregate(string.Empty, (current, propertyError) => current + (propertyError.Key + propertyError.Value));
    return generalErrors + propertyErrors;
  }
}
