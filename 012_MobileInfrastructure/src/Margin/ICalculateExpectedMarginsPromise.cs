/*
 * Declares a promise whose result is a CalculateExpectedMarginsResult.
 */
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Margin
{
    public interface ICalculateExpectedMarginsPromise : IPromise<CalculateExpectedMarginsResult>
    {
    }
}
