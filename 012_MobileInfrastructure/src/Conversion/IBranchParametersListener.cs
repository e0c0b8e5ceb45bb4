/*
 * Declares a void callback that receives a string-keyed dictionary of object values.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.Conversion
{
    public interface IBranchParametersListener
    {
        void OnBranchParametersReceived(IDictionary<string, object> data);
    }
}
