using System.Reflection;

namespace Core.Tools.Extensions;

public static class ExceptionExtensions
{
    /// <summary>
    /// The exception that actually happened: wrappers added by tasks (an AggregateException with
    /// a single inner exception) and by reflection (TargetInvocationException) are taken off.
    /// </summary>
    public static Exception GetRealException(this Exception exception)
    {
        while (true)
        {
            switch (exception)
            {
                case AggregateException { InnerExceptions.Count: 1 } aggregate:
                    exception = aggregate.InnerExceptions[0];
                    break;
                case TargetInvocationException { InnerException: not null } invocation:
                    exception = invocation.InnerException;
                    break;
                default:
                    return exception;
            }
        }
    }

    /// <summary>
    /// The exception itself or the first exception of type T among its inner exceptions (all
    /// inner exceptions of an AggregateException are searched); null when there is none.
    /// </summary>
    public static T FindInnerException<T>(this Exception exception) where T : Exception
    {
        switch (exception)
        {
            case null:
                return null;
            case T found:
                return found;
            case AggregateException aggregate:
                foreach (var inner in aggregate.InnerExceptions)
                {
                    var result = inner.FindInnerException<T>();
                    if (result != null)
                    {
                        return result;
                    }
                }

                return null;
            default:
                return exception.InnerException.FindInnerException<T>();
        }
    }
}
