/*
 * Fills an array with the data of a static field by calling RuntimeHelpers.InitializeArray through
 * a delegate that is created once and cached in a static field.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class ArrayInitializer
{
    private static readonly InitializeArrayDelegate initializeArray = new InitializeArrayDelegate(RuntimeHelpers.InitializeArray);

    private delegate void InitializeArrayDelegate(Array array, RuntimeFieldHandle fieldHandle);

    /// <summary>
    /// The array must be one whose element type and length match the data behind the field handle.
    /// </summary>
    public static void InitializeFromField(Array array, RuntimeFieldHandle fieldHandle)
    {
        if (DebugFlags.IsDebuggerAttached())
        {
            FieldInfo fieldFromHandle = FieldInfo.GetFieldFromHandle(fieldHandle);
            int metadataToken = fieldFromHandle.MetadataToken;
        }
        initializeArray(array, fieldHandle);
    }
}
