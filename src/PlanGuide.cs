/*
 * Represents one plan guide as a bindable model: its name and ID, query text and scope,
 * parameters, hints, plan XML, enable and validity flags, a status with messages, and script and
 * formatted-text forms. Each setter assigns and notifies only on change, and setting Message also
 * refreshes a single-line copy in MessageWithoutWordWrap. Merge overlays only the values another
 * guide has set, reading null, UNKNOW, None, NotAssign and DateTime.MinValue as unset. Clone
 * builds a copy one field at a time. Equality compares Name only.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Waf.Foundation;
using Torritix.Tuning.Common.Foundation;

namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    public class PlanGuide:Model, IUniqueID
    {
        /// <summary>
        /// Must match the MessageWithoutWordWrap property name exactly, since that setter raises
        /// its notification by this string.
        /// </summary>
        private const string C_Prop_MessageWithoutWordWrap = "MessageWithoutWordWrap";

        #region field
        private string FID;
        private string FName;
        private string FSQLDisp;
        private string FQueryText;
        private string FShortQueryText;
        private string FScopeBatch;
        private string FShortScopeBatch;
        private string  FScopeObjectId;
        private string FScopeObjectName;
        private string FScopeObjectScript;
        private string FScopeObjectType;
        private string FScopeSchema;
        private string FParameters;
        private string FHints;
        /// <summary>
        /// Has three states; the constructor starts it at None, which is neither True nor False, so
        /// the session's counting helpers skip guides that were never checked.
        /// </summary>
        private TPGBoolStatus FIsValid;
        /// <summary>
        /// Starts at NotAssign; Clone copies it, but Merge never does.
        /// </summary>
        private TPlanGuideStatus FValidteStatus;
        private string FPlanXML;

        /// <summary>
        /// Starts at NotAssign, which Merge reads as not provided.
        /// </summary>
        private TPlanGuideStatus FStatus;
        private string FMessage;
        private string FMessageWithoutWordWrap;
        private string FErrorMessage;

        private TScopeType FScopeType;
        private TPGBoolStatus FEnable;
        private DateTime FCreateDate;
        private DateTime FModfiyDate;
        /// <summary>
        /// Created with each guide; Clone does not copy it, so a clone starts with an empty list,
        /// and Merge leaves it as it is.
        /// </summary>
        private ObservableCollection<PlanGuideMessage> FMessageList = new ObservableCollection<PlanGuideMessage>();

        #endregion
        #region Script and formal text
        private string FPlanGuideScript;
        private string FFormalQueryText;
        private string FFormalScopeBatch;
        private string FFormalHints;
        private string FFormalParameters;

        #endregion
        #region constructor
        /// <summary>
        /// Sets each enum field to its unset marker, which Merge later reads as not provided. For
        /// Enable and IsValid this step is needed: None is the third member, while the field
        /// default would be True.
        /// </summary>
        public PlanGuide()
        {
            FEnable = TPGBoolStatus.None;
            FIsValid = TPGBoolStatus.None;
            FValidteStatus = TPlanGuideStatus.NotAssign;
            FStatus = TPlanGuideStatus.NotAssign;
            FScopeType = TScopeType.UNKNOW;
        }

        #endregion

        #region Property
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

        public string Name
        {
            get { return FName; }
            set
            {
                if (FName != value)
                {
                    FName = value;
                    this.RaisePropertyChanged(() => Name);
                }
            }
        }

        public string SQLDisp
        {
            get { return FSQLDisp; }
            set
            {
                if (FSQLDisp != value)
                {
                    FSQLDisp = value;
                    this.RaisePropertyChanged(() => SQLDisp);
                }
            }
        }

        public string QueryText
        {
            get { return FQueryText; }
            set
            {
                if (FQueryText != value)
                {
                    FQueryText = value;
                    this.RaisePropertyChanged(() => QueryText);
                }
            }
        }

        public string ShortQueryText
        {
            get { return FShortQueryText; }
            set
            {
                if (FShortQueryText != value)
                {
                    FShortQueryText = value;
                    this.RaisePropertyChanged(() => ShortQueryText);
                }
            }
        }

        public string ScopeBatch
        {
            get { return FScopeBatch; }
            set
            {
                if (FScopeBatch != value)
                {
                    FScopeBatch = value;
                    this.RaisePropertyChanged(() => ScopeBatch);
                }
            }
        }

        public string ShortScopeBatch
        {
            get { return FShortScopeBatch; }
            set
            {
                if (FShortScopeBatch != value)
                {
                    FShortScopeBatch = value;
                    this.RaisePropertyChanged(() => ShortScopeBatch);
                }
            }
        }

        public string ScopeObjectId
        {
            get { return FScopeObjectId; }
            set
            {
                if (FScopeObjectId != value)
                {
                    FScopeObjectId = value;
                    this.RaisePropertyChanged(() => ScopeObjectId);
                }
            }
        }

        public string ScopeObjectName
        {
            get { return FScopeObjectName; }
            set
            {
                if (FScopeObjectName != value)
                {
                    FScopeObjectName = value;
                    this.RaisePropertyChanged(() => ScopeObjectName);
                }
            }
        }

        public string ScopeObjectScript
        {
            get { return FScopeObjectScript; }
            set
            {
                if (FScopeObjectScript != value)
                {
                    FScopeObjectScript = value;
                    this.RaisePropertyChanged(() => ScopeObjectScript);
                }
            }
        }

        public string ScopeObjectType
        {
            get { return FScopeObjectType; }
            set
            {
                if (FScopeObjectType != value)
                {
                    FScopeObjectType = value;
                    this.RaisePropertyChanged(() => ScopeObjectType);
                }
            }
        }

        public string ScopeSchema
        {
            get { return FScopeSchema; }
            set
            {
                if (FScopeSchema != value)
                {
                    FScopeSchema = value;
                    this.RaisePropertyChanged(() => ScopeSchema);
                }
            }
        }

        public string Parameters
        {
            get { return FParameters; }
            set
            {
                if (FParameters != value)
                {
                    FParameters = value;
                    this.RaisePropertyChanged(() => Parameters);
                }
            }
        }

        public string Hints
        {
            get { return FHints; }
            set
            {
                if (FHints != value)
                {
                    FHints = value;
                    this.RaisePropertyChanged(() => Hints);
                }
            }
        }

        public TPGBoolStatus IsValid
        {
            get { return FIsValid; }
            set
            {
                if (FIsValid != value)
                {
                    FIsValid = value;
                    this.RaisePropertyChanged(() => IsValid);
                }
            }
        }

        public TPlanGuideStatus ValidteStatus
        {
            get { return FValidteStatus; }
            set
            {
                if (FValidteStatus != value)
                {
                    FValidteStatus = value;
                    this.RaisePropertyChanged(() => ValidteStatus);
                }
            }
        }

        public string PlanXML
        {
            get { return FPlanXML; }
            set
            {
                if (FPlanXML != value)
                {
                    FPlanXML = value;
                    this.RaisePropertyChanged(() => PlanXML);
                }
            }
        }

        public TPlanGuideStatus Status
        {
            get { return FStatus; }
            set
            {
                if (FStatus != value)
                {
                    FStatus = value;
                    this.RaisePropertyChanged(() => Status);
                }
            }
        }

        public string Message
        {
            get { return FMessage; }
            set
            {
                if (FMessage != value)
                {
                    FMessage = value;
                    // Builds the single-line form before this property's own notification goes
                    // out. Environment.NewLine is replaced first with three spaces, then any
                    // remaining carriage return or line feed with one space; on Windows
                    // "a\r\nb\nc" becomes "a   b c". A null message gives null.
                    MessageWithoutWordWrap = FMessage == null ? null : FMessage.Replace(Environment.NewLine, "   ").Replace("\r", " ").Replace("\n", " ");
                    this.RaisePropertyChanged(() => Message);
                }
            }
        }

        public string MessageWithoutWordWrap
        {
            get { return FMessageWithoutWordWrap; }
            set
            {
                if (FMessageWithoutWordWrap != value)
                {
                    FMessageWithoutWordWrap = value;
                    // Raises by the constant name, not by expression.
                    RaisePropertyChanged(C_Prop_MessageWithoutWordWrap);
                }
            }
        }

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

        public TScopeType ScopeType
        {
            get { return FScopeType; }
            set
            {
                if (FScopeType != value)
                {
                    FScopeType = value;
                    this.RaisePropertyChanged(() => ScopeType);
                }
            }
        }

        public TPGBoolStatus Enable
        {
            get { return FEnable; }
            set
            {
                if (FEnable != value)
                {
                    FEnable = value;
                    this.RaisePropertyChanged(() => Enable);
                }
            }
        }

        public DateTime CreateDate
        {
            get { return FCreateDate; }
            set
            {
                if (FCreateDate != value)
                {
                    FCreateDate = value;
                    this.RaisePropertyChanged(()=>CreateDate);
                }
            }
        }

        public DateTime ModfiyDate
        {
            get { return FModfiyDate; }
            set
            {
                if (FModfiyDate != value)
                {
                    FModfiyDate = value;
                    this.RaisePropertyChanged(() => ModfiyDate);
                }
            }
        }

        public ObservableCollection<PlanGuideMessage> MessageList
        {
            get { return FMessageList; }
            set
            {
                // Compares by reference, so only assigning a different list instance raises
                // MessageList; adding items to the current list does not.
                if (!Object.ReferenceEquals(FMessageList, value))
                {
                    FMessageList = value;
                    this.RaisePropertyChanged(() => MessageList);
                }
            }
        }

        #endregion

        #region PublicMethod

        /// <summary>
        /// Copies what aPG has set: strings when non-null, except Message, which must also be
        /// non-empty, so an empty message never clears an existing one. ScopeType, Enable and
        /// Status are copied when not at their constructor markers, and dates when not
        /// DateTime.MinValue. IsValid, ValidteStatus, ErrorMessage, MessageList and the script and
        /// formal-text properties are never taken from aPG. A null aPG throws
        /// NullReferenceException.
        /// </summary>
        public void Merge(PlanGuide aPG)
        {
            if (aPG.ID != null)
                this.ID = aPG.ID;
            if (aPG.Name != null)
                this.Name = aPG.Name;
            if (aPG.SQLDisp != null)
                this.SQLDisp = aPG.SQLDisp;
            if (aPG.QueryText != null)
                this.QueryText = aPG.QueryText;
            if (aPG.ShortQueryText != null)
                this.ShortQueryText = aPG.ShortQueryText;
            if (aPG.ScopeType != TScopeType.UNKNOW)
                this.ScopeType = aPG.ScopeType;
            if (aPG.ScopeBatch != null)
                this.ScopeBatch = aPG.ScopeBatch;
            if (aPG.ShortScopeBatch != null)
                this.ShortScopeBatch = aPG.ShortScopeBatch;
            if (aPG.ScopeObjectId != null)
                this.ScopeObjectId = aPG.ScopeObjectId;
            if (aPG.ScopeObjectScript != null)
                this.ScopeObjectScript = aPG.ScopeObjectScript;
            if (aPG.ScopeObjectName != null)
                this.ScopeObjectName = aPG.ScopeObjectName;
            if (aPG.ScopeObjectType != null)
                this.ScopeObjectType = aPG.ScopeObjectType;
            if (aPG.ScopeSchema != null)
                this.ScopeSchema = aPG.ScopeSchema;
            if (aPG.Parameters != null)
                this.Parameters = aPG.Parameters;
            if (aPG.Hints != null)
                this.Hints = aPG.Hints;
            if (aPG.Enable != TPGBoolStatus.None)
                this.Enable = aPG.Enable;
            if (aPG.CreateDate != DateTime.MinValue)
                this.CreateDate = aPG.CreateDate;
            if (aPG.ModfiyDate != DateTime.MinValue)
                this.ModfiyDate = aPG.ModfiyDate;
            if (aPG.PlanXML != null)
                this.PlanXML = aPG.PlanXML;
            // Goes through the Message setter, so MessageWithoutWordWrap is refreshed as well.
            if (!string.IsNullOrEmpty(aPG.Message))
                this.Message = aPG.Message;
            if (aPG.Status != TPlanGuideStatus.NotAssign)
                this.Status = aPG.Status;

        }

        /// <summary>
        /// Matches on Name alone, using string equality, and ignores ID; two guides with null names
        /// are equal. Contains, IndexOf and Remove on a collection of guides use this, so they find
        /// a guide by its name.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            PlanGuide aPG = obj as PlanGuide;
            if (aPG != null && this.Name == aPG.Name)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Each value passes through its setter, so assigning Message also fills
        /// MessageWithoutWordWrap on the copy. MessageList is not copied, so the clone keeps its
        /// own empty list.
        /// </summary>
        public PlanGuide Clone()
        {
            return new PlanGuide
            {
                ID = this.ID,
                Name = this.Name,
                SQLDisp = this.SQLDisp,
                QueryText = this.QueryText,
                ShortQueryText = this.ShortQueryText,
                ScopeBatch = this.ScopeBatch,
                ShortScopeBatch = this.ShortScopeBatch,
                ScopeObjectId = this.ScopeObjectId,
                ScopeObjectName = this.ScopeObjectName,
                ScopeObjectScript = this.ScopeObjectScript,
                ScopeObjectType = this.ScopeObjectType,
                ScopeSchema = this.ScopeSchema,
                Parameters = this.Parameters,
                Hints = this.Hints,
                IsValid = this.IsValid,
                ValidteStatus = this.ValidteStatus,
                PlanXML = this.PlanXML,
                Status = this.Status,
                Message = this.Message,
                ErrorMessage = this.ErrorMessage,
                ScopeType = this.ScopeType,
                Enable = this.Enable,
                CreateDate = this.CreateDate,
                ModfiyDate = this.ModfiyDate,
                PlanGuideScript=this.PlanGuideScript,
                FormalQueryText=this.FormalQueryText,
                FormalScopeBatch=this.FormalScopeBatch,
                FormalHints=this.FormalHints,
                FormalParameters=this.FormalParameters,
            };
        }

        #endregion
        #region Script and formal text
        /// <summary>
        /// This and the formal-text properties below are copied by Clone but never by Merge.
        /// </summary>
        public string PlanGuideScript
        {
            get
            {
                return FPlanGuideScript;
            }
            set
            {
                if (FPlanGuideScript != value)
                {
                    FPlanGuideScript = value;
                    RaisePropertyChanged(() => PlanGuideScript);
                }
            }
        }
        public string FormalQueryText
        {
            get
            {
                return FFormalQueryText;
            }
            set
            {
                if (FFormalQueryText != value)
                {
                    FFormalQueryText = value;
                    RaisePropertyChanged(() => FormalQueryText);
                }
            }
        }

        public string FormalScopeBatch
        {
            get
            {
                return FFormalScopeBatch;
            }
            set
            {
                if (FFormalScopeBatch != value)
                {
                    FFormalScopeBatch = value;
                    RaisePropertyChanged(() => FormalScopeBatch);
                }
            }
        }

        public string FormalHints
        {
            get
            {
                return FFormalHints;
            }
            set
            {
                if (FFormalHints != value)
                {
                    FFormalHints = value;
                    RaisePropertyChanged(() => FormalHints);
                }
            }
        }

        public string FormalParameters
        {
            get
            {
                return FFormalParameters;
            }
            set
            {
                if (FFormalParameters != value)
                {
                    FFormalParameters = value;
                    RaisePropertyChanged(() => FormalParameters);
                }
            }
        }

        #endregion
    }
}
