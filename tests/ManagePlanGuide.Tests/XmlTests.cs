/*
 * Checks the XML written for and read from the engine. A session is written, wrapped in a command
 * and parsed, which checks that the result is well-formed and shows which attributes and elements
 * appear. The same text is then read back. The file also reads an indented reply that fills every
 * session and guide field, checks that self-closing elements keep the reader aligned, and checks
 * the result for a reply with no Groups and for a bad attribute value.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide;
using Xunit;

namespace ManagePlanGuide.Tests
{
    public class XmlTests
    {
        [Fact]
        public void Write_InsideCommand_IsWellFormedAndReadsBack()
        {
            PGSession lSession = new PGSession { ID = "S1", Database = "Sales" };
            // The "<" in the query text checks that the text survives writing and reading. The
            // second guide keeps its defaults, to show which attributes are left out.
            lSession.PlanGuides.Add(new PlanGuide { ID = "1", Name = "pg1", Enable = TPGBoolStatus.True, ScopeType = TScopeType.OBJECT, QueryText = "select 1 where a < 2" });
            lSession.PlanGuides.Add(new PlanGuide { ID = "2", Name = "pg2" });

            string lXml = ManagePlanGuideXML.Write(new ObservableCollection<PGSession> { lSession });
            // XElement.Parse throws if the wrapped text is not well-formed XML.
            XElement lCommand = XElement.Parse(ManagePlanGuideUtil.AttachtoXMLCommand(ManagePlanGuideCommand.PGListPlanGuides, lXml));

            Assert.Equal("PGListPlanGuides", (string)lCommand.Attribute("Name"));
            XElement lGroup = lCommand.Element("Groups").Element("Group");
            Assert.Equal("S1", (string)lGroup.Attribute("Name"));
            // ConnectionProfile and ActionForExistingPG are not written when they are unset.
            Assert.Null(lGroup.Element("ConnectionProfile"));
            Assert.Null(lGroup.Element("ActionForExistingPG"));
            XElement[] lPGs = lGroup.Element("PlanGuides").Elements("PlanGuide").ToArray();
            // Enabled and Section are written for the first guide only, and are absent on the
            // guide with defaults.
            Assert.Equal("True", (string)lPGs[0].Attribute("Enabled"));
            Assert.Equal("FormatSQL,Plan,DDLScript", (string)lPGs[0].Attribute("Section"));
            Assert.Null(lPGs[1].Attribute("Enabled"));
            Assert.Null(lPGs[1].Attribute("Section"));

            // The Write output is read back without the Command wrapper.
            ManagePlanGuideXML.Read(lXml, out ObservableCollection<PGSession> lRead);
            Assert.Equal("Sales", lRead[0].Database);
            Assert.Equal("select 1 where a < 2", lRead[0].PlanGuides[0].QueryText);
            Assert.Equal(TPGBoolStatus.True, lRead[0].PlanGuides[0].Enable);
            Assert.Equal("pg2", lRead[0].PlanGuides[1].Name);

            // Given the command name as a string instead of the enum value, the expected result is
            // "".
            Assert.Equal("", ManagePlanGuideUtil.AttachtoXMLCommand("PGListPlanGuides", lXml));
        }

        /// <summary>
        /// The reply is indented, so reading depends on whitespace being skipped. The first group
        /// fills every field that is read, and the second group holds only SessionName.
        /// </summary>
        private const string Reply = @"<Reply>
  <Groups>
    <Group Name=""S1"" Status=""Success"" Backup=""1"">
      <SessionName>Sales</SessionName>
      <LastModifiedDate>2026-01-02 03:04:05</LastModifiedDate>
      <ConnectionProfile>Prod</ConnectionProfile>
      <PlanGuides>
        <PlanGuide ID=""7"" Enabled=""False"" IsValid=""False"" ValidStatus=""ValidError"" Status=""Disabled"">
          <PlanGuideName>pg1</PlanGuideName>
          <Statement><![CDATA[select 1 where a < 2]]></Statement>
          <ShortStatement>ss</ShortStatement>
          <SQL_Disp>sd</SQL_Disp>
          <ScopeType>SQL</ScopeType>
          <ScopeBatch>sb</ScopeBatch>
          <ShortScopeBatch>ssb</ShortScopeBatch>
          <Parameters>p</Parameters>
          <Hints>h</Hints>
          <CreateDate>2026-01-01 10:00:00</CreateDate>
          <ModifyDate>2026-01-01 11:00:00</ModifyDate>
          <ActualPlan>ap</ActualPlan>
          <ScopeObjName>son</ScopeObjName>
          <ScopeSchema>sch</ScopeSchema>
          <ScopeObjID>sid</ScopeObjID>
          <ScopeObjType>st</ScopeObjType>
          <DDLScript>ddl</DDLScript>
          <PlanGuideScript>pgs</PlanGuideScript>
          <ErrorMessage>pe</ErrorMessage>
          <Message>bad hint</Message>
        </PlanGuide>
        <PlanGuide ID=""8"" Enabled=""True"">
          <PlanGuideName>pg2</PlanGuideName>
        </PlanGuide>
      </PlanGuides>
      <Database>SalesDb</Database>
      <Description>d</Description>
      <ErrorMessage>e</ErrorMessage>
      <TotalPlanGuides>2</TotalPlanGuides>
    </Group>
    <Group Name=""S2"">
      <SessionName>Other</SessionName>
    </Group>
  </Groups>
</Reply>";

        [Fact]
        public void Read_IndentedReply_FillsSessionsAndPlanGuides()
        {
            ManagePlanGuideXML.Read(Reply, out ObservableCollection<PGSession> lSessions);

            Assert.Equal(2, lSessions.Count);
            PGSession s = lSessions[0];
            Assert.Equal(("S1", TSessionStatus.Success, 1, "Sales"), (s.ID, s.Status, s.Backup, s.SessionName));
            // The LastModifiedDate text is expected to arrive as ModifyTime.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), s.ModifyTime);
            Assert.Equal(("Prod", "SalesDb", "d", "e", 2), (s.ConnectionProfile, s.Database, s.Description, s.ErrorMessage, s.TotalPlanGuides));
            Assert.Equal("Other", lSessions[1].SessionName);

            Assert.Equal(2, s.PlanGuides.Count);
            PlanGuide p = s.PlanGuides[0];
            // The ValidStatus attribute lands in ValidteStatus, and the Status attribute lands in
            // Status.
            Assert.Equal(("7", TPGBoolStatus.False, TPGBoolStatus.False, TPlanGuideStatus.ValidError, TPlanGuideStatus.Disabled),
                (p.ID, p.Enable, p.IsValid, p.ValidteStatus, p.Status));
            // The CDATA Statement becomes QueryText, and SQL_Disp becomes SQLDisp.
            Assert.Equal(("pg1", "select 1 where a < 2", "ss", "sd", TScopeType.SQL), (p.Name, p.QueryText, p.ShortQueryText, p.SQLDisp, p.ScopeType));
            // ActualPlan becomes PlanXML.
            Assert.Equal(("sb", "ssb", "p", "h", "ap"), (p.ScopeBatch, p.ShortScopeBatch, p.Parameters, p.Hints, p.PlanXML));
            Assert.Equal((new DateTime(2026, 1, 1, 10, 0, 0), new DateTime(2026, 1, 1, 11, 0, 0)), (p.CreateDate, p.ModfiyDate));
            // ScopeObjName, ScopeObjID and ScopeObjType fill ScopeObjectName, ScopeObjectId and
            // ScopeObjectType. DDLScript fills ScopeObjectScript.
            Assert.Equal(("son", "sch", "sid", "st", "ddl"), (p.ScopeObjectName, p.ScopeSchema, p.ScopeObjectId, p.ScopeObjectType, p.ScopeObjectScript));
            Assert.Equal(("pgs", "pe", "bad hint"), (p.PlanGuideScript, p.ErrorMessage, p.Message));
            Assert.Equal(("8", TPGBoolStatus.True, "pg2"), (s.PlanGuides[1].ID, s.PlanGuides[1].Enable, s.PlanGuides[1].Name));

            // Self-closing elements end where they stand and take nothing from the ones after them.
            ManagePlanGuideXML.Read("<Groups><Group Name=\"S0\"/><Group Name=\"S1\"><PlanGuides/></Group>" +
                "<Group Name=\"S2\"><PlanGuides><PlanGuide ID=\"1\"/><PlanGuide ID=\"2\"/></PlanGuides></Group></Groups>", out lSessions);
            // All three groups are expected: S1 has an empty guide list, and both guides belong to
            // S2.
            Assert.Equal(new[] { "S0", "S1", "S2" }, lSessions.Select(x => x.ID));
            Assert.Empty(lSessions[1].PlanGuides);
            Assert.Equal(new[] { "1", "2" }, lSessions[2].PlanGuides.Select(x => x.ID));
        }

        [Fact]
        public void Read_NoGroups_GivesNull_AndBadAttributeThrows()
        {
            // With no Groups element the output is null, not an empty collection.
            ManagePlanGuideXML.Read("<Reply><Done/></Reply>", out ObservableCollection<PGSession> lSessions);
            Assert.Null(lSessions);

            // "1" is not accepted as an Enabled value, and a FormatException is expected.
            Assert.Throws<FormatException>(() => ManagePlanGuideXML.Read(
                "<Groups><Group><PlanGuides><PlanGuide Enabled=\"1\"/></PlanGuides></Group></Groups>", out _));
        }
    }
}
