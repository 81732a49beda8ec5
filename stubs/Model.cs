// Stand-in for System.Waf.Foundation.Model from the WAF package, which no registry here serves:
// only the members this library calls, written from its callers.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace System.Waf.Foundation
{
    /// <summary>
    /// Base of the observable models: raises PropertyChanged with the property's name.
    /// </summary>
    public abstract class Model : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }
}
