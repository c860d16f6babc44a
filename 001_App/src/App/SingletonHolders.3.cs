// Proxies whose types or constructor are not in the program yet (ProjectType, ProjectPlatform,
// AttachmentType, ItemAttribute, Logger(Type)); kept apart so the other SingletonHolders files compile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace App
{
    /// <summary>Attachment type of a submittal item.</summary>
    internal sealed class SubmittalItemTypeReader
    {
        internal static AttachmentType Invoke(SubmittalItem item) => item.Type;
    }

    /// <summary>Platform of a project.</summary>
    internal sealed class ForgeProjectPlatformTypeReader
    {
        internal static Talnelia.Bim360.Forge.ProjectPlatform Invoke(ForgeProject project) => project.PlatformType;
    }

    /// <summary>Project type read from a project id.</summary>
    internal sealed class ForgeProjectTypeReader
    {
        internal static Talnelia.Bim360.Forge.ProjectType GetProjectType(string projectId) => ForgeClientBase.GetForgeProjectType(projectId);
        internal static Talnelia.Bim360.Forge.ProjectType ToProjectType(string projectId) => GetProjectType(projectId);
        internal static Talnelia.Bim360.Forge.ProjectType Invoke(string projectId) => GetProjectType(projectId);
    }

    /// <summary>New empty item attribute list.</summary>
    internal sealed class ItemAttributeListFactory
    {
        internal static List<ItemAttribute> Invoke() => new List<ItemAttribute>();
    }

    /// <summary>New logger for a type.</summary>
    internal sealed class TypeLoggerFactory
    {
        internal static WelvaVia.Logging.Logger Call(Type type) => new WelvaVia.Logging.Logger(type);
    }
}
