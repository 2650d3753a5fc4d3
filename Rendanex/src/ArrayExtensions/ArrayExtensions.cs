/*
 * Visits every element of an array of any rank, passing the array and the current index tuple to
 * an action; the first dimension advances fastest.
 */
using System;

namespace ArrayExtensions
{
    public static class ArrayExtensions
    {
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // An empty array has no valid position, so the action is never called.
            if (array.LongLength == 0) return;

            var walker = new ArrayTraverse(array);
            do
            {
                // The same Position array is reused and changed by each Step, so an action that
                // keeps it must copy it.
                action(array, walker.Position);
            }
            while (walker.Step());
        }
    }

    internal class ArrayTraverse
    {
        public int[] Position;
        private int[] maxLengths;

        public ArrayTraverse(Array array)
        {
            maxLengths = new int[array.Rank];
            for (int dimension = 0; dimension < array.Rank; dimension++)
            {
                maxLengths[dimension] = array.GetLength(dimension) - 1;
            }
            Position = new int[array.Rank];
        }

        public bool Step()
        {
            for (int dimension = 0; dimension < Position.Length; dimension++)
            {
                // For a 2x3 array at {1,0}, dimension 0 is at its maximum, so dimension 1 rises
                // and dimension 0 resets, giving {0,1}.
                if (Position[dimension] < maxLengths[dimension])
                {
                    Position[dimension]++;
                    for (int lower = 0; lower < dimension; lower++)
                    {
                        Position[lower] = 0;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
