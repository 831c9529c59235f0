/*
 * Turns an XML string into a T with XmlSerializer, reading through a StringReader that is disposed
 * afterwards.
 */
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// XML 反序列化: 元素名对应类的公有字段
/// </summary>
public class XMlDesSer
{
    public static T XmlDeserialize<T>(string xml)
    {
        XmlSerializer ser = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(xml))
        {
            return (T)ser.Deserialize(reader);
        }
    }
}
