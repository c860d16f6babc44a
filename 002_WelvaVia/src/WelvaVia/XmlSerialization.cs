using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;

namespace WelvaVia
{
    internal static class XmlSerialization
    {
        /// <summary>
        /// Serializes an object to its XML string representation.
        /// </summary>
        /// <typeparam name="T">The type of the object being serialized.</typeparam>
        /// <param name="xmlObject">The object to be serialized.</param>
        /// <returns>An XML string which is the serialized representation of <paramref name="xmlObject"/>.</returns>
        /// <exception cref="InvalidOperationException">An error occurred during serialization. Inspect the inner exception for details.</exception>
        public static string SerializeObject<T>(this T xmlObject)
        {
            using (var stringWriter = new StringWriter())
            {
                // Uses the runtime type rather than T, so a derived object keeps its own members.
                // A null object throws here.
                var serializer = new XmlSerializer(xmlObject.GetType());
                serializer.Serialize(stringWriter, xmlObject);

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Serializes an object to XML and writes it to a file, creating the folder if needed.
        /// </summary>
        /// <param name="xmlObject">The object to be serialized.</param>
        /// <param name="fileName">An absolute path eg. C:\Temp\config.xml</param>
        /// <exception cref="InvalidOperationException">An error occurred during serialization. Inspect the inner exception for details.</exception>
        public static void SerializeObjectToDisk(this object xmlObject, string fileName)
        {
            // Called with T as object, which is why the runtime type above matters.
            var xmlData = xmlObject.SerializeObject();
            // When serialization yields no text, nothing is written and no folder is created.
            if (Text.IsNullOrEmpty(xmlData))
            {
                return;
            }

            // fileName needs a folder part. A bare file name gives an empty folder, which
            // CreateDirectory rejects.
            var folder = Path.GetDirectoryName(fileName);

            if (!Directory.Exists(folder))
            {
                // Creates every missing parent folder as well.
                Directory.CreateDirectory(folder);
            }

            // Overwrites any existing file.
            File.WriteAllText(fileName, xmlData);
        }

        /// <summary>
        /// Deserializes a strongly-typed object from its XML string form, or optionally from a file.
        /// </summary>
        /// <typeparam name="T">The type of the target object.</typeparam>
        /// <param name="data">The string to deserialize. This can be a string containing the serialized object, or a file path to read the contents from.</param>
        /// <param name="dataIsFilePath">If true, specifies that the <paramref name="data"/> is a file path and contents should be read from the file before attempting deserialization.</param>
        /// <param name="throwException">If true, specifies that any exceptions that occur should be thrown to the caller, otherwise the resulting target object will be the default type value.</param>
        /// <returns>A strongly-typed instance of <typeparamref name="T"/>, or null if an exception occurs and <paramref name="throwException"/> was set to false.</returns>
        public static T DeserializeObject<T>(this string data, bool dataIsFilePath = false, bool throwException = false)
        {
            try
            {
                // Always asks for exceptions, so this one filter decides. default is null for
                // reference types and zero for value types.
                return (T)DeserializeObject(data, typeof(T), dataIsFilePath, true);
            }
            catch when (!throwException)
            {
                return default;
            }
        }

        /// <summary>
        /// Deserializes a string to an XmlSerializable object. Optionally,
        /// if <paramref name="dataIsFilePath"/> is true, the data is deserialized from an XML file.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="data">The string to deserialize. This can be a string containing the serialized object, or a file path to read the contents from.</param>
        /// <param name="dataIsFilePath">Indicates that <paramref name="data"/> is file path.</param>
        /// <param name="throwException">If true, exceptions are thrown to the caller, otherwise null is returned.</param>
        /// <returns>System.Object.</returns>
        /// <exception cref="InvalidOperationException">An error occurred during deserialization. Inspect the inner exception for details.</exception>
        public static object DeserializeObject(this string data, Type type, bool dataIsFilePath = false, bool throwException = false)
        {
            try
            {
                if (data == null)
                {
                    // Thrown so a null input follows the same throwException rule as read and
                    // parse errors.
                    throw new Exception("Null data provided.");
                }

                if (dataIsFilePath)
                {
                    // When throwException is false, file read failures also end as null.
                    data = File.ReadAllText(data);
                }

                using (var stringReader = new StringReader(data))
                {
                    var serializer = new XmlSerializer(type);
                    var result = serializer.Deserialize(stringReader);

                    return result;
                }
            }
            catch when (!throwException)
            {
                return null;
            }
        }

    }
}
