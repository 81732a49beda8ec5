/*
 * Checks ManagePlanGuideUtil on sessions built by a small helper. The tests cover merging guides,
 * appending guides, removing guides and adding messages, all matched by guide equality. They also
 * cover picking out other guides that share a query text, routing each command to keys and a
 * Processing value, and flattening text with TransForm.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide;
using Xunit;

namespace ManagePlanGuide.Tests
{
    public class UtilTests
    {
        /// <summary>
        /// The session always has ID "S1", and its guides keep the order in which they are passed.
        /// </summary>
        private static PGSession Session(params PlanGuide[] aPlanGuides)
        {
            PGSession lSession = new PGSession { ID = "S1" };
            foreach (PlanGuide lPG in aPlanGuides)
                lSession.PlanGuides.Add(lPG);
            return lSession;
        }

        [Fact]
        public void AddOrMergePlanGuides_MergesEqualAndAppendsNew()
        {
            PlanGuide lShown = new PlanGuide { Name = "a", QueryText = "q" };
            PGSession lTarget = Session(lShown);
            // Guide "a" matches by name and is merged into the instance already in the list. It
            // takes Status Enabled and keeps QueryText "q". Guide "b" is new, so it is appended.
            ManagePlanGuideUtil.AddOrMergePlanGuides(lTarget, Session(new PlanGuide { Name = "a", Status = TPlanGuideStatus.Enabled }, new PlanGuide { Name = "b" }));

            Assert.Equal(new[] { "a", "b" }, lTarget.PlanGuides.Select(pg => pg.Name));
            Assert.Same(lShown, lTarget.PlanGuides[0]);
            Assert.Equal((TPlanGuideStatus.Enabled, "q"), (lShown.Status, lShown.QueryText));

            // In the collection overload, the existing "b" takes Hints "h" and "c" is appended,
            // which gives 3 guides.
            ManagePlanGuideUtil.AddOrMergePlanGuides(lTarget.PlanGuides, new PlanGuide { Name = "b", Hints = "h" });
            ManagePlanGuideUtil.AddOrMergePlanGuides(lTarget.PlanGuides, new PlanGuide { Name = "c" });
            Assert.Equal(3, lTarget.PlanGuides.Count);
            Assert.Equal("h", lTarget.PlanGuides[1].Hints);

            // A null source session leaves the target as it was.
            ManagePlanGuideUtil.AddOrMergePlanGuides(lTarget, (PGSession)null);
            Assert.Equal(3, lTarget.PlanGuides.Count);
        }

        [Fact]
        public void RemovePlanGuides_RemovesEqualInstances()
        {
            PGSession lTarget = Session(new PlanGuide { Name = "a" }, new PlanGuide { Name = "b" });
            // A different instance that has the same name still removes "a".
            ManagePlanGuideUtil.RemovePlanGuides(lTarget, Session(new PlanGuide { Name = "a" }));
            Assert.Equal("b", Assert.Single(lTarget.PlanGuides).Name);
        }

        [Fact]
        public void AddPlanGuidesMessageList_InsertsNewestFirst_SkipsEmpty()
        {
            PGSession lTarget = Session(new PlanGuide { Name = "a" }, new PlanGuide { Name = "b" });
            ManagePlanGuideUtil.AddPlanGuidesMessageList(lTarget, Session(new PlanGuide { Name = "a", Message = "old" }));
            // The newer message is expected first, so each message goes in at the front and
            // carries the guide's Status. An empty Message adds nothing to "b".
            ManagePlanGuideUtil.AddPlanGuidesMessageList(lTarget, Session(
                new PlanGuide { Name = "a", Message = "new", Status = TPlanGuideStatus.EnError }, new PlanGuide { Name = "b", Message = "" }));

            Assert.Equal(new[] { "new", "old" }, lTarget.PlanGuides[0].MessageList.Select(m => m.Message));
            Assert.Equal(TPlanGuideStatus.EnError, lTarget.PlanGuides[0].MessageList[0].Status);
            Assert.Empty(lTarget.PlanGuides[1].MessageList);
        }

        [Fact]
        public void DetachSameQueryTextPlanGuide_KeepsUnselectedBatchGuidesWithSameText()
        {
            PlanGuide lSelected = new PlanGuide { Name = "a", QueryText = "q" };
            PGSession lSource = Session(lSelected,
                new PlanGuide { Name = "b", QueryText = "q" },
                new PlanGuide { Name = "c", QueryText = "q", ScopeBatch = "q" },
                new PlanGuide { Name = "d", QueryText = "q", ScopeBatch = "other batch" },
                new PlanGuide { Name = "e", QueryText = "q", ScopeType = TScopeType.OBJECT },
                new PlanGuide { Name = "f", QueryText = "other" });

            // Of the guides other than the selected "a", only "b" and "c" are expected. "d" has a
            // different scope batch, "e" has OBJECT scope, and "f" has a different query text.
            ObservableCollection<PlanGuide> lResult = ManagePlanGuideUtil.DetachSameQueryTextPlanGuide(
                new ObservableCollection<PlanGuide> { lSelected }, lSource);

            Assert.Equal(new[] { "b", "c" }, lResult.Select(pg => pg.Name));
        }

        [Fact]
        public void CommandRouting()
        {
            PGSession lSession = new PGSession { ID = "S1" };
            // The list command checks the session's ID. PGNewSession and CheckCanClose check no
            // keys and accept a null session.
            Assert.Equal(new[] { "S1" }, ManagePlanGuideUtil.GetKeysToCheck(ManagePlanGuideCommand.PGListPlanGuides, lSession));
            Assert.Empty(ManagePlanGuideUtil.GetKeysToCheck(ManagePlanGuideCommand.PGNewSession, null));
            Assert.Empty(ManagePlanGuideUtil.GetKeysToCheck(ManagePlanGuideCommand.CheckCanClose, null));

            // This list must follow the declaration order of ManagePlanGuideCommand, because every
            // enum value is mapped and compared position by position.
            Processing[] lExpected =
            {
                Processing.CreatePGSession, Processing.DeletePG, Processing.DeletePGSession, Processing.EnablePG,
                Processing.DisablePG, Processing.ListPlanGuides, Processing.ModifySession, Processing.ValidatePG,
                Processing.ExportPG, Processing.ImportPG, Processing.MigratePG, Processing.PGGetPlanGuideObjDLLScript,
                Processing.CheckCanClose
            };
            Assert.Equal(lExpected, Enum.GetValues<ManagePlanGuideCommand>().Select(ManagePlanGuideUtil.PGCommandToProcessing));
        }

        [Fact]
        public void TransForm_TrimsCutsAndFlattens()
        {
            // The text is trimmed, and then each \r and \n becomes a space, so "a\r\nb" gives "a
            // b". 300 characters are cut to 250, and null stays null.
            Assert.Equal("a  b", ManagePlanGuideUtil.TransForm("  a\r\nb \n"));
            Assert.Equal(new string('x', 250), ManagePlanGuideUtil.TransForm(new string('x', 300)));
            Assert.Null(ManagePlanGuideUtil.TransForm(null));
        }
    }
}
