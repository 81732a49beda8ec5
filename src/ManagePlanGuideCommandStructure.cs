using System;
using System.Threading;
using Torritix.Tuning.Common.Business;

namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    /// <summary>
    /// Represents all the data elements to execute a command.
    /// </summary>
    public class ManagePlanGuideCommandStructure : WPFCommandStructure<ManagePlanGuideCommand>
    {
        #region Fields

        private static long FLastIdentifier;
        private bool FIsOutOfDate;
        private readonly long FIdentifier;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ManagePlanGuideCommandStructure()
            : base()
        {
            // Taken from a process-wide counter, so no two structures share an identifier and
            // each new one gets a larger value.
            FIdentifier = Interlocked.Increment(ref FLastIdentifier);
        }//ManagePlanGuideCommandStructure

        #endregion

        #region Data Elements

        /// <summary>
        /// Returns a value indicating whether or not the command is considered obsolete.
        /// </summary>
        public bool IsOutOfDate
        {
            get { return FIsOutOfDate; }
            set
            {
                // Only a real change is acted on, so setting the same value twice never sends a
                // second completed notice.
                if (FIsOutOfDate != value)
                {
                    // The idea is to announce the progress as being completed even though 
                    // it happens to be obsolete; send out a notice saying we're done.
                    FIsOutOfDate = value;
                    // Progress is closed only when the command becomes out of date while still
                    // running; a command without progress, or one already completed, is left as it
                    // is.
                    if (FIsOutOfDate && this.CommandProgress != null && this.CommandProgress.IsProgress && !this.CommandProgress.IsCompleted)
                        CommandProgress.SendCompletedProgress(null);
                }
            }//set
        }//IsOutOfDate

        /// <summary>
        /// Returns an identifier that is unique for all the other structure elements.
        /// </summary>
        /// <remarks>This value is required when the command is added/removed from collections.</remarks>
        public long Identifier
        {
            // Fixed at construction, so the value stays stable while the structure sits in a
            // collection.
            get { return FIdentifier; }
        }//Identifier

        #endregion
    }//ManagePlanGuideCommandStructure
}
