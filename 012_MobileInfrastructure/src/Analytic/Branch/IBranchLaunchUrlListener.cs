/*
 * A string value source that is also told of Branch errors and of received Branch parameters.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Analytic.Branch
{
    public interface IBranchLaunchUrlListener : IValueSource<string>
    {
        void OnBranchError(string error);
        void OnBranchParametersReceived(IDictionary<string, object> data);
    }
}
