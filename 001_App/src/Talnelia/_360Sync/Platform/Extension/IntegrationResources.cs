using System.Drawing;
using System.IO;

namespace Talnelia._360Sync.Platform.Extension
{
    /// <summary>
    /// Images an integration ships beside its assembly (FullPath).
    /// </summary>
    public static class IntegrationResources
    {
        public static Icon ReadIconFile(this IIntegration integration, string fileName)
        {
            return new Icon(ResourcePath(integration, fileName));
        }

        public static Image ReadPngFile(this IIntegration integration, string fileName)
        {
            return Image.FromFile(ResourcePath(integration, fileName));
        }

        private static string ResourcePath(IIntegration integration, string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(integration.FullPath), fileName);
        }
    }
}
