/*
 * Static helpers used around plan guide commands. They wrap an XML payload in a Command element
 * and shorten text to one display line. They detect backend error replies through
 * ManagePlanGuideEngineError and keep a target session's plan guides in step with those of another
 * session. They also map a command to the session keys to check and to a Processing value. Plan
 * guides are matched through PlanGuide equality via IndexOf, Equals, Contains and Remove, with no
 * separate key comparison here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.Tuning.SQLSvr.Business.Common;
using Torritix.Tuning.Common.Foundation;
using Torritix.Tuning.Common.Foundation.Utils;
using System.Collections.ObjectModel;

namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    public static class ManagePlanGuideUtil
    {
        /// <summary>
        /// Returns an empty string when aCommand is not a ManagePlanGuideCommand. aXML is inserted
        /// as raw markup, so it must already be well-formed; a command whose ToString is PGExport
        /// with aXML "&lt;X/&gt;" gives &lt;Command Name="PGExport"
        /// Type="MSSQL"&gt;&lt;X/&gt;&lt;/Command&gt;.
        /// </summary>
        public static string AttachtoXMLCommand(Object aCommand, string aXML)
        {
            string lXML = "";
            if (aCommand is ManagePlanGuideCommand aC)
            {
                lXML = "<Command Name=\"" + aC.ToString() + "\" Type=\"MSSQL\">" + aXML + "</Command>";
            }

            return lXML;
        }

        /// <summary>
        /// Trims, caps the text at 250 characters, then turns each carriage return and line feed
        /// into a space. The replacements swap one character for one, so the result stays within
        /// 250. "  a\r\nb  " becomes "a  b", and null comes back as null.
        /// </summary>
        public static string TransForm(string aOriginal)
        {
            string lResult = "";
            if (aOriginal != null)
            {
                lResult = aOriginal.Trim();

                if (lResult.Length > 250)
                {
                    lResult = lResult.Substring(0, 250);
                }

                lResult = lResult.Replace('\r', ' ');
                lResult = lResult.Replace('\n', ' ');
            }
            else
            {
                lResult = aOriginal;
            }

            return lResult;
        }

        /// <summary>
        /// Every message is checked and the last error found supplies aErrorMessage, so earlier
        /// error texts are overwritten. An empty array returns false with an empty message; a null
        /// entry throws inside GetError.
        /// </summary>
        public static bool HasError(ManagePlanGuideCommand aCommand, string[] aReturnMessage, out string aErrorMessage)
        {
            bool IsError = false;
            aErrorMessage = string.Empty;
            ManagePlanGuideEngineError lError;
            foreach (string XML in aReturnMessage)
            {
                lError = ManagePlanGuideUtil.IsErrorMessage(XML);
                if (lError != null)
                {
                    IsError = true;
                    aErrorMessage = lError.Message;
                }
            }

            return IsError;
        }

        public static ManagePlanGuideEngineError IsErrorMessage(string aXML)
        {
            return ManagePlanGuideEngineError.GetError(aXML);
        }

        /// <summary>
        /// A source plan guide equal to one in the target is merged into that target entry; any
        /// other is added as the same object, so both sessions then share that instance. A null
        /// session on either side does nothing.
        /// </summary>
        public static void AddOrMergePlanGuides(PGSession aTargetSession, PGSession aSourceSession)
        {
            if (aTargetSession != null && aSourceSession != null)
            {
                int aIndex;
                foreach (PlanGuide aObj in aSourceSession.PlanGuides)
                {
                    aIndex = aTargetSession.PlanGuides.IndexOf(aObj);
                    if (aIndex >= 0)
                    {
                        aTargetSession.PlanGuides[aIndex].Merge(aObj);
                    }
                    else
                        aTargetSession.PlanGuides.Add(aObj);
                }
            }
        }

        /// <summary>
        /// Single-item form of the session merge above, with the same null handling.
        /// </summary>
        public static void AddOrMergePlanGuides(ObservableCollection<PlanGuide> aTargetPlanGuides, PlanGuide aPG)
        {
            if (aTargetPlanGuides != null && aPG != null)
            {
                int aIndex = aTargetPlanGuides.IndexOf(aPG);
                if (aIndex >= 0)
                {
                    aTargetPlanGuides[aIndex].Merge(aPG);
                }
                else
                    aTargetPlanGuides.Add(aPG);
            }
        }

        /// <summary>
        /// For each source plan guide, the first equal target plan guide gets a new entry at the
        /// front of its MessageList, holding the source's Message and Status, so the newest message
        /// comes first. A null or empty message adds nothing. There is no null check, so null
        /// sessions throw.
        /// </summary>
        public static void AddPlanGuidesMessageList(PGSession aTargetSession, PGSession aSourceSession)
        {
            for (int i = 0; i < aSourceSession.PlanGuides.Count; i++)
            {
                for (int j = 0; j < aTargetSession.PlanGuides.Count; j++)
                {
                    if (aTargetSession.PlanGuides[j].Equals(aSourceSession.PlanGuides[i]))
                    {
                        PlanGuideMessage aMsg = new PlanGuideMessage();
                        aMsg.Message = aSourceSession.PlanGuides[i].Message;
                        aMsg.Status = aSourceSession.PlanGuides[i].Status;
                        if (string.IsNullOrEmpty(aMsg.Message))
                            break;
                        aTargetSession.PlanGuides[j].MessageList.Insert(0, aMsg);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes target entries equal to any source plan guide; null sessions do nothing.
        /// </summary>
        public static void RemovePlanGuides(PGSession aTargetSession, PGSession aSourceSession)
        {
            if (aTargetSession != null && aSourceSession != null)
            {
                foreach (PlanGuide aObj in aSourceSession.PlanGuides)
                {
                    aTargetSession.PlanGuides.Remove(aObj);
                }
            }
        }

        /// <summary>
        /// Collects source plan guides that are not object-scoped, whose query is the whole batch
        /// or that have no batch, and that are absent from the selection but share query text with
        /// a selected plan guide of another name. The inner break adds each at most once. With
        /// selected guide A on query Q, a source guide B on Q with an empty batch is returned.
        /// </summary>
        public static ObservableCollection<PlanGuide> DetachSameQueryTextPlanGuide(ObservableCollection<PlanGuide> aSelectPlanGuides, PGSession aSourceSession)
        {
            ObservableCollection<PlanGuide> lResult = new ObservableCollection<PlanGuide>();
            foreach (PlanGuide aObj in aSourceSession.PlanGuides)
            {
                if (aObj.ScopeType == TScopeType.OBJECT)
                    continue;
                if ((aObj.QueryText == aObj.ScopeBatch)
                    || (string.IsNullOrEmpty(aObj.ScopeBatch)))
                {
                    foreach (PlanGuide bObj in aSelectPlanGuides)
                    {
                        if (bObj.QueryText == aObj.QueryText
                            && bObj.Name != aObj.Name
                            && !aSelectPlanGuides.Contains(aObj))
                        {
                            lResult.Add(aObj);
                            break;
                        }
                    }
                }

            }

            return lResult;
        }

        /// <summary>
        /// Commands that act on an existing session return a one-item list holding its ID. Others,
        /// such as PGNewSession or CheckCanClose, return an empty list; only the listed cases read
        /// aCurrentSession, so it may be null for the rest.
        /// </summary>
        public static List<string> GetKeysToCheck(ManagePlanGuideCommand aAction,
            PGSession aCurrentSession)
        {
            List<string> lResult = new List<string>();
            switch (aAction)
            {
                case ManagePlanGuideCommand.PGDeletePlanGuide:
                case ManagePlanGuideCommand.PGDeleteSession:
                case ManagePlanGuideCommand.PGEnablePlanGuide:
                case ManagePlanGuideCommand.PGDisablePlanGuide:
                case ManagePlanGuideCommand.PGListPlanGuides:
                case ManagePlanGuideCommand.PGModifySession:
                case ManagePlanGuideCommand.PGValidatePlanGuide:
                case ManagePlanGuideCommand.PGExport:
                case ManagePlanGuideCommand.PGImport:
                case ManagePlanGuideCommand.PGMigrate:
                case ManagePlanGuideCommand.PGGetPlanGuideObjDLLScript:
                    {
                        lResult.Add(aCurrentSession.ID);
                        break;
                    }
            }//switch
            return lResult;
        }

        /// <summary>
        /// Maps each listed command to its own Processing value; any value not listed maps to
        /// LeaveLab.
        /// </summary>
        public static Processing PGCommandToProcessing(ManagePlanGuideCommand aCommand)
        {
            switch (aCommand)
            {
                case ManagePlanGuideCommand.PGNewSession:
                    return Processing.CreatePGSession;
                case ManagePlanGuideCommand.PGDeletePlanGuide:
                    return Processing.DeletePG;
                case ManagePlanGuideCommand.PGDeleteSession:
                    return Processing.DeletePGSession;
                case ManagePlanGuideCommand.PGEnablePlanGuide:
                    return Processing.EnablePG;
                case ManagePlanGuideCommand.PGDisablePlanGuide:
                    return Processing.DisablePG;
                case ManagePlanGuideCommand.PGListPlanGuides:
                    return Processing.ListPlanGuides;
                case ManagePlanGuideCommand.PGModifySession:
                    return Processing.ModifySession;
                case ManagePlanGuideCommand.PGValidatePlanGuide:
                    return Processing.ValidatePG;
                case ManagePlanGuideCommand.PGExport:
                    return Processing.ExportPG;
                case ManagePlanGuideCommand.PGImport:
                    return Processing.ImportPG;
                case ManagePlanGuideCommand.PGMigrate:
                    return Processing.MigratePG;
                case ManagePlanGuideCommand.PGGetPlanGuideObjDLLScript:
                    return Processing.PGGetPlanGuideObjDLLScript;
                case ManagePlanGuideCommand.CheckCanClose:
                    return Processing.CheckCanClose;
                default:
                    return Processing.LeaveLab;
            }
        }
    }//ManagePlanGuideUtil
}
