using System.Xml;

namespace Torritix.Tuning.Common.Foundation
{
    /// <summary>
    /// Shared helpers for writing and reading the engine's XML.
    /// </summary>
    public static class TBaseXMLOperator
    {
        /// <summary>
        /// Writes an element holding aValue, as CDATA when aIsCData is true.
        /// </summary>
        public static void WriteNode(XmlWriter aWriter, string aName, string aValue, bool aIsCData)
        {
            aWriter.WriteStartElement(aName);
            if (aIsCData)
                aWriter.WriteCData(aValue);
            else
                aWriter.WriteString(aValue);
            aWriter.WriteEndElement();
        }

        /// <summary>
        /// Moves forward until the reader is on a start element named aName; false when the
        /// document ends first.
        /// </summary>
        public static bool gotoNode(XmlReader aReader, string aName)
        {
            do
            {
                if (aReader.NodeType == XmlNodeType.Element && aReader.Name == aName)
                    return true;
            } while (aReader.Read());
            return false;
        }

        /// <summary>
        /// The text and CDATA of the element the reader is on. The reader is left on that
        /// element's end tag, or on the first child element when the content starts with one
        /// (then "" is returned).
        /// </summary>
        public static string readNodeValue(XmlReader aReader)
        {
            return aReader.ReadString();
        }
    }
}
