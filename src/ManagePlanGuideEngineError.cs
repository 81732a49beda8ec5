/*
 * Turns a reply string from the backend into an exception object that describes a backend error.
 * GetError first does a quick text check for an Error start tag and only then parses the XML. It
 * collects the type attribute and the Class, Module, Method and Message values that follow the
 * Error element, and returns null when no element named exactly Error is found.
 */
using System;
using System.IO;
using System.Xml;
using Torritix.Tuning.Common.Foundation;

namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    /// <summary>
    /// Represents all information about the error thrown by the backend.
    /// </summary>
    public class ManagePlanGuideEngineError : Exception
    {
        /// <summary>
        /// Element and attribute names compared with reader.Name; the comparison is case-sensitive,
        /// so "error" or "ERROR" never match.
        /// </summary>
        protected const string C_Error = "Error";
        /// <summary>
        /// Used only as a substring test before parsing; it also matches longer names that begin
        /// with it, such as ErrorMessage, in which case the XML is parsed but GetError still
        /// returns null.
        /// </summary>
        protected const string StartOfErrorNode = "<Error";
        protected const string C_Errtype = "type";
        protected const string C_ErrModule = "Module";
        protected const string C_ErrClass = "Class";
        protected const string C_ErrMethod = "Method";
        protected const string C_ErrMessage = "Message";

        private string FType;
        private string FClass;
        private string FMethod;
        private string FModule;
        private string FMessage;

        public string Type
        {
            get { return FType; }
        }//Type

        /// <summary>
        /// Replaces the base Exception message with the text GetError stored; an instance built any
        /// other way has a null message.
        /// </summary>
        public override string Message
        {
            get { return FMessage; }
        }//message


        /// <summary>
        /// A null aXML throws NullReferenceException at the Contains call; text without the start
        /// tag returns null without any parsing.
        /// </summary>
        public static ManagePlanGuideEngineError GetError(string aXML)
        {
            string lType = "";
            string lClass = "";
            string lMethod = "";
            string lModule = "";
            string lMessage = "";
            bool IsError = false;
            if (aXML.Contains(ManagePlanGuideEngineError.StartOfErrorNode))
            {
                using (StringReader lSR = new StringReader(aXML))
                {
                    using (XmlReader lReader = XmlReader.Create(lSR))
                    {
                        lReader.MoveToContent();
                        do
                        {
                            if (lReader.NodeType == XmlNodeType.Element)
                            {
                                // The type attribute is read while the reader is still on the
                                // Error element; the element's own value is taken as the message.
                                if (lReader.Name == ManagePlanGuideEngineError.C_Error)
                                {
                                    IsError = true;
                                    lType = lReader.GetAttribute(C_Errtype);
                                    // A later Message element overwrites this value, so a Message
                                    // child wins over the Error element's own text.
                                    lMessage = TBaseXMLOperator.readNodeValue(lReader);
                                }

                                // Once IsError is set, every later element in the document is
                                // checked, not only children of Error; the Error element itself
                                // matches none of these names and falls through.
                                if (IsError)
                                {
                                    if (lReader.Name == ManagePlanGuideEngineError.C_ErrClass)
                                    {
                                        lClass = TBaseXMLOperator.readNodeValue(lReader);
                                    }
                                    else if (lReader.Name == ManagePlanGuideEngineError.C_ErrMethod)
                                    {
                                        lMethod = TBaseXMLOperator.readNodeValue(lReader);
                                    }
                                    else
                                        if (lReader.Name == ManagePlanGuideEngineError.C_ErrModule)
                                    {
                                        lModule = TBaseXMLOperator.readNodeValue(lReader);
                                    }
                                    else
                                        if (lReader.Name == ManagePlanGuideEngineError.C_ErrMessage)
                                    {
                                        lMessage = TBaseXMLOperator.readNodeValue(lReader);
                                    }
                                }
                            }
                        } while (lReader.Read());
                    }
                }
            }

            if (IsError)
            {
                // Source joins the parts in class, module, method order: Class C, Module M, Method
                // F give "C.M.F", and a missing module gives "C..F".
                return new ManagePlanGuideEngineError()
                {
                    FType = lType,
                    FClass = lClass,
                    FMethod = lMethod,
                    FModule=lModule,
                    FMessage = lMessage,
                    Source = lClass + '.'+ lModule + '.' + lMethod
                };
            }

            return null;
        }
    }//ManagePlanGuideEngineError
}
