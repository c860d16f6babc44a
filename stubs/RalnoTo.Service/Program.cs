// Runs the stand-in of the SOAP project-collaboration service behind 005_RalnoTo (see
// CollaborationService.cs): mono RalnoTo.Service.exe [port [seed.xml]]. Port 0 or none takes a
// free one; the seed defaults to seed.xml beside the program. Enter stops it.
using System;
using System.IO;
using System.Xml.Linq;

namespace RalnoTo.Service
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            CollaborationService service = new CollaborationService();
            service.Load(XElement.Load(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml")));
            service.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine("Listening; set the BaseURI app setting to " + service.BaseAddress + " (Enter stops).");
            Console.ReadLine();
            service.Stop();
        }
    }
}
