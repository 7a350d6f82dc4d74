/*
 * Generic static helpers that move an object of type T through .NET serializers: a binary round
 * trip in memory gives a deep copy, and XmlSerializer turns the object into an XML file or string
 * and back. The methods share no state and can be called in any order, though SaveToXmlFile pairs
 * with LoadFromXmlFile and SerializeToXmlString pairs with DeserializeXmlString. Exceptions from
 * the file system or serializers are not caught and reach the caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

using System.Runtime.Serialization.Formatters.Binary;

namespace Fenrerix
{
    public class Helper<T>
    {
        /// <summary>
        /// Make a deep copy of an object
        /// </summary>
        /// <param name="obj">Object to copy</param>
        public static T Clone(T obj)
        {
            T data = default(T);
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream strm = new MemoryStream();
            // BinaryFormatter needs T and everything it references to be marked serializable, or
            // this throws.
            formatter.Serialize(strm, obj);
            strm.Flush();
            // The stream must be rewound after writing, or Deserialize would start reading at the
            // end and fail.
            strm.Position = 0;
            data = (T)formatter.Deserialize(strm);

            return data;
        }

        /// <summary>
        /// Load an object from an Xml file
        /// </summary>
        public static T LoadFromXmlFile(string pathname)
        {
            T obj = default(T);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            FileStream fileStream = null;

            try
            {
                fileStream = new FileStream(pathname, FileMode.Open);
                XmlTextReader reader = new XmlTextReader(fileStream);
                // Clearing the resolver keeps the reader from fetching DTDs or external entities
                // that the file refers to.
                reader.XmlResolver = null;

                obj = (T)serializer.Deserialize(reader);
            }
            finally
            {
                // The stream is closed whether or not deserialization throws; any exception still
                // propagates.
                if (fileStream != null) fileStream.Close();
            }


            return obj;
        }

        /// <summary>
        /// Save an object to an Xml file
        /// </summary>
        public static void SaveToXmlFile(T obj, string pathname)
        {
            FileStream fileStream = null;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                string directoryName = Directory.GetParent(pathname).ToString();

                // The parent folder is created first because FileMode.Create fails when the folder
                // is missing.
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }

                // FileMode.Create overwrites an existing file rather than appending to it.
                fileStream = new FileStream(pathname, FileMode.Create);
                serializer.Serialize(fileStream, obj);
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
            }
        }

        /// <summary>
        /// Deserialize a string into an object
        /// </summary>
        public static T DeserializeXmlString(string xmlString)
        {
            TextWriter tw = null;
            T obj = default(T);

            try
            {
                MemoryStream strm = new MemoryStream();
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // StreamWriter writes UTF-8 by default; the flush and rewind that follow make the
                // serializer read the whole text from the start.
                tw = new StreamWriter(strm);
                tw.Write(xmlString);
                tw.Flush();
                strm.Position = 0;

                obj = (T)serializer.Deserialize(strm);
            }
            finally
            {
                // Closing the writer also closes the memory stream beneath it.
                if (tw != null) tw.Close();
            }

            return obj;
        }

        /// <summary>
        /// Serialize an object into a string
        /// </summary>
        public static string SerializeToXmlString(T objectToSerialize)
        {
            string xmlString = null;
            UTF8Encoding encoding = new UTF8Encoding();
            MemoryStream strm = new MemoryStream();
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            serializer.Serialize(strm, objectToSerialize);
            // ToArray copies the whole buffer whatever the stream position, and the bytes are
            // decoded as UTF-8.
            xmlString = encoding.GetString(strm.ToArray());
            return xmlString;

        }
    }
}
