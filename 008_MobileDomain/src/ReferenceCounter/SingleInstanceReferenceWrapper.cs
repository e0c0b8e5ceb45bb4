/*
 * Gives a value the IRW shape without any counting. Dispose does nothing, so the value is never
 * released through the wrapper. The static Wrap helper lets the compiler infer the type argument.
 */
namespace Mobile.Domain.ReferenceCounter
{
    public class SingleInstanceReferenceWrapper<TValue> : IRW<TValue>
    {
        public SingleInstanceReferenceWrapper(TValue value)
        {
            Value = value;
        }

        public TValue Value { get; }

        public void Dispose()
        {
        }
    }

    public static class SingleInstanceReferenceWrapper
    {
        public static SingleInstanceReferenceWrapper<TValue> Wrap<TValue>(TValue value)
        {
            return new SingleInstanceReferenceWrapper<TValue>(value);
        }
    }
}
