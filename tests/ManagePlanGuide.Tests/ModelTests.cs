/*
 * Checks the behaviour of the PGSession and PlanGuide models and of the command structure. It
 * covers what Clone copies and what it resets, what Merge takes from the incoming object, and what
 * equality compares. It also covers which change notices are raised and in what order, the
 * disabled and invalid counts, how IsOutOfDate closes a running progress, and the ordering of
 * command identifiers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torritix.Tuning.Common.Business;
using Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide;
using Xunit;

namespace ManagePlanGuide.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// The handler keeps adding to the returned list after the method returns, so a test can
        /// clear it and keep watching.
        /// </summary>
        private static List<string> Changes(INotifyPropertyChanged aModel)
        {
            List<string> lNames = new List<string>();
            aModel.PropertyChanged += (s, e) => lNames.Add(e.PropertyName);
            return lNames;
        }

        [Fact]
        public void PGSession_CloneMergeEquals()
        {
            // Backup and DisplayDatabase are set only to show that Clone does not carry them: the
            // clone has -1 and null.
            PGSession lSession = new PGSession { ID = "S1", SessionName = "n", Status = TSessionStatus.Success, Backup = 1, DisplayDatabase = "dd" };
            lSession.PlanGuides.Add(new PlanGuide { Name = "a" });

            PGSession lClone = lSession.Clone();
            Assert.Equal(("S1", "n", TSessionStatus.Success), (lClone.ID, lClone.SessionName, lClone.Status));
            Assert.Equal((-1, null), (lClone.Backup, lClone.DisplayDatabase));
            Assert.NotSame(lSession.PlanGuides, lClone.PlanGuides);
            Assert.NotSame(lSession.PlanGuides[0], lClone.PlanGuides[0]);
            // The sessions are still equal even though their Backup values differ.
            Assert.Equal(lSession, lClone);
            Assert.NotEqual(lSession, new PGSession { ID = "S2" });

            List<string> lChanges = Changes(lClone);
            // The incoming session has no ID, and S1 is expected to stay. Notices are expected for
            // SessionName and then Status, in that order.
            lClone.Merge(new PGSession { SessionName = "m", Status = TSessionStatus.Failed });
            Assert.Equal(("S1", "m", TSessionStatus.Failed), (lClone.ID, lClone.SessionName, lClone.Status));
            Assert.Equal(new[] { "SessionName", "Status" }, lChanges);

            lChanges.Clear();
            // An empty incoming session changes nothing: its default Status does not replace
            // Failed, and no notices are raised.
            lClone.Merge(new PGSession());
            Assert.Equal(TSessionStatus.Failed, lClone.Status);
            Assert.Empty(lChanges);
        }

        [Fact]
        public void PlanGuide_CloneMergeEquals()
        {
            PlanGuide lPG = new PlanGuide { ID = "1", Name = "a", PlanXML = "x", Message = "m", Status = TPlanGuideStatus.Enabled, ScopeType = TScopeType.SQL, IsValid = TPGBoolStatus.True };
            // The message is added so the test can show that Clone leaves MessageList empty.
            lPG.MessageList.Add(new PlanGuideMessage { Message = "m" });

            PlanGuide lClone = lPG.Clone();
            Assert.Equal(("1", "x", "m", TPlanGuideStatus.Enabled, TScopeType.SQL), (lClone.ID, lClone.PlanXML, lClone.Message, lClone.Status, lClone.ScopeType));
            Assert.Empty(lClone.MessageList);
            // Guides with the same Name are expected to be equal even when their IDs differ, and
            // guides with different names are not equal even when their IDs match.
            Assert.Equal(lPG, new PlanGuide { ID = "2", Name = "a" });
            Assert.NotEqual(lPG, new PlanGuide { ID = "1", Name = "b" });

            // An empty Message, the default Status and the default ScopeType do not overwrite the
            // values already there, and IsValid False does not replace True. Hints "h" is taken.
            lClone.Merge(new PlanGuide { Message = "", Hints = "h", IsValid = TPGBoolStatus.False });
            Assert.Equal(("m", TPlanGuideStatus.Enabled, TScopeType.SQL, "h", TPGBoolStatus.True),
                (lClone.Message, lClone.Status, lClone.ScopeType, lClone.Hints, lClone.IsValid));
            // A non-empty Message and a non-default Status do replace the current values.
            lClone.Merge(new PlanGuide { Message = "n", Status = TPlanGuideStatus.Disabled });
            Assert.Equal(("n", TPlanGuideStatus.Disabled), (lClone.Message, lClone.Status));
        }

        [Fact]
        public void ChangeNotices_OnlyOnRealChange()
        {
            PlanGuide lPG = new PlanGuide();
            List<string> lChanges = Changes(lPG);
            lPG.Message = "a" + Environment.NewLine + "b\rc";
            // The second assignment has the same value, so no further notice is raised.
            // MessageWithoutWordWrap is notified before Message.
            lPG.Message = "a" + Environment.NewLine + "b\rc";
            Assert.Equal("a   b c", lPG.MessageWithoutWordWrap);
            Assert.Equal(new[] { "MessageWithoutWordWrap", "Message" }, lChanges);

            PGSession lSession = new PGSession();
            lChanges = Changes(lSession);
            lSession.DisplayDatabase = "d";
            // Assigning -1 to TotalPlanGuides on a new session is expected to raise no notice.
            lSession.TotalPlanGuides = -1;
            Assert.Equal(new[] { "DisplayDatabase" }, lChanges);
        }

        [Fact]
        public void Counts_DisabledAndInvalid_LeaveNoneOut()
        {
            PGSession lSession = new PGSession();
            lSession.PlanGuides.Add(new PlanGuide { Name = "a", Enable = TPGBoolStatus.False, IsValid = TPGBoolStatus.False });
            lSession.PlanGuides.Add(new PlanGuide { Name = "b", Enable = TPGBoolStatus.False, IsValid = TPGBoolStatus.True });
            // Guide c keeps its default Enable and IsValid, so it is counted neither as disabled
            // nor as invalid: disabled is 2 (a and b) and invalid is 1 (a).
            lSession.PlanGuides.Add(new PlanGuide { Name = "c" });

            Assert.Equal(2, lSession.NumberOfDisabledPlanGuides());
            Assert.Equal(1, lSession.NumberOfInvalidPlanGuides());
            // A null session throws ArgumentNullException instead of giving 0.
            Assert.Throws<ArgumentNullException>(() => ((PGSession)null).NumberOfDisabledPlanGuides());
        }

        /// <summary>
        /// Counts how many times completion is sent, so the test can prove it happens exactly once.
        /// </summary>
        private class CountingProgress : TCommandProgress
        {
            public int Sent;

            public override void SendCompletedProgress(object aResult)
            {
                Sent++;
                base.SendCompletedProgress(aResult);
            }
        }

        [Fact]
        public void CommandStructure_OutOfDateClosesRunningProgressOnce()
        {
            // Setting IsProgress marks the progress as running. The sequence true, true, false,
            // true is expected to send completion once in total.
            CountingProgress lProgress = new CountingProgress { IsProgress = true };
            ManagePlanGuideCommandStructure lCommand = new ManagePlanGuideCommandStructure { CommandProgress = lProgress };
            lCommand.IsOutOfDate = true;
            lCommand.IsOutOfDate = true;
            lCommand.IsOutOfDate = false;
            lCommand.IsOutOfDate = true;
            Assert.True(lProgress.IsCompleted);
            Assert.Equal(1, lProgress.Sent);

            // A progress that is not running is left open. A command with no progress is set out
            // of date without an exception.
            CountingProgress lIdle = new CountingProgress();
            new ManagePlanGuideCommandStructure { CommandProgress = lIdle }.IsOutOfDate = true;
            new ManagePlanGuideCommandStructure().IsOutOfDate = true;
            Assert.False(lIdle.IsCompleted);
        }

        [Fact]
        public void CommandStructure_IdentifiersUniqueAndGrowing()
        {
            // Each identifier is expected to be strictly greater than the one before it over
            // 100000 new commands, which also makes all of them unique.
            long[] lIds = Enumerable.Range(0, 100000).Select(i => new ManagePlanGuideCommandStructure().Identifier).ToArray();
            Assert.All(lIds.Zip(lIds.Skip(1)), pair => Assert.True(pair.Second > pair.First));
        }
    }
}
