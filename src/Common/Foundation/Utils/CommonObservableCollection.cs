using System.Collections.ObjectModel;

namespace Torritix.Tuning.Common.Foundation.Utils
{
    /// <summary>
    /// The observable collection the models and the XML reader share.
    /// </summary>
    public class CommonObservableCollection<T> : ObservableCollection<T>
    {
    }
}
