/*
 * Pairs one message text with a TPlanGuideStatus as a bindable model; each setter stores a value
 * and raises a property-changed notification only when the value changes. PlanGuide keeps these
 * objects in its MessageList.
 */
using System.Linq.Expressions;
using System.Waf.Foundation;

namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    public class PlanGuideMessage:Model
    {
        #region field
        private string FMessage;
        /// <summary>
        /// With no constructor, this starts at the enum's first member, NotAssign.
        /// </summary>
        private TPlanGuideStatus FStatus;
        
        #endregion

        #region Property
        public string Message
        {
            get { return FMessage; }
            set
            {
                if (FMessage != value)
                {
                    FMessage = value;
                    this.RaisePropertyChanged(() => Message);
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

        #endregion

    }
}
