namespace Torritix.Tuning.Common.Foundation
{
    /// <summary>
    /// An object known by a string identifier.
    /// </summary>
    public interface IUniqueID
    {
        string ID { get; }
    }
}
