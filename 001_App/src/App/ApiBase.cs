/*
 * Provides static helpers for signed requests: ComputeHash over joined strings, whole seconds
 * since 1970 UTC, a suffix cut at a character taken from a table, a file read that does not throw,
 * and a base URL chosen by ServerLocation. Only GetServerBaseUrl uses instance state, so
 * ServerLocation must be set before it is called.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using Talnelia.Bim360.Glue;

namespace App
{
    internal partial class ApiBase
    {
        public ApiBase()
        {
        }

        /// <summary>
        /// The three parts are joined with no separator before ComputeHash, so ("a","bc","1") and
        /// ("ab","c","1") give the same hash input.
        /// </summary>
        protected static string CombinePath(string value, string hashkey, string timestamp_utc_seconds)
        {
            return ComputeHash(string.Concat(value, hashkey, timestamp_utc_seconds));
        }

        protected static int GetUnixTimestamp()
        {
            var span = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (int)span.TotalSeconds;
        }

        protected static string ReplaceChars(string value)
        {
            // The cut starts a fixed table offset past the last match. If the character is absent,
            // LastIndexOf gives -1, so the start is that offset minus one.
            return value.Substring(value.LastIndexOf((char)ConstantTable.Get(72620)) + ConstantTable.Get(72624));
        }

        /// <summary>
        /// Never throws. On any failure the error is written to the console and null is returned,
        /// so callers can tell a failure from an empty file.
        /// </summary>
        protected static byte[] ReadFileBytes(string fileName)
        {
            byte[] buff = null;
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                long numBytes = new FileInfo(fileName).Length;
                buff = br.ReadBytes((int)numBytes);
                fs.Close();
                fs.Dispose();
                br.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format(StringTable.Get(282294), ex));
            }
            return buff;
        }

        public Enumerations.ApiServerLocation ServerLocation { get; set; }

        public string GetServerBaseUrl()
        {
            string baseUrl = "";
            // Any location other than US or EMEA leaves baseUrl empty, the same as US.
            switch (this.ServerLocation)
            {
                case Enumerations.ApiServerLocation.US:
                    baseUrl = "";
                    break;
                case Enumerations.ApiServerLocation.EMEA:
                    baseUrl = StringTable.Get(248216);
                    break;
            }

            return string.Format(StringTable.Get(282359), baseUrl);
        }
    }
}
