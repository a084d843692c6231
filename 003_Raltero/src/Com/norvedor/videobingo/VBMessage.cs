using System.Xml.Serialization;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Class to read xml file into C# class instance
    /// </summary>
    [System.Serializable]
    [XmlRoot (ElementName="VBMessageList")]
    public class VBMessageList
    {
        /// <summary>
        /// Each VBMessage element under VBMessageList becomes one entry.
        /// </summary>
        [XmlElement (ElementName="VBMessage")]
        public VBMessages[] MessageList;
    }

    public class VBMessages
    {
        /// <summary>
        /// Defaults to empty text when the element is missing from the XML.
        /// </summary>
        [XmlElement (ElementName="Key")]
        public string Key = "";

        [XmlElement (ElementName="Value")]
        public string Value = "";
    }
}
