// Stand-in for the maker's Seldavex.MvvmTools assembly (helpers): only the members Settings.dll uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Seldavex.MvvmTools.Helpers.Implementations
{
    /// <summary>
    /// Base class raising <see cref="PropertyChanged"/> for properties set through <see cref="SetProperty{T}"/>.
    /// </summary>
    public class PropertyChangeHelper : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores the value and raises PropertyChanged; returns true only when the value changed.
        /// </summary>
        protected bool SetProperty<T>(T value, ref T field, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Marks a property that <see cref="CloneHelper"/> leaves alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CloneIgnoreAttribute : Attribute
    {
    }

    /// <summary>
    /// Shallow property copies between objects of the same type.
    /// </summary>
    public static class CloneHelper
    {
        /// <summary>
        /// Creates a new instance through the parameterless constructor and copies the writable properties
        /// that are not marked [CloneIgnore].
        /// </summary>
        public static object CloneObject(object source)
        {
            var clone = Activator.CreateInstance(source.GetType(), true);
            Copy(source, clone);
            return clone;
        }

        /// <summary>
        /// Copies the public readable and writable properties (not [CloneIgnore]) of source into target.
        /// </summary>
        public static void Copy(object source, object target)
        {
            var properties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetSetMethod() != null && !p.IsDefined(typeof(CloneIgnoreAttribute), true));
            foreach (var property in properties)
            {
                property.SetValue(target, property.GetValue(source));
            }
        }
    }
}

namespace Seldavex.MvvmTools.Helpers.Interfaces
{
    /// <summary>
    /// Marks the stored position of a window.
    /// </summary>
    public interface IWindowsPosition
    {
    }
}

namespace Seldavex.MvvmTools.Services
{
    /// <summary>
    /// Process-wide service registry: one instance per registered type.
    /// </summary>
    public static class SeldavexServiceProvider
    {
        private static readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public static void Register<T>(T service)
        {
            m_services[typeof(T)] = service;
        }

        public static T ResolveOrDefault<T>()
        {
            return m_services.TryGetValue(typeof(T), out var service) ? (T)service : default;
        }
    }
}
