/*
 * A plain data holder for three settable strings naming an executable, its parameters and working
 * directory.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace WelvaVia.TaskScheduler
{
    internal class TaskCommand
    {
        public string Executable { get; set; }
        public string Parameters { get; set; }
        public string WorkingDirectory { get; set; }
    }
}
