// Stand-in for MvvmLight (GalaSoft.MvvmLight), which no registry here serves: only the members that
// src/ calls, for the WPF view-models that Main keeps disabled.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using CommonServiceLocator;

namespace GalaSoft.MvvmLight
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        protected bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
                return false;
            field = newValue;
            RaisePropertyChanged(propertyExpression);
            return true;
        }
    }

    public abstract class ViewModelBase : ObservableObject
    {
    }
}

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;

        public RelayCommand(Action execute)
        {
            _execute = execute;
        }

        // It can always execute, so this never changes
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}

namespace GalaSoft.MvvmLight.Ioc
{
    public class SimpleIoc : ServiceLocatorImplBase
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public static SimpleIoc Default { get; } = new SimpleIoc();

        public void Register<TClass>() where TClass : class
        {
            _instances[typeof(TClass)] = null;
        }

        // One instance of a registered class, made on first use
        protected override object DoGetInstance(Type serviceType, string key)
        {
            // The key argument is ignored here, so every key gives the same single instance of the
            // type, unlike MvvmLight's SimpleIoc, which keeps a separate instance for each key.
            if (!_instances.TryGetValue(serviceType, out var instance))
                throw new ActivationException("Type not registered: " + serviceType);
            return _instances[serviceType] = instance ?? Activator.CreateInstance(serviceType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return new[] { DoGetInstance(serviceType, null) };
        }
    }
}
