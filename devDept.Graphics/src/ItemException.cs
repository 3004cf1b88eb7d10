using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Represents errors that carry an optional error detail.
/// </summary>
/// <remarks>
/// This class is serializable.
/// </remarks>
[Serializable]
internal sealed class ItemException : Exception
{
	/// <summary>
	/// Hidden from the debugger's variable windows, so the detail is read through GetItem. Only the
	/// internal constructors assign it. Any other constructor leaves it at its default value.
	/// </summary>
	[ DebuggerBrowsable( DebuggerBrowsableState.Never ) ]
    readonly ErrorDetail item;


	/// <summary>
	/// Initializes a new instance of the <b>ItemException</b> class.
	/// </summary>
	public ItemException() : base()
	{
	}


    /// <summary>
    /// Initializes a new instance of the <b>ItemException</b> class with a specified error message.
    /// </summary>
    /// <param name="message">The message that describes the error.</param>
    public ItemException(string message) : base(message)
	{
	}


    /// <summary>
    /// Initializes a new instance of the <b>ItemException</b> class with a specified error message and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="innerException">The exception that is the cause of the current exception</param>
    public ItemException(string message, Exception innerException) : base(message, innerException)
	{
	}


	/// <summary>
	/// Initializes a new instance of the <b>ItemException</b> class with a specified error message.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
    /// <param name="item">The error detail attached to this exception.</param>
    internal ItemException(string message, ErrorDetail item) : base(message)
	{
        // Set only at construction; readonly keeps the attached detail fixed for the exception's
        // lifetime.
        this.item = item;
	}


	/// <summary>
	/// Initializes a new instance of the <b>ItemException</b> class with a specified error message and a reference to the inner exception that is the cause of this exception.
	/// </summary>
	/// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="item">The error detail attached to this exception.</param>
	/// <param name="innerException">The exception that is the cause of the current exception</param>
    internal ItemException(string message, ErrorDetail item, Exception innerException) : base(message, innerException)
	{
        this.item = item;
	}

    /// <summary>
    /// Initializes a new instance of the <b>ItemException</b> class with serialized data.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="info"/> parameter is <b>null</b>.</exception>
    /// <exception cref="SerializationException">The class name is <b>null</b> or <see cref="Exception.HResult"/> is zero (0).</exception>
    protected ItemException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }


    /// <summary>
    /// Method rather than property, kept internal so only the component reads the detail when
    /// handling the failure. Callers must allow for the default value, since the public
    /// constructors never supply a detail.
    /// </summary>
    internal ErrorDetail GetItem()
    {
        return item;
    }
}
