using System.IO;
using System.Xml.Serialization;

namespace TELROLIX
{
    /// <summary>
    /// Turns a save state into XML text and back, for the SaveManagers' PlayerPrefs strings.
    /// </summary>
    public static class SaveHelper
    {
        public static string Serialize<T>(T toSerialize)
        {
            XmlSerializer xml = new XmlSerializer(typeof(T));
            StringWriter writer = new StringWriter();
            xml.Serialize(writer, toSerialize);
            return writer.ToString();
        }

        public static T Deserialize<T>(string toDeserialize)
        {
            XmlSerializer xml = new XmlSerializer(typeof(T));
            StringReader reader = new StringReader(toDeserialize);
            return (T)xml.Deserialize(reader);
        }
    }
}
