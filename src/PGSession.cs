/*
 * Holds one plan-guide session as a bindable model: the source connection and database, file names
 * for export and import, a target connection and database, a status, and the collection of
 * PlanGuide items it works on. Each setter stores a value only when it differs from the current
 * one and then raises a property-changed notification through the Model base, so assigning the
 * same value again stays silent. Clone builds an independent copy and clones each guide. Merge
 * overlays only the fields another session has set, reading null, Unknow and DateTime.MinValue as
 * unset. Two sessions are equal when their IDs match.
 */
using System;
using System.Linq.Expressions;
using System.Waf.Foundation;
using Torritix.Tuning.Common.Foundation;
using Torritix.Tuning.Common.Foundation.Utils;

namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    public class PGSession : Model, IUniqueID
    {
        /// <summary>
        /// Must spell the DisplayDatabase property name exactly, because that setter raises its
        /// notification by this string rather than by expression; if the property is renamed and
        /// this constant is not, listeners stop seeing the change.
        /// </summary>
        private const string C_Prop_DisplayDatabase = "DisplayDatabase";
        private string FSessionName;
        private string FID;
        private string FDescription;
        private string FConnectionProfile;
        private string FDatabase;
        private string FDisplayDatabase;
        private string FErrorMessage;

        private string FTargetFileName;

        private string FSelectedPlanGuideIDs;

        private string FSourceFileName;

        /// <summary>
        /// Starts as Unknow (-1) from the constructor; Merge reads Unknow as not provided and does
        /// not copy it.
        /// </summary>
        private TActionForExistPGS FActionForExistingPG;

        private string FBackupExistingPGs;

        private string FTargetConnectionProfile;

        private string FTargetDatabase;

        private string FBackupExistingPGsForTarget;

        /// <summary>
        /// Stays DateTime.MinValue until assigned, and Merge uses that value to mean not provided.
        /// </summary>
        private DateTime FModifyTime;

        /// <summary>
        /// Set to Unknow in the constructor; Merge skips a source status of Unknow, so a partly
        /// filled session never clears a known status.
        /// </summary>
        private TSessionStatus FStatus;

        #region Default directories
        private string FDefaultExportDictory;

        private string FDefaultBackUpDictory;
        #endregion

        /// <summary>
        /// Created with the session, so PlanGuides is non-null unless a caller assigns null; Clone
        /// gives the copy its own new collection.
        /// </summary>
        private CommonObservableCollection<PlanGuide> FPlanGuides = new CommonObservableCollection<PlanGuide>();
        /// <summary>
        /// Starts at -1 rather than 0; Clone copies the number as it stands and Merge never touches
        /// it.
        /// </summary>
        private int FTotalPlanGuides = -1;
        /// <summary>
        /// Also starts at -1; neither Clone nor Merge copies it, so a cloned session holds -1 here
        /// whatever the source had.
        /// </summary>
        private int FBackup = -1;

        /// <summary>
        /// Sets the enum fields explicitly because their markers are what Merge treats as unset:
        /// for ActionForExistingPG, Unknow is -1, while the field's default would be 0, which is
        /// Skip.
        /// </summary>
        public PGSession()
            : base()
        {
            this.FStatus = TSessionStatus.Unknow;
            this.FActionForExistingPG = TActionForExistPGS.Unknow;

            DefaultDatabase = null;
        }
        
        public string SessionName
        {
            get { return FSessionName; }
            set
            {
                // String != compares by value, so assigning an equal string raises nothing; the
                // same change test guards every setter in this class.
                if (FSessionName != value)
                {
                    FSessionName = value;
                    this.RaisePropertyChanged(() => SessionName);
                }
            }
        }

        public string ID
        {
            get { return FID; }
            set
            {
                if (FID != value)
                {
                    FID = value;
                    this.RaisePropertyChanged(() => ID);
                }
            }
        }

        public string Description
        {
            get { return FDescription; }
            set
            {
                if (FDescription != value)
                {
                    FDescription = value;
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }

        public string ConnectionProfile
        {
            get { return FConnectionProfile; }
            set
            {
                if (FConnectionProfile != value)
                {
                    FConnectionProfile = value;
                    this.RaisePropertyChanged(() => ConnectionProfile);
                }
            }
        }

        public string Database
        {
            get { return FDatabase; }
            set
            {
                if (FDatabase != value)
                {
                    FDatabase = value;
                    this.RaisePropertyChanged(() => Database);
                }
            }
        }

        public string DisplayDatabase
        {
            get
            {
                return FDisplayDatabase;
            }
            set
            {
                if (FDisplayDatabase != value)
                {
                    FDisplayDatabase = value;
                    // Raises by the constant name instead of an expression, so the constant has to
                    // stay equal to this property's name.
                    RaisePropertyChanged(C_Prop_DisplayDatabase);
                }
            }
        }

        /// <summary>
        /// Plain auto-property that raises no notification; the constructor sets it to null, and
        /// neither Clone nor Merge copies it.
        /// </summary>
        public string DefaultDatabase { get; set; }

        public string ErrorMessage
        {
            get { return FErrorMessage; }
            set
            {
                if (FErrorMessage != value)
                {
                    FErrorMessage = value;
                    this.RaisePropertyChanged(() => ErrorMessage);
                }
            }
        }

        public string TargetFileName
        {
            get
            {
                return FTargetFileName;
            }
            set
            {
                if (FTargetFileName != value)
                {
                    FTargetFileName = value;
                    RaisePropertyChanged(() => TargetFileName);
                }
            }
        }

        public string SelectedPlanGuideIDs
        {
            get
            {
                return FSelectedPlanGuideIDs;
            }
            set
            {
                if (FSelectedPlanGuideIDs != value)
                {
                    FSelectedPlanGuideIDs = value;
                    RaisePropertyChanged(() => SelectedPlanGuideIDs);
                }
            }
        }

        public string SourceFileName
        {
            get { return FSourceFileName; }
            set
            {
                if (FSourceFileName != value)
                {
                    FSourceFileName = value;
                    RaisePropertyChanged(() => SourceFileName);
                }
            }
        }

        public TActionForExistPGS ActionForExistingPG
        {
            get { return FActionForExistingPG; }
            set
            {
                if (FActionForExistingPG != value)
                {
                    FActionForExistingPG = value;
                    RaisePropertyChanged(() => ActionForExistingPG);
                }
            }
        }

        public string BackupExistingPGs
        {
            get { return FBackupExistingPGs; }
            set
            {
                if (FBackupExistingPGs != value)
                {
                    FBackupExistingPGs = value;
                    RaisePropertyChanged(() => BackupExistingPGs);
                }
            }
        }

        public string TargetConnectionProfile
        {
            get { return FTargetConnectionProfile; }
            set
            {
                if (FTargetConnectionProfile != value)
                {
                    FTargetConnectionProfile = value;
                    RaisePropertyChanged(() => TargetConnectionProfile);
                }
            }
        }

        public string TargetDatabase
        {
            get { return FTargetDatabase; }
            set
            {
                if (FTargetDatabase != value)
                {
                    FTargetDatabase = value;
                    RaisePropertyChanged(() => TargetDatabase);
                }
            }
        }

        public string BackupExistingPGsForTarget
        {
            get { return FBackupExistingPGsForTarget; }
            set
            {
                if (FBackupExistingPGsForTarget != value)
                {
                    FBackupExistingPGsForTarget = value;
                    RaisePropertyChanged(() => BackupExistingPGsForTarget);
                }
            }
        }

        public DateTime ModifyTime
        {
            get { return FModifyTime; }
            set
            {
                if (FModifyTime != value)
                {
                    FModifyTime = value;
                    RaisePropertyChanged(() => ModifyTime);
                }
            }
        }

        public TSessionStatus Status
        {
            get { return FStatus; }
            set
            {
                if (FStatus != value)
                {
                    FStatus = value;
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public CommonObservableCollection<PlanGuide> PlanGuides
        {
            get { return FPlanGuides; }
            set
            {
                // Compares by reference, so assigning a different collection with the same items
                // still notifies, while adding or removing items in the current collection does
                // not raise a PlanGuides change here.
                if (!ReferenceEquals(FPlanGuides, value))
                {
                    FPlanGuides = value;
                    RaisePropertyChanged(() => PlanGuides);
                }
            }
        }

        public int TotalPlanGuides
        {
            get { return FTotalPlanGuides; }
            set
            {
                if (FTotalPlanGuides != value)
                {
                    FTotalPlanGuides = value;
                    RaisePropertyChanged(() => TotalPlanGuides);
                }
            }
        }
        public string DefaultExportDictory
        {
            get
            {
                return FDefaultExportDictory;
            }
            set
            {
                if (FDefaultExportDictory != value)
                {
                    FDefaultExportDictory = value;
                    RaisePropertyChanged(() => DefaultExportDictory);
                }
            }
        }

        public string DefaultBackUpDictory
        {
            get
            {
                return FDefaultBackUpDictory;
            }
            set
            {
                if (FDefaultBackUpDictory != value)
                {
                    FDefaultBackUpDictory = value;
                    RaisePropertyChanged(() => DefaultBackUpDictory);
                }
            }
        }
        public int Backup
        {
            get { return FBackup; }
            set
            {
                if (FBackup != value)
                {
                    FBackup = value;
                    RaisePropertyChanged(() => Backup);
                }
            }
        }

        #region Method

        /// <summary>
        /// Get a new instance of PGSession
        /// </summary>
        /// <returns></returns>
        public PGSession Clone()
        {
            // Goes through the setters of a fresh instance; DisplayDatabase, DefaultDatabase and
            // Backup are not assigned, so the copy keeps null, null and -1 for them.
            PGSession aSession = new PGSession();
            aSession.ID = this.ID;
            aSession.SessionName = this.SessionName;
            aSession.Description = this.Description;
            aSession.ConnectionProfile = this.ConnectionProfile;
            aSession.Database = this.Database;
            aSession.ErrorMessage = this.ErrorMessage;
            aSession.TargetFileName = this.TargetFileName;
            aSession.SelectedPlanGuideIDs = this.SelectedPlanGuideIDs;
            aSession.SourceFileName = this.SourceFileName;
            aSession.ActionForExistingPG = this.ActionForExistingPG;
            aSession.BackupExistingPGs = this.BackupExistingPGs;
            aSession.TargetConnectionProfile = this.TargetConnectionProfile;
            aSession.TargetDatabase = this.TargetDatabase;
            aSession.BackupExistingPGsForTarget = this.BackupExistingPGsForTarget;
            aSession.ModifyTime = this.ModifyTime;
            aSession.Status = this.Status;
            // The copy gets its own collection of cloned guides, so later edits to one session's
            // guides do not reach the other; TotalPlanGuides is then copied as a number, not
            // recounted.
            aSession.PlanGuides = new CommonObservableCollection<PlanGuide>();
            foreach (PlanGuide pg in this.PlanGuides)
            {
                aSession.PlanGuides.Add(pg.Clone());
            }
            aSession.TotalPlanGuides = this.TotalPlanGuides;
            aSession.DefaultBackUpDictory = this.DefaultBackUpDictory; 
            aSession.DefaultExportDictory = this.DefaultExportDictory;
            return aSession;
        }

        /// <summary>
        /// Copies only what aSession has set. Strings are taken when non-null, so an empty string
        /// does overwrite. Enum and date fields are taken when they are not Unknow or
        /// DateTime.MinValue. ErrorMessage, DisplayDatabase, DefaultDatabase, PlanGuides,
        /// TotalPlanGuides, Backup and the default directories are never taken. For example, a
        /// session with only Database = "X" and Status = Success set changes just those two
        /// properties. A null aSession throws NullReferenceException at the first check.
        /// </summary>
        public void Merge(PGSession aSession)
        {
            if(aSession.ID != null)
                this.ID = aSession.ID;
            if (aSession.SessionName != null)
                this.SessionName = aSession.SessionName;
            if (aSession.ConnectionProfile != null)
                this.ConnectionProfile = aSession.ConnectionProfile;
            if (aSession.Database != null)
                this.Database = aSession.Database;
            if (aSession.Description != null)
                this.Description = aSession.Description;

            if (aSession.Status != TSessionStatus.Unknow)
                this.Status = aSession.Status;
            if (aSession.ModifyTime != DateTime.MinValue)
                this.ModifyTime = aSession.ModifyTime;
            if (aSession.ActionForExistingPG != TActionForExistPGS.Unknow)
                this.ActionForExistingPG = aSession.ActionForExistingPG;
            if (aSession.BackupExistingPGs != null)
                this.BackupExistingPGs = aSession.BackupExistingPGs;
            if (aSession.BackupExistingPGsForTarget != null)
                this.BackupExistingPGsForTarget = aSession.BackupExistingPGsForTarget;
            if (aSession.SelectedPlanGuideIDs != null)
                this.SelectedPlanGuideIDs = aSession.SelectedPlanGuideIDs;
            if (aSession.SourceFileName != null)
                this.SourceFileName = aSession.SourceFileName;
            if (aSession.TargetConnectionProfile != null)
                this.TargetConnectionProfile = aSession.TargetConnectionProfile;
            if (aSession.TargetDatabase != null)
                this.TargetDatabase = aSession.TargetDatabase;
            if (aSession.TargetFileName != null)
                this.TargetFileName = aSession.TargetFileName;
        }

        /// <summary>
        /// Equality rests on ID alone, compared as ordinal string values; two sessions whose IDs
        /// are both null count as equal, and a null argument or any argument that is not a
        /// PGSession gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            PGSession target = obj as PGSession;
            if(target==null)
                return false;
            return string.Equals(this.ID, target.ID);
        }

        #endregion
    }
}
