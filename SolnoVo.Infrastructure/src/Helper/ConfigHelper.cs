/*
 * Loads and saves settings objects as XML files, and converts objects to and from XML strings,
 * using XmlSerializer. LoadFromFile and SaveToFile rely on DeSerialize and Serialize and store the
 * text as UTF-16 (Encoding.Unicode). XmlSerialize and XmlDeserialize form a separate pair: the
 * first writes indented UTF-8 text without namespace declarations, and the second reads XML from a
 * string.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace SolnoVo.Infrastructure.Helper
{
    public class ConfigHelper
    {
        public static T LoadFromFile<T>(string file)
            where T : new()
        {
            if (!File.Exists(file))
            {
                // A missing file is not an error. For a non-nullable value type T, default(T) is
                // non-null, so its default is returned; for a reference type, a fresh new T() is
                // returned.
                if (default(T) != null)
                {
                    return default(T);
                }
                return new T();
            }

            // The whole file is read as UTF-16 to match SaveToFile. Malformed XML makes the
            // serializer throw InvalidOperationException.
            return DeSerialize<T>(File.ReadAllText(file, Encoding.Unicode));
        }

        public static void SaveToFile<T>(string file, T obj)
        {
            File.WriteAllText(file, Serialize<T>(obj), Encoding.Unicode);
        }

        /// <summary>
        /// 将XML字符串反序列化成Object.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static T XmlDeserialize<T>(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (System.Xml.XmlTextReader xmlTextReader = new System.Xml.XmlTextReader(new System.IO.StringReader(xml)))
            {
                // With no resolver, the reader does not fetch external DTDs or entities that the
                // input refers to.
                xmlTextReader.XmlResolver = null;
                return (T)xmlSerializer.Deserialize(xmlTextReader);
            }
        }

        /// <summary>
        /// 将Model转换成XML字符串
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string XmlSerialize<T>(T obj)
        {
            System.Xml.Serialization.XmlSerializerNamespaces namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
            // An empty prefix and namespace pair suppresses the xsi and xsd declarations
            // XmlSerializer would otherwise add to the root element.
            namespaces.Add("", "");

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte-order mark, so the decoded bytes begin
                // directly with the XML declaration.
                using (System.Xml.XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(memoryStream, new UTF8Encoding(false)))
                {
                    xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T), string.Empty);
                    serializer.Serialize(xmlTextWriter, obj, namespaces);

                    return Encoding.GetEncoding("utf-8").GetString(memoryStream.ToArray());
                }
            }
        }

        /// <summary>
        /// 将Object序列化成XML字符串.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string Serialize<T>(object obj)
        {
            // The serializer is built for T, not for obj's runtime type. The StringWriter reports
            // UTF-16, so the XML declaration says utf-16, which matches the Encoding.Unicode that
            // SaveToFile uses.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (StringWriter stringWriter = new StringWriter(new StringBuilder()))
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add("", "");
                xmlSerializer.Serialize(stringWriter, obj, namespaces);
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// XmlSerializer XML字符串转对象
        /// </summary>
        /// <typeparam name="T" />
        /// <param name="xmlstr">XML字符串</param>
        /// <returns></returns>
        public static T DeSerialize<T>(string xmlstr)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xmlstr))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
