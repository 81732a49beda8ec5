namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// Base of the data elements that execute a command of type T.
    /// </summary>
    public class WPFCommandStructure<T>
    {
        public TCommandProgress CommandProgress { get; set; }
    }
}
