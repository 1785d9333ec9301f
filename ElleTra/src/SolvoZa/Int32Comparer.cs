/*
 * Orders integers ascending, or descending when built with false, by swapping the operands of
 * CompareTo.
 */
using System.Collections.Generic;

namespace SolvoZa
{
    public class Int32Comparer : IComparer<int>
    {
        private readonly bool _ascending;

        public Int32Comparer(bool ascending)
        {
            _ascending = ascending;
        }

        public int Compare(int x, int y)
        {
            return _ascending ? x.CompareTo(y) : y.CompareTo(x);
        }
    }
}
