/*
 * Static helpers for encoding joined text, elapsed time, path handling and reading a whole file,
 * plus an instance method that turns the ServerLocation setting into a formatted base URL. The
 * static helpers share no state, and only GetServerBaseUrl reads the instance property, so
 * ServerLocation should be set before calling it.
 */
using System;
using Talnelia.Bim360.Glue.Enumerations;
#pragma warning disable CS1591, CS0105, CS0108
namespace App
{
   internal partial class ApiClientBase2
{
public ApiClientBase2()
{
}
protected static string TransformText(string first, string second,
string third)
{
        return
      EncodeValue(ThreeStringConcatenator.Invoke(first,
                                              second, third));
}
protected static int GetHoursSinceReference()
{
        // Subtracts a fixed date, built from three table values as year, month and day, from the
        // current clock reading; the resulting span is passed by reference to Urn and the result
        // is cast to int.
        var time = DateDifference.Invoke(Clock.Invoke(), new
        DateTime(ConstantTable.Get(72732), ConstantTable.Get(72736), ConstantTable.Get(72740)))
        ;
        return (int)Urn.Invoke(ref time);
}
protected static string EnsureTrailingSeparator(string path)
{
        return
   ConfigReader.Call(path,
                                             StringSearcher.IndexOf(path,
                                                                                       (char)
                                                                                       ConstantTable
                                                                                       .Get(72744)) +
                                             ConstantTable.Get(72748));
}

protected static byte[] ReadFileBytes(string filePath)
{
    // Starts as the shared default array, which callers get back if opening or reading the file
    // fails and the error is only logged.
    var data = BytesHolder.Bytes;
    try
    {
        var fileStream = FileStreamOpener.Invoke(filePath, (System.IO.FileMode)ConstantTable.Get(72752), (System.IO.FileAccess)ConstantTable.Get(72756));
        var reader = BinaryReaderFactory.Invoke(fileStream);
        var length = FileLengthReader.Invoke(FileInfoFactory.Invoke(filePath));
        data = BinaryBytesReader.Call(reader, (int)length);
        StreamCloser.Call(fileStream);
        StreamDisposer.Call(fileStream);
        ReaderCloser.Call(reader);
    }
    catch (Exception ex)
    {
        ErrorLog.Invoke(OneValueFormatter.Invoke(StringTable.Get(282294), ex));
    }

    return data;
}

public ApiServerLocation ServerLocation { get; set; }

public string
GetServerBaseUrl()
{
    var
    result = "";
    var
    location = ServerLocation;
    // An unset (default) location and any value other than the one table constant both give an
    // empty result, which still goes through the template below.
    if (location == default(ApiServerLocation))
    result = "";
    else if ((int)location == ConstantTable.Get(72760))
    result = StringTable.Get(248216);
    return
    OneValueFormatter.Invoke(StringTable.Get(282359), result);
}
}
}
