/*
 * Converts plan guide sessions to and from an XML shape of Groups, where each Group holds session
 * fields and a PlanGuides list of PlanGuide elements. The public Write locks the shared writer
 * settings, writes the Groups root and hands each session to a private overload, which hands each
 * plan guide to another; empty values are left out rather than written empty. The public Read
 * finds Groups and passes one XmlReader down through the session, list and plan guide readers,
 * each stopping on its own end tag so the caller's loop resumes there. The readers accept more
 * names than the writers emit, and a malformed enum, number or boolean value throws and ends the
 * whole read.
 */
using System;
using System.Text;
using System.Xml;
using Torritix.Tuning.Common.Foundation;
using Torritix.Tuning.SQLSvr.Business.Common;
using System.IO;
using System.Collections.ObjectModel;
using Torritix.Tuning.Common.Foundation.Utils;

namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    public static class ManagePlanGuideXML
    {
        #region XMLNODECONST
        /// <summary>
        /// Element and attribute names; many are used by both a Write and a Read overload, so
        /// renaming one changes both sides of the format.
        /// </summary>
        private const string XML_Node_Group = "Group";
        private const string XML_Att_name = "Name";
        private const string XML_Node_ConnPro = "ConnectionProfile";
        private const string XML_Node_Database = "Database";
        private const string XML_Node_SessionName = "SessionName";

        private const string XML_Node_PGs = "PlanGuides";
        private const string XML_Node_PG = "PlanGuide";
        private const string XML_Att_ID = "ID";
        private const string XML_Att_section = "Section";
        private const string XML_Node_ScopeObjectName = "ScopeObjName";
        private const string XML_Node_ScopeSchema = "ScopeSchema";
        private const string XML_Node_ScopeBatch = "ScopeBatch";
        private const string XML_Node_ShortScopeBatch = "ShortScopeBatch";
        private const string XML_Node_Statement = "Statement";
        private const string XML_Node_ShortStatement = "ShortStatement";
        /// <summary>
        /// Enabled, IsValid, ValidStatus and Status are attributes of PlanGuide, read while the
        /// reader sits on its start tag.
        /// </summary>
        private const string XML_Att_Enable = "Enabled";
        private const string XML_Att_IsValid = "IsValid";
        private const string XML_Att_ValidateStatus = "ValidStatus";
        private const string XML_Node_PGName = "PlanGuideName";
        private const string XML_Node_BackupExistingPGs = "BackupExistingPGs";
        private const string XML_Node_TargetFileName = "TargetFileName";
        private const string XML_Node_SourceFileName = "SourceFileName";
        private const string XML_Node_ActionForExistingPG = "ActionForExistingPG";
        private const string XML_Node_TargetConnectionProfile = "TargetConnectionProfile";
        private const string XML_Node_TargetDatabase = "TargetDatabase";
        private const string XML_Node_BackupExistingPGsForTarget = "BackupExistingPGsForTarget";
        private const string XML_Node_Groups = "Groups";
        private const string XML_Att_status = "Status";
        private const string XML_Att_backup = "Backup";
        private const string XML_Node_LastModDate = "LastModifiedDate";
        private const string XML_Node_Desc = "Description";
        private const string XML_Node_ErrorMessage = "ErrorMessage";
        private const string XML_Node_TotalPlanGuides = "TotalPlanGuides";
        private const string XML_Node_SQLDisp = "SQL_Disp";
        private const string XML_Node_ScopeType = "ScopeType";
        private const string XML_Node_Parameters = "Parameters";
        private const string XML_Node_Hints = "Hints";
        private const string XML_Node_CreateDate = "CreateDate";
        private const string XML_Node_ModifyDate = "ModifyDate";
        private const string XML_Node_ActualPlan = "ActualPlan";
        private const string XML_Node_ScopeObjectID = "ScopeObjID";
        private const string XML_Node_ScopeObjectType = "ScopeObjType";
        private const string XML_Node_DDLScript = "DDLScript";
        private const string XML_Node_PlanGuideScript = "PlanGuideScript";
        private const string XML_Node_Message = "Message";

        #endregion
        /// <summary>
        /// Writes are serialized on the shared TSQLSvrCommonXml.WriterSettings object. A null
        /// aSessions throws at the foreach; an empty one gives a Groups element with no children.
        /// </summary>
        public static string Write(ObservableCollection<PGSession> aSessions)
        {
            string lReturn;
            lock (TSQLSvrCommonXml.WriterSettings)
            {
                StringBuilder sb = new StringBuilder();
                using (XmlWriter writer = XmlWriter.Create(sb, TSQLSvrCommonXml.WriterSettings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement(XML_Node_Groups);
                    foreach (PGSession aSession in aSessions)
                    {
                        Write(writer, aSession);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                // Taken after the using block has disposed the writer, which flushes its buffered
                // output into sb; reading sb inside the block could miss the closing tags.
                lReturn = sb.ToString();
            }

            return lReturn;
        }

        /// <summary>
        /// Writes one Group element: connection, database and session name first, then the plan
        /// guides, then the target and backup settings, each only when it has a value. The session
        /// reader reads some of these children but has no branch for the backup, file, action and
        /// target elements.
        /// </summary>
        static void Write(XmlWriter _Writer, PGSession aSession)
        {
            _Writer.WriteStartElement(XML_Node_Group);
            // The session ID goes out as the Name attribute of Group, which the session reader
            // maps back to ID.
            if (!String.IsNullOrEmpty(aSession.ID))
            {
                _Writer.WriteAttributeString(XML_Att_name, aSession.ID);
            }
            if (!string.IsNullOrEmpty(aSession.ConnectionProfile))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_ConnPro, aSession.ConnectionProfile, true);
            }
            if (!string.IsNullOrEmpty(aSession.Database))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_Database, aSession.Database, true);
            }

            if (!string.IsNullOrEmpty(aSession.SessionName))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_SessionName, aSession.SessionName, true);
            }

            // PlanGuides is written only when CollectionUtils.HasElement returns true, so a
            // session without plan guides has no PlanGuides element.
            if (CollectionUtils.HasElement(aSession.PlanGuides))
            {
                _Writer.WriteStartElement(XML_Node_PGs);
                foreach (PlanGuide aPG in aSession.PlanGuides)
                {
                    Write(_Writer, aPG);
                }
                _Writer.WriteEndElement();
            }
            if (!string.IsNullOrEmpty(aSession.BackupExistingPGs))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_BackupExistingPGs, aSession.BackupExistingPGs, true);
            }
            if (!string.IsNullOrEmpty(aSession.TargetFileName))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_TargetFileName, aSession.TargetFileName, true);
            }
            if (!string.IsNullOrEmpty(aSession.SourceFileName))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_SourceFileName, aSession.SourceFileName, true);
            }
            // Unknow serves as the no-value marker for the action, so it is never written.
            if (aSession.ActionForExistingPG != TActionForExistPGS.Unknow)
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_ActionForExistingPG, aSession.ActionForExistingPG.ToString(), true);
            }
            if (!string.IsNullOrEmpty(aSession.TargetConnectionProfile))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_TargetConnectionProfile, aSession.TargetConnectionProfile, true);
            }
            if (!string.IsNullOrEmpty(aSession.TargetDatabase))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_TargetDatabase, aSession.TargetDatabase, true);
            }
            if (!string.IsNullOrEmpty(aSession.BackupExistingPGsForTarget))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_BackupExistingPGsForTarget, aSession.BackupExistingPGsForTarget, true);
            }
            _Writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one PlanGuide element with ID, Enabled and Section attributes, then schema,
        /// object name, batch, statement and name child elements, each only when present.
        /// </summary>
        static void Write(XmlWriter _Writer, PlanGuide aPlanGuide)
        {
            _Writer.WriteStartElement(XML_Node_PG);
            if (!String.IsNullOrEmpty(aPlanGuide.ID))
            {
                _Writer.WriteAttributeString(XML_Att_ID, aPlanGuide.ID);
            }

            // Enabled is written as the member name True or False, which the reader's
            // Convert.ToBoolean accepts; None leaves the attribute out.
            if (aPlanGuide.Enable != TPGBoolStatus.None)
            {
                _Writer.WriteAttributeString(XML_Att_Enable, aPlanGuide.Enable.ToString());
            }
            // Section lists the details wanted as comma-separated PlanGuideDetailType values.
            // Object-scoped plan guides also ask for DDLScript, other known scopes ask only for
            // FormatSQL and Plan, and UNKNOW writes no Section.
            if (aPlanGuide.ScopeType != TScopeType.UNKNOW)
            {
                if (aPlanGuide.ScopeType == TScopeType.OBJECT)
                {
                    _Writer.WriteAttributeString(XML_Att_section,
                    String.Format("{0},{1},{2}", PlanGuideDetailType.FormatSQL,
                    PlanGuideDetailType.Plan,
                    PlanGuideDetailType.DDLScript)
                    );
                }
                else
                {
                    _Writer.WriteAttributeString(XML_Att_section,
                String.Format("{0},{1}", PlanGuideDetailType.FormatSQL,
                PlanGuideDetailType.Plan)
                );
                }
            }

            if (!String.IsNullOrEmpty(aPlanGuide.ScopeSchema))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_ScopeSchema, aPlanGuide.ScopeSchema, true);
            }
            if (!String.IsNullOrEmpty(aPlanGuide.ScopeObjectName))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_ScopeObjectName, aPlanGuide.ScopeObjectName, true);
            }

            if (!String.IsNullOrEmpty(aPlanGuide.ScopeBatch))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_ScopeBatch, aPlanGuide.ScopeBatch, true);
            }
            if (!String.IsNullOrEmpty(aPlanGuide.ShortScopeBatch))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_ShortScopeBatch, aPlanGuide.ShortScopeBatch, true);
            }
            if (!String.IsNullOrEmpty(aPlanGuide.QueryText))
            {
                // QueryText travels as Statement and ShortQueryText as ShortStatement; the plan
                // guide reader maps them back to the same properties.
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_Statement, aPlanGuide.QueryText, true);
            }
            if (!String.IsNullOrEmpty(aPlanGuide.ShortQueryText))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_ShortStatement, aPlanGuide.ShortQueryText, true);
            }
            if (!string.IsNullOrEmpty(aPlanGuide.Name))
            {
                TBaseXMLOperator.WriteNode(_Writer, XML_Node_PGName, aPlanGuide.Name, true);
            }

            _Writer.WriteEndElement();
        }

        #region XML read
        /// <summary>
        /// outSessions is null when no Groups element is found; otherwise it holds one session per
        /// Group in document order. The loop ends on the Groups end tag or at the end of input.
        /// </summary>
        public static void Read(string aXML, out ObservableCollection<PGSession> outSessions)
        {
            using (StringReader sr = new StringReader(aXML))
            {
                using (XmlReader reader = XmlReader.Create(sr, TSQLSvrCommonXml.ReaderSettings))
                {
                    if (TBaseXMLOperator.gotoNode(reader, XML_Node_Groups))
                    {
                        // Created only once Groups is found, so an empty Groups yields an empty
                        // collection rather than null.
                        outSessions = new ObservableCollection<PGSession>();
                        do
                        {
                            // Only the Groups end tag stops this loop; the Group end tag where the
                            // session reader stops fails this test and is passed over by the next
                            // Read.
                            if ((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == XML_Node_Groups))
                            {
                                break;
                            }

                            reader.MoveToContent();
                            if (reader.IsStartElement(XML_Node_Group))
                            {
                                PGSession lSession;
                                // Returns with the reader on this Group's end tag or on a
                                // self-closing Group, so the following Read moves past it.
                                Read(reader, out lSession);
                                outSessions.Add(lSession);
                            }
                        } while (reader.Read());
                    }
                    else
                    {
                        outSessions = null;
                    }
                }
            }
        }

        // PlanGuide session
        static void Read(XmlReader reader, out PGSession outSession)
        {
            // Attributes are read when the reader is on the Group start tag; child elements are
            // matched by name and anything unrecognised is skipped. The loop stops at the Group
            // end tag, or after the attributes of a self-closing Group.
            if (TBaseXMLOperator.gotoNode(reader, XML_Node_Group))
            {
                // A new session is built per call; fields with no element in the XML keep the
                // PGSession defaults.
                outSession = new PGSession();
                do
                {
                    // This Group's closing tag ends the session and leaves the reader there for
                    // the Groups loop.
                    if ((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == XML_Node_Group))
                    {
                        break;
                    }

                    reader.MoveToContent();
                    if (reader.IsStartElement(XML_Node_Group))
                    {
                        // Each attribute is visited in turn; unrecognised ones are ignored.
                        while (reader.MoveToNextAttribute())
                        {
                            if (reader.Name == XML_Att_name)
                            {
                                outSession.ID = reader.Value;
                            }
                            else if (reader.Name == XML_Att_status)
                            {
                                // Enum.Parse throws when the value is neither a TSessionStatus
                                // member name nor a number, and Convert.ToInt32 throws on
                                // non-numeric Backup text; either one stops the whole Read.
                                outSession.Status = (TSessionStatus)Enum.Parse(typeof(TSessionStatus),
                                    reader.Value);
                            }
                            else if (reader.Name == XML_Att_backup)
                            {
                                outSession.Backup = Convert.ToInt32(reader.Value);
                            }
                        }
                        // A self-closing Group has no end tag, so the read stops after its attributes.
                        reader.MoveToElement();
                        if (reader.IsEmptyElement)
                        {
                            break;
                        }
                    }
                    else if (reader.IsStartElement(XML_Node_SessionName))
                    {
                        outSession.SessionName = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_LastModDate))
                    {
                        outSession.ModifyTime = TSQLSvrCommonString.EngineTimeToDateTime(TBaseXMLOperator.readNodeValue(reader));
                    }
                    else if (reader.IsStartElement(XML_Node_ConnPro))
                    {
                        outSession.ConnectionProfile = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_Database))
                    {
                        outSession.Database = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_Desc))
                    {
                        outSession.Description = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_ErrorMessage))
                    {
                        outSession.ErrorMessage = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_TotalPlanGuides))
                    {
                        // A non-numeric count makes Convert.ToInt32 throw FormatException.
                        outSession.TotalPlanGuides = Convert.ToInt32(TBaseXMLOperator.readNodeValue(reader));
                    }
                    else if (reader.IsStartElement(XML_Node_PGs))
                    {
                        // The list reader consumes the whole PlanGuides element and its collection
                        // replaces whatever PlanGuides held; a second PlanGuides element would
                        // replace the first.
                        CommonObservableCollection<PlanGuide> lCol;
                        Read(reader, out lCol);
                        outSession.PlanGuides = lCol;
                    }
                } while (reader.Read());
            }
            else
                outSession = null;
        }

        /// <summary>
        /// Reads the PlanGuide children of one PlanGuides element into a new collection, or returns
        /// null when gotoNode finds no PlanGuides element.
        /// </summary>
        static void Read(XmlReader reader, out CommonObservableCollection<PlanGuide> pgList)
        {
            if (TBaseXMLOperator.gotoNode(reader, XML_Node_PGs))
            {
                // Created before any PlanGuide is read, so an empty or self-closing PlanGuides
                // gives an empty collection, not null.
                pgList = new CommonObservableCollection<PlanGuide>();
                do
                {
                    // A self-closing PlanGuides holds nothing and has no end tag.
                    if ((reader.NodeType == XmlNodeType.EndElement || reader.IsEmptyElement) && (reader.Name == XML_Node_PGs))
                    {
                        break;
                    }

                    // MoveToContent skips whitespace and other non-content nodes so the start-tag
                    // test looks at the next element.
                    reader.MoveToContent();
                    if (reader.IsStartElement(XML_Node_PG))
                    {
                        PlanGuide lPG;
                        // Each plan guide reader returns on its own end tag or self-closing tag,
                        // so plan guides are added in document order.
                        Read(reader, out lPG);
                        pgList.Add(lPG);
                    }
                } while (reader.Read());
            }
            else
            {
                pgList = null;
            }
        }

        // PlanGuide
        static void Read(XmlReader reader, out PlanGuide outPlanGuide)
        {
            // Attributes are read on the PlanGuide start tag and known child elements are matched
            // by name; unknown elements are passed over by the loop's Read. Null is returned when
            // gotoNode finds no PlanGuide element.
            if (TBaseXMLOperator.gotoNode(reader, XML_Node_PG))
            {
                outPlanGuide = new PlanGuide();
                do
                {
                    // Reaching this PlanGuide's end tag ends the read and leaves the reader there
                    // for the list loop.
                    if ((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == XML_Node_PG))
                    {
                        break;
                    }

                    reader.MoveToContent();
                    if (reader.IsStartElement(XML_Node_PG))
                    {
                        while (reader.MoveToNextAttribute())
                        {
                            if (reader.Name == XML_Att_ID)
                            {
                                outPlanGuide.ID = reader.Value;
                            }
                            else if (reader.Name == XML_Att_Enable)
                            {
                                // Convert.ToBoolean accepts True or False in any letter case, as
                                // Write emits them; other text throws FormatException.
                                bool aValue = Convert.ToBoolean(reader.Value);
                                if (aValue)
                                {
                                    outPlanGuide.Enable = TPGBoolStatus.True;
                                }
                                else
                                    outPlanGuide.Enable = TPGBoolStatus.False;
                            }
                            else if (reader.Name == XML_Att_IsValid)
                            {
                                // IsValid must name a TPGBoolStatus member or be numeric;
                                // otherwise Enum.Parse throws.
                                outPlanGuide.IsValid = (TPGBoolStatus)Enum.Parse(typeof(TPGBoolStatus), reader.Value);
                            }
                            else if (reader.Name == XML_Att_ValidateStatus)
                            {
                                // ValidStatus and Status both hold TPlanGuideStatus names but fill
                                // different properties.
                                outPlanGuide.ValidteStatus = (TPlanGuideStatus)Enum.Parse(
                                    typeof(TPlanGuideStatus), reader.Value);
                            }
                            else if (reader.Name == XML_Att_status)
                            {
                                outPlanGuide.Status = (TPlanGuideStatus)Enum.Parse(
                                   typeof(TPlanGuideStatus), reader.Value);
                            }
                        }
                        // A self-closing PlanGuide has no end tag, so the read stops after its attributes.
                        reader.MoveToElement();
                        if (reader.IsEmptyElement)
                        {
                            break;
                        }
                    }
                    else if (reader.IsStartElement(XML_Node_PGName))
                    {
                        // Each recognised child sets one property; when the same element appears
                        // twice, the later value wins.
                        outPlanGuide.Name = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_Statement))
                    {
                        outPlanGuide.QueryText = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_ShortStatement))
                    {
                        outPlanGuide.ShortQueryText = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_SQLDisp))
                    {
                        outPlanGuide.SQLDisp = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_ScopeType))
                    {
                        // ScopeType must name a TScopeType member or be numeric.
                        // DetachSameQueryTextPlanGuide later skips plan guides whose value is
                        // OBJECT.
                        outPlanGuide.ScopeType = (TScopeType)
                            Enum.Parse(typeof(TScopeType), TBaseXMLOperator.readNodeValue(reader));
                    }
                    else if (reader.IsStartElement(XML_Node_ScopeBatch))
                    {
                        outPlanGuide.ScopeBatch = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_ShortScopeBatch))
                    {
                        outPlanGuide.ShortScopeBatch = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_Parameters))
                    {
                        outPlanGuide.Parameters = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_Hints))
                    {
                        outPlanGuide.Hints = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_CreateDate))
                    {
                        // Both dates go through the same engine-time conversion as the session's
                        // LastModifiedDate.
                        outPlanGuide.CreateDate = TSQLSvrCommonString.EngineTimeToDateTime(
                            TBaseXMLOperator.readNodeValue(reader));
                    }
                    else if (reader.IsStartElement(XML_Node_ModifyDate))
                    {
                        outPlanGuide.ModfiyDate = TSQLSvrCommonString.EngineTimeToDateTime(
                            TBaseXMLOperator.readNodeValue(reader));
                    }
                    else if (reader.IsStartElement(XML_Node_ActualPlan))
                    {
                        outPlanGuide.PlanXML = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_ScopeObjectName))
                    {
                        outPlanGuide.ScopeObjectName = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_ScopeSchema))
                    {
                        outPlanGuide.ScopeSchema = TBaseXMLOperator.readNodeValue(reader);
                    }

                    else if (reader.IsStartElement(XML_Node_ScopeObjectID))
                    {
                        outPlanGuide.ScopeObjectId = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_ScopeObjectType))
                    {
                        outPlanGuide.ScopeObjectType = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_DDLScript))
                    {
                        // DDLScript fills ScopeObjectScript, not a property of the same name;
                        // Section asks for it only for object-scoped plan guides.
                        outPlanGuide.ScopeObjectScript = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_PlanGuideScript))
                    {
                        outPlanGuide.PlanGuideScript = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_ErrorMessage))
                    {
                        outPlanGuide.ErrorMessage = TBaseXMLOperator.readNodeValue(reader);
                    }
                    else if (reader.IsStartElement(XML_Node_Message))
                    {
                        // Message is the text AddPlanGuidesMessageList copies into a target plan
                        // guide's MessageList.
                        outPlanGuide.Message = TBaseXMLOperator.readNodeValue(reader);
                    }
                } while (reader.Read());
            }
            else
            {
                outPlanGuide = null;
            }
        }
        #endregion
    }
}
