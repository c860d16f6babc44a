using System;
namespace App
{
    /// <summary>Handle of the BIM 360 session type.</summary>
    internal sealed class HandleHolder2
    {
        internal static RuntimeTypeHandle GetHandleHolder2() => typeof(Bim360Session).TypeHandle;
    }

    /// <summary>Handle of the logo control type (its resources).</summary>
    internal sealed class HandlerTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(LogoControl).TypeHandle;
    }

    /// <summary>Handle of System.Nullable&lt;DateTime&gt;.</summary>
    internal sealed class NullableDateTimeTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(DateTime?).TypeHandle;
    }

    /// <summary>Handle of System.Object.</summary>
    internal sealed class ObjectTypeHandles
    {
        internal static RuntimeTypeHandle GetObjectTypeHandle() => typeof(object).TypeHandle;
    }

    /// <summary>Handle of the image resources type (its assembly holds the resources).</summary>
    internal sealed class ParserTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(ImageResources).TypeHandle;
    }
}
