/*
 * Exception types that let the program tell its failures apart. Each one only passes its message,
 * and an inner exception where it takes one, on to its base.
 */
using System;

namespace GalviDex.Base
{
    public class WTDataProviderException : Exception
    {
        public WTDataProviderException(string message, Exception innerException = null) : base(message, innerException) { }
    }

    public class WTDataBoundException : Exception
    {
        public WTDataBoundException(string message, Exception innerException = null) : base(message, innerException) { }
    }

    /// <summary>
    /// Being an ArgumentException, it is caught by any handler for ArgumentException.
    /// </summary>
    public class WTWrongArgumentsException : ArgumentException
    {
        public WTWrongArgumentsException(string message) : base(message) { }
    }

    public class WTUserAbortException : Exception
    {
        public WTUserAbortException(string message) : base(message) { }
    }
}
