/*
 * Splits an array into consecutive chunks of a fixed size, returned lazily, with the last chunk
 * possibly shorter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary></summary>
    public static class ArrayExtensions
    {
        /// <summary></summary>
        /// <param name="array"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static IEnumerable<T[]> Split<T>(this T[] array, int size)
        {
            // This is an iterator, so these checks run when enumeration starts, not when Split is
            // called.
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (size <= 0)
            {
                throw new ArgumentOutOfRangeException("size", size, "Split size must be greater than zero.");
            }
            // Float division counts a partial tail as one more chunk. Length 10 with size 4 gives
            // 2.5, so i runs 0, 1, 2 and yields 4, 4 and 2 elements. An empty array yields
            // nothing.
            for (int i = 0; i < (float)array.Length / (float)size; i++)
            {
                yield return array.Skip(i * size).Take(size).ToArray();
            }
        }
    }
}
