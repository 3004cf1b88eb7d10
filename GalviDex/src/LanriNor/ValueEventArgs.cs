/*
 * Event arguments that carry one value, fixed at construction.
 */
using System;

namespace LanriNor
{
    public class ValueEventArgs<T> : EventArgs
    {
        public ValueEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
