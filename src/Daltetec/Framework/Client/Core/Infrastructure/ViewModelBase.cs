/*
 * Holds the service locator given at construction and raises PropertyChanged with a property name
 * read from a lambda such as () => Title.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Daltetec.Framework.Client.Core.Infrastructure
{
    /// <summary>Base of the view models: the service locator and property change notification.</summary>
    public class ViewModelBase : IViewModel, INotifyPropertyChanged
    {
        public ViewModelBase(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator;
        }

        public IServiceLocator ServiceLocator { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // The lambda body must be a plain member access, or the cast throws.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
        }
    }
}
