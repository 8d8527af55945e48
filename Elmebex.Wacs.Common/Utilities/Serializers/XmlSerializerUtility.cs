using System.IO;
using System.Xml.Serialization;

namespace Elmebex.Wacs.Common.Utilities.Serializers
{
    /// <summary>
    /// Writes an object to an XML file and reads it back with XmlSerializer.
    /// </summary>
    public static class XmlSerializerUtility
    {
        public static void Serialize<T>(T value, string path)
        {
            using (var writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
            }
        }

        public static T Deserialize<T>(string path)
        {
            using (var reader = new StreamReader(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
