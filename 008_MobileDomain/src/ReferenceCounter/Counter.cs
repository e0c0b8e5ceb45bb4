/*
 * Holds one shared value and its reference count, which starts at one for the holder that created
 * it. Checked arithmetic throws OverflowException rather than wrapping.
 */
namespace Mobile.Domain.ReferenceCounter
{
    internal sealed class Counter<TValue>
    {
        private int _count;

        public Counter(TValue value)
        {
            Value = value;
            _count = 1;
        }

        public TValue Value { get; }

        /// <summary>
        /// Uses &lt;= 0, so a count decremented past zero still reads as empty.
        /// </summary>
        public bool IsEmpty => _count <= 0;

        public void Increment()
        {
            _count = checked(_count + 1);
        }

        public void Decrement()
        {
            _count = checked(_count - 1);
        }
    }
}
