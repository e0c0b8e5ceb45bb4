/*
 * Returns a localized error message for a size entry, or null when the entry is acceptable. Checks
 * run in a fixed order: empty, then positive-only when there are no constraints, then minimum,
 * maximum and step multiple. Only the first failure is reported.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using System;

namespace Mobile.ViewModels.Controls.SizeControl
{
    [Export(typeof(ISizeValidator))]
    public sealed class SizeValidator : ISizeValidator
    {
        public string Validate(decimal? value, ISizeConstraints constraints)
        {
            if (value == null)
            {
                return MobileStrings.TheValueShouldNotBeEmpty;
            }
            // Without constraints the only rule is that the value must be above zero, so 0 and
            // negative values are rejected.
            if (constraints == null)
            {
                if (value <= 0)
                {
                    return MobileStrings.TheValueShouldBeGreaterThanZero;
                }

                return null;
            }

            if (value < constraints.Min)
            {
                return string.Format(MobileStrings.TheMinimumValueIs_0, constraints.Min);
            }

            if (value > constraints.Max)
            {
                return string.Format(MobileStrings.TheMaximumValueIs_0, constraints.Max);
            }

            // A zero step cannot be used as the divisor of the % below, because decimal modulo by
            // zero throws. The stack trace and constraints are logged, and the value is accepted
            // instead.
            if (constraints.Step == 0)
            {
                var devLogger = LoggerFactory.GetClassLogger(nameof(SizeValidator));

                devLogger.Info(Environment.StackTrace);
                devLogger.Info($"constraints: {constraints.Min} {constraints.Max} {constraints.Step}");
                devLogger.DevError($"divide by zero is not expected here");

                return null;
            }

            // For example, step 0.01 and value 1.005 leave a remainder of 0.005, so the
            // multiple-of message is returned.
            if (value % constraints.Step != 0)
            {
                return string.Format(MobileStrings.TheValueShouldBeAMultipleOf_0, constraints.Step);
            }

            return null;
        }
    }
}
