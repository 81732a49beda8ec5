namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// The progress of a running command.
    /// </summary>
    public class TCommandProgress
    {
        public bool IsProgress { get; set; }

        public bool IsCompleted { get; set; }

        /// <summary>
        /// Marks the progress completed.
        /// </summary>
        public virtual void SendCompletedProgress(object aResult)
        {
            IsCompleted = true;
        }
    }
}
