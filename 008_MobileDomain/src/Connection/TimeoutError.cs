using Mobile.Domain.Promises;

namespace Mobile.Domain.Connection
{
    public class TimeoutError : Error
    {
        /// <summary>
        /// Code and description are both "Timeout" for every instance.
        /// </summary>
        public TimeoutError() : base("Timeout")
        {

        }
    }
}
