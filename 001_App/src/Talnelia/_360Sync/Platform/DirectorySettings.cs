/*
 * Holds two folder paths as settable strings; Plugins defaults to empty.
 */
namespace Talnelia._360Sync.Platform
{
    public class DirectorySettings
    {
        private string _plugins;
        private string _configurations;

        public DirectorySettings()
        {
            _plugins = "";
            // Defaults to a "data" folder next to the startup folder, joined with a backslash; for
            // example, a startup path of C:\App\bin gives C:\App\data.
            _configurations = string.Format("{0}\\{1}", new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath).Parent.FullName, "data");
        }

        public string Plugins { get => _plugins; set => _plugins = value; }
        public string Configurations { get => _configurations; set => _configurations = value; }
    }
}
