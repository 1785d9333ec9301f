/*
 * Holds a minimum and a maximum of any type, set once; their order is not checked.
 */
namespace SolvoZa
{
    public class Range<T>
    {
        public T Minimum { get; private set; }

        public T Maximum { get; private set; }

        public Range(T minimum, T maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
    }
}
