/*
 * Declares an internal, sealed exception type that adds no members and only forwards its message,
 * inner exception or serialization data to System.Exception.
 */
using System.Windows.Forms;
using System;
using System.Runtime.Serialization;
using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;

[global::System.Serializable]
internal sealed class CustomOperationException : global::System.Exception
{
	public CustomOperationException() { }
	public CustomOperationException(string message) : base(message) { }
	public CustomOperationException(string message, global::System.Exception innerException) : base(message, innerException) { }
	/// <summary>
	/// Used when the Serializable attribute's formatter-based serialization rebuilds the exception;
	/// the base constructor restores the message and inner exception from info.
	/// </summary>
	protected CustomOperationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
}
