namespace App
{
    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>Sets the handler's project.</summary>
        internal sealed class ProjectAssigner
        {
            internal static void Invoke(AttachmentHandlerBase handler, ForgeProject project) => handler.Project = project;
        }

        /// <summary>Id of the handler's project.</summary>
        internal sealed class ProjectIdAccessor
        {
            internal static string Call(AttachmentHandlerBase handler) => handler.Project.Id;
        }
    }
}
