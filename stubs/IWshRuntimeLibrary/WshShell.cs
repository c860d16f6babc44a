// Stand-in for IWshRuntimeLibrary (COM interop of the Windows Script Host Object Model, wshom.ocx):
// there is no COM here. WshShell.CreateShortcut hands out a shortcut whose Save writes the link
// file at its path, holding the target, arguments and working directory one per line.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink) => new WshShortcut(pathLink);
    }

    internal sealed class WshShortcut : IWshShortcut
    {
        private readonly string pathLink;

        internal WshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
        }

        public string TargetPath { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
        public void Save() => File.WriteAllLines(pathLink, new[] { TargetPath, Arguments, WorkingDirectory });
    }
}
