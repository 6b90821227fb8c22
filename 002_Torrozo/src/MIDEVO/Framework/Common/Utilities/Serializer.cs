/*
 * Converts objects to and from XML, JSON, GZip-compressed Base64 text and files, using
 * XmlSerializer, Newtonsoft.Json and GZipStream. The GZip methods come in pairs. The writer
 * serializes to XML, turns the text into bytes, compresses them and Base64-encodes the result, and
 * the matching reader undoes each step in reverse, so a string made by one method must be read
 * back by its partner. The class keeps no state. Every method catches exceptions raised inside its
 * try block, logs the stack trace through LOG.Error and returns a fallback value instead of
 * throwing. Only the JSON-file and XML-file readers throw, and only when the file is missing.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Newtonsoft.Json;
using Torrozo.Core.RT.Log;

namespace MIDEVO.Framework.Common.Utilities
{
    /// <summary>
    /// Has no fields, so calls share nothing and can be made in any order. Callers detect failure
    /// by testing the fallback value each method returns: an empty string, null, default(T) or an
    /// empty XmlDocument.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// The serializer is built from the runtime type of obj, so members declared on a derived
        /// class are written too. A null obj fails at GetType, and the method then returns the
        /// empty string.
        /// </summary>
        public static string SerializeObjectToXmlString(object obj)
        {
            // On success the method returns from inside the using block, so this empty value is
            // returned only when serialization fails.
            string resultString = "";

            try
            {
                // Create an instance of the XmlSerializer with the object type
                XmlSerializer serializer = new XmlSerializer(obj.GetType());

                // Create a StringWriter to receive the serialized XML
                using (StringWriter writer = new StringWriter())
                {
                    // Serialize the object to XML
                    serializer.Serialize(writer, obj);

                    // Retrieve the serialized XML string
                    return writer.ToString();
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to serialize object to XML: " + ex.StackTrace);
            }

            return resultString;
        }

        /// <summary>
        /// Serializes through an XmlWriter into a StringWriter, then parses that text into a new
        /// DOM.
        /// </summary>
        public static XmlDocument SerializeObjectToXmlDom(object obj)
        {
            // If anything fails, the caller still gets this document, which is empty and has no
            // root element, not null.
            XmlDocument xmlDom = new XmlDocument();

            try
            {
                // Create an instance of the XmlSerializer with the object type
                XmlSerializer serializer = new XmlSerializer(obj.GetType());

                // Create a StringWriter to receive the serialized XML
                using (StringWriter writer = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(writer))
                    {
                        // Serialize the object to XML
                        serializer.Serialize(xmlWriter, obj);

                        // Load the serialized XML into the DOM object
                        xmlDom.LoadXml(writer.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to serialize object to XML: " + ex.StackTrace);
            }

            return xmlDom;
        }

        /// <summary>
        /// Uses Newtonsoft.Json's default settings apart from indentation, so the output spans
        /// several lines.
        /// </summary>
        public static string SerializeObjectToJsonString(object obj)
        {
            string jsonString = "";

            try
            {
                // The Formatting enum is fully qualified because System.Xml, which is also
                // imported, defines its own Formatting type.
                jsonString = JsonConvert.SerializeObject(obj, Newtonsoft.Json.Formatting.Indented);
                return jsonString;
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to serialize object to JSON string. " + ex.StackTrace);
            }

            return jsonString;
        }

        /// <summary>
        /// Pipeline: DataTable to XML text, then to UTF-8 bytes, then GZip, then Base64. Only
        /// DeserializeDataTableFromGZipString reverses this format. For example, 1000 characters of
        /// ASCII XML become 1000 bytes before compression.
        /// </summary>
        public static string SerializeDataTableToGZipString(DataTable dataTable)
        {
            string gZipString = "";

            try
            {
                StringWriter strWrtr = new StringWriter();

                //serialize dataTable to string
                new XmlSerializer(typeof(DataTable)).Serialize(strWrtr, dataTable);
                string dataTableContent = strWrtr.ToString();

                //convert serialized string to byte array
                byte[] serializedBytes = Encoding.UTF8.GetBytes(dataTableContent);

                // ToArray is read only after the inner using has disposed the GZipStream, because
                // GZip writes its final block and trailer only on dispose. MemoryStream.ToArray
                // still works after the stream is closed.
                using (MemoryStream compressedStream = new MemoryStream())
                {
                    //compress serialized bytes
                    using (GZipStream zipStream = new GZipStream(compressedStream, CompressionMode.Compress))
                    {
                        //write serialized bytes to the memory stream
                        zipStream.Write(serializedBytes, 0, serializedBytes.Length);
                    }

                    //convert compressed bytes to base 64 string
                    gZipString = Convert.ToBase64String(compressedStream.ToArray());
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to serialize DataTable to GZip string: " + ex.StackTrace);
            }

            return gZipString;
        }

        /// <summary>
        /// Reverses SerializeDataTableFromGZipString in reverse order: Base64 decode, GZip
        /// decompress, read as UTF-8 text, then XML deserialize. Bad Base64, null input or corrupt
        /// data are caught, and the method returns null.
        /// </summary>
        public static DataTable DeserializeDataTableFromGZipString(string gZipString)
        {
            try
            {
                //convert base 64 string to compressed bytes array
                byte[] compressedBytes = Convert.FromBase64String(gZipString);

                using (MemoryStream compressedStream = new MemoryStream(compressedBytes))
                {
                    //decompress the byte array
                    using (GZipStream zipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                    {
                        //convert decompressed bytes to string
                        using (StreamReader srdr = new StreamReader(zipStream, Encoding.UTF8))
                        {
                            //deserialize xml string to data table object
                            XmlSerializer deserializer = new XmlSerializer(typeof(DataTable));
                            // The `as` cast yields null, not an exception, if the deserialized
                            // object is not a DataTable.
                            return deserializer.Deserialize(srdr) as DataTable;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize DataTable from GZip string: " + ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Unlike the DataTable variant, XmlSerializer writes straight to a MemoryStream here, and
        /// the stream is then compressed. The output is Base64 text, and
        /// DeserializeObjectFromGzipString is its reader.
        /// </summary>
        public static string SerializeObjectToGzipString(object obj)
        {
            try
            {
                //serialize object to memory
                using (MemoryStream m1 = new MemoryStream())
                {
                    // The serializer is built from the runtime type of obj. The reader must
                    // therefore be called with that same type, or the XML root element will not
                    // match.
                    XmlSerializer serializer = new XmlSerializer(obj.GetType());

                    //serialize object to memory stream 1
                    serializer.Serialize(m1, obj);
                    // Serializing leaves the position at the end of m1. Without this rewind,
                    // CopyTo would copy nothing and the result would be a valid but empty GZip
                    // stream.
                    m1.Seek(0, SeekOrigin.Begin);

                    //compress memory stream 1 to 2 and convert it to byte array
                    using (MemoryStream m2 = new MemoryStream())
                    {
                        //compress stream 1
                        using (GZipStream compressor = new GZipStream(m2, CompressionMode.Compress))
                        {
                            // The copy must finish inside this using block, so that disposing the
                            // compressor flushes everything into m2 before ToArray runs.
                            m1.CopyTo(compressor);
                        }
                        //convert compressed stream2 to byte array
                        //NOTE: Calls to the .ToArray() property now succeed when using GZipStream 
                        //      because the compressor is closed.
                        byte[] compressedBytes = m2.ToArray();

                        //convert compressed bytes to base64 string
                        return Convert.ToBase64String(compressedBytes);
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to serialize object to GZip string: " + ex.StackTrace);
            }

            return "";
        }

        /// <summary>
        /// Reads strings produced by SerializeObjectToGzipString. T must be the type that was
        /// serialized. On any failure it returns default(T), which is null for reference types and
        /// zero or its equivalent for value types.
        /// </summary>
        public static T DeserializeObjectFromGzipString<T>(string rawString)
        {
            try
            {
                //convert raw string to byte array
                byte[] compressedBytes = Convert.FromBase64String(rawString);

                //create compressed byte stream
                using (MemoryStream m1 = new MemoryStream(compressedBytes))
                {
                    //decompress stream to string
                    using (GZipStream expander = new GZipStream(m1, CompressionMode.Decompress))
                    {
                        // Decodes the decompressed bytes as UTF-8, which matches the default
                        // encoding XmlSerializer uses when writing to a Stream.
                        using (StreamReader srdr = new StreamReader(expander, Encoding.UTF8))
                        {
                            //deserialize string to object
                            XmlSerializer serializer = new XmlSerializer(typeof(T));
                            return (T)serializer.Deserialize(srdr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object from GZip string: " + ex.StackTrace);
            }

            return default(T);
        }

        /// <summary>
        /// Any exception from Newtonsoft.Json is caught, including one for null input, and the
        /// method returns default(T).
        /// </summary>
        public static T DeserializeObjectFromJsonString<T>(string jsonString)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object from JSON string. " + ex.StackTrace);
            }

            return default(T);
        }

        /// <summary>
        /// Creates any missing parent directories first. A bare file name has an empty directory
        /// part, so the check is skipped and the file is written relative to the current directory.
        /// </summary>
        public static void SerializeObjectToXmlFile(string fileFullPath, object obj)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());

                string dirPath = Path.GetDirectoryName(fileFullPath);
                // Path.GetDirectoryName returns an empty string for a bare file name, and
                // CreateDirectory would reject that, hence the guard.
                if (!String.IsNullOrEmpty(dirPath))
                {
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                }

                // StreamWriter with only a path creates the file or overwrites an existing one,
                // and writes UTF-8.
                using (StreamWriter writer = new StreamWriter(fileFullPath))
                {
                    serializer.Serialize(writer, obj);
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to serialize object to Xml File: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The stream is neither rewound nor disposed here. Reading starts at the stream's current
        /// position, and the caller keeps ownership of the stream.
        /// </summary>
        public static T DeserializeObjectFromXmlStream<T>(Stream xmlStream)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                return (T)serializer.Deserialize(xmlStream);
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object fromXml stream: " + ex.StackTrace);
            }

            return default(T);
        }

        /// <summary>
        /// Creates directories the same way as SerializeObjectToXmlFile, then writes indented JSON
        /// with File.WriteAllText, replacing any existing file.
        /// </summary>
        public static void SerializeObjectToJsonFile<T>(string fileFullPath, object obj)
        {
            try
            {
                string dirPath = Path.GetDirectoryName(fileFullPath);
                if (!String.IsNullOrEmpty(dirPath))
                {
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                }

                string serializedString = JsonConvert.SerializeObject(obj, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(fileFullPath, serializedString);

                // Printed only after the write succeeds, because a failure jumps straight to the
                // catch.
                Console.WriteLine("Object has been serialized and saved to JSON file.");
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to serialize object to JSON file. " + ex.StackTrace);
            }
        }

        public static T DeserializeObjectFromJsonFile<T>(string fileFullPath)
        {
            // This check sits outside the try, so a missing file reaches the caller as an
            // exception. Read or parse errors are logged instead, and the method returns
            // default(T).
            if (!File.Exists(fileFullPath))
            {
                throw new FileNotFoundException("The specified file was not found.", fileFullPath);
            }

            try
            {
                string jsonString = File.ReadAllText(fileFullPath);

                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object from JSON file. " + ex.StackTrace);
            }

            return default(T);
        }

        /// <summary>
        /// Non-generic form for callers that know the target type only at run time. On failure it
        /// returns null, so the caller casts the result itself.
        /// </summary>
        public static object DeserializeObjectFromXmlString(string xmlString, Type objType)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(objType);

                using (StringReader strRdr = new StringReader(xmlString))
                {
                    return serializer.Deserialize(strRdr);
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object from xml string. " + ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Generic twin of the method above. On failure it returns default(T) instead of null.
        /// </summary>
        public static T DeserializeObjectFromXmlString<T>(string xmlString)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                using (StringReader strRdr = new StringReader(xmlString))
                {
                    return (T)serializer.Deserialize(strRdr);
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object from xml string. " + ex.StackTrace);
            }

            return default(T);
        }

        /// <summary>
        /// Same stream handling as the generic version. Reading starts at the current position, and
        /// the caller still owns and must dispose the stream.
        /// </summary>
        public static object DeserializeObjectFromXmlStream(Stream xmlStream, Type objType)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(objType);

                return serializer.Deserialize(xmlStream);
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object from xml stream. " + ex.StackTrace);
            }

            return null;
        }

        public static object DeserializeObjectFromXmlFile(string xmlFileFullPath, Type objType)
        {
            // The existence check throws to the caller. If the file disappears between this check
            // and the open below, the error is caught and logged instead, and the method returns
            // null.
            if (!File.Exists(xmlFileFullPath))
            {
                throw new FileNotFoundException("XML file not found.", xmlFileFullPath);
            }

            try
            {
                // The file is opened for reading only and shares read and write access with other
                // processes. An open failure is logged and returns null.
                using (FileStream fileStream = new FileStream(xmlFileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    XmlSerializer serializer = new XmlSerializer(objType);

                    return serializer.Deserialize(fileStream);
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object from xml file. " + ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Generic twin of the Type-based file reader, with the same sharing mode and the same
        /// missing-file exception.
        /// </summary>
        public static T DeserializeObjectFromXmlFile<T>(string xmlFileFullPath)
        {
            if (!File.Exists(xmlFileFullPath))
            {
                throw new FileNotFoundException("XML file not found.", xmlFileFullPath);
            }

            try
            {
                using (FileStream fileStream = new FileStream(xmlFileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));

                    return (T)serializer.Deserialize(fileStream);
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to deserialize object from xml file. " + ex.StackTrace);
            }

            return default(T);
        }

        /// <summary>
        /// Makes a deep copy by running an XML round trip through one MemoryStream. Only what
        /// XmlSerializer writes is copied, meaning public read/write fields and properties. Any
        /// other state in the copy keeps the values its constructor gives it.
        /// </summary>
        public static object CloneObjectInXml(object obj)
        {
            try
            {
                //get object type
                Type objType = obj.GetType();

                // One serializer instance handles both directions, so the copy has exactly the
                // runtime type of the original.
                using (MemoryStream m1 = new MemoryStream())
                {
                    XmlSerializer serializer = new XmlSerializer(objType);

                    //serialize object to memory
                    serializer.Serialize(m1, obj);

                    //set current memory position to start
                    m1.Position = 0;

                    //deserialize new object from memory
                    return serializer.Deserialize(m1);
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to clone object of type " + obj.GetType().Name + "." + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// The serializer uses the runtime type of obj, not T. The result is then cast to T, and if
        /// that cast fails the exception is caught and the method returns default(T).
        /// </summary>
        public static T CloneObjectInXml<T>(object obj)
        {
            try
            {
                Type objType = obj.GetType();

                using (MemoryStream m1 = new MemoryStream())
                {
                    XmlSerializer serializer = new XmlSerializer(objType);
                    serializer.Serialize(m1, obj);
                    m1.Position = 0;
                    return (T)serializer.Deserialize(m1);
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to clone object of type " + obj.GetType().Name + "." + ex.StackTrace);
            }
            return default(T);
        }

        /// <summary>
        /// Serializes a struct with BinaryFormatter into a new byte array. The struct type must be
        /// marked serializable; otherwise the exception is caught and the method returns null.
        /// </summary>
        public static byte[] SerializeValueType<T>(T object1) where T : struct
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(ms, object1);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to serialize object of type " + (typeof(T)).Name + "." + ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// UTF-8 encodes the text, compresses it with GZip and returns Base64. For short input the
        /// result is longer than the original, because GZip always adds a 10-byte header and an
        /// 8-byte trailer. For example, "abc" gives 3 raw bytes but at least 21 compressed bytes.
        /// </summary>
        public static string GZipCompressString(string rawString)
        {
            try
            {
                //convert raw string to byte array
                var rawBytes = Encoding.UTF8.GetBytes(rawString);

                // Same order as the DataTable writer: the GZipStream is disposed first, so ToArray
                // sees the complete compressed data.
                using (var ms = new MemoryStream())
                {
                    using (var cs = new GZipStream(ms, CompressionMode.Compress))
                    {
                        //write raw bytes to memory
                        cs.Write(rawBytes, 0, rawBytes.Length);
                    }

                    //convert compressed memory bytes to string
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to compress string using GZip." + ex.StackTrace);
            }

            return "";
        }

        /// <summary>
        /// Reverses GZipCompressString. An empty result is ambiguous, because it can mean either a
        /// failure or an input that was compressed from an empty string.
        /// </summary>
        public static string GZipDecompressString(string zippedString)
        {
            try
            {
                //convert zippedString into a string of bytes 
                byte[] zippedBytes = Convert.FromBase64String(zippedString);

                using (MemoryStream ms = new MemoryStream(zippedBytes))
                {
                    using (GZipStream cs = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        using (StreamReader sr = new StreamReader(cs, Encoding.UTF8))
                        {
                            // Reads the whole decompressed stream as UTF-8, which matches the
                            // encoding GZipCompressString used.
                            return sr.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error($"Failed to decompress string using GZip." + ex.StackTrace);
            }

            return "";
        }
    }
}
