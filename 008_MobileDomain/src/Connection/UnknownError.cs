/*
 * Error with the fixed code "Unknown", also used as its description.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Connection
{
    public class UnknownError : Error
    {
        public UnknownError() : base("Unknown")
        {

        }
    }
}
