/*
 * Exception type that passes its description through as the message.
 */
using System;

namespace ClipperLib
{
    class ClipperException : Exception
    {
        public ClipperException(string description) : base(description) { }
    }
}
