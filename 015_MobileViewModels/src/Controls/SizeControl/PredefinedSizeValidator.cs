/*
 * Accepts a value only if it lies within the injected constraints' inclusive min and max and is an
 * exact multiple of the step. For example, min 1, max 10 and step 0.5 accept 2.5 but reject 2.3
 * and 10.5. The export is per dependency, so each instance holds its own constraints.
 */
using Core.Container;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Controls.SizeControl
{
    [Export(typeof(IPredefinedSizeValidator), InstanceKind.InstancePerDependency)]
    public class PredefinedSizeValidator : IPredefinedSizeValidator
    {
        private readonly ISizeConstraints _constraints;

        public PredefinedSizeValidator(ISizeConstraints constraints)
        {
            _constraints = constraints;
        }

        public bool IsValid(decimal value)
        {
            return _constraints.Min <= value && _constraints.Max >= value && value % _constraints.Step == 0;
        }
    }
}
