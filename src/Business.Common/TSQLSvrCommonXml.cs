using System.Xml;

namespace Torritix.Tuning.SQLSvr.Business.Common
{
    /// <summary>
    /// Settings shared by the XML written to and read from the engine.
    /// </summary>
    public static class TSQLSvrCommonXml
    {
        /// <summary>
        /// No XML declaration: the text is placed inside a Command element.
        /// </summary>
        public static readonly XmlWriterSettings WriterSettings = new XmlWriterSettings { OmitXmlDeclaration = true };

        /// <summary>
        /// Whitespace between elements is skipped, so the read loops meet the end tags.
        /// </summary>
        public static readonly XmlReaderSettings ReaderSettings = new XmlReaderSettings { IgnoreWhitespace = true };
    }
}
