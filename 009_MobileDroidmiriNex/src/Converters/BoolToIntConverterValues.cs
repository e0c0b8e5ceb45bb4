/*
 * Carries the two integers that BoolToResourceConverter chooses between. As a record, it compares
 * by value.
 */
namespace Mobile.Droid.miriNex.Converters;

public sealed record BoolToIntConverterValues(int TrueValue, int FalseValue);
