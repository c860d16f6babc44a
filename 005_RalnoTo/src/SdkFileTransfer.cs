using System;
using System.IO;
using System.ServiceModel;
using RalnoTo.STSService;


namespace RalnoTo
{
    public class SdkFileTransfer
    {
        public static void SaveStreamToFile(Stream stream, string filePath)
        {
            Console.WriteLine("Saving to file {0}", filePath);
            FileStream file = File.Open(filePath, FileMode.Create, FileAccess.Write);
            CopyStream(stream, file);
            file.Close();
            stream.Close();

            Console.WriteLine();
            Console.WriteLine("File {0} saved", filePath);
            Console.WriteLine();
        }

        public static void CopyStream(Stream inStream, Stream outStream)
        {
            byte[] buffer = new byte[4096];
            int len;
            int writtenBytesCount = 0;
            while ((len = inStream.Read(buffer, 0, 4096)) > 0)
            {
                outStream.Write(buffer, 0, len);
                Console.Write(".");
                writtenBytesCount += len;
            }

            Console.WriteLine();
            Console.WriteLine("Wrote {0} bytes to stream", writtenBytesCount);
            Console.WriteLine();
        }
    }//class sdkfiletransfer
}//namespace API
