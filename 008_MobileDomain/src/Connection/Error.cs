/*
 * Base error type with a code and a description; the one-argument constructor reuses the code as
 * the description.
 */
namespace Mobile.Domain.Connection
{
    public class Error
    {
        public Error(string errorCode)
        {
            ErrorCode = errorCode;
            Description = errorCode;
        }

        public Error(string errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }

        public string ErrorCode { get; }

        public string Description { get; }

        public override string ToString()
        {
            // GetType() gives the runtime subtype, e.g. a TimeoutError prints "<TimeoutError>
            // ErrorCode: Timeout, Description: Timeout".
            return $"<{GetType().Name}> ErrorCode: {ErrorCode}, Description: {Description}";
        }
    }
}
