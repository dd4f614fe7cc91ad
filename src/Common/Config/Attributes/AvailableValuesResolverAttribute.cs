using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Common.Config.Attributes
{
    /// <summary>
    /// Implemented by types that the assembly-file constructor instantiates when no member is
    /// named.
    /// </summary>
    public interface IAvailableValues
    {
        IEnumerable<object> Values { get; }
    }

    /// <summary>
    /// Takes the available values from a member resolved at run time.
    /// </summary>
    public class AvailableValuesResolverAttribute : AvailableValuesListAttribute
    {
        /// <summary>
        /// Private and static members resolve too; with a type name but no assembly file the target
        /// is null, so the member must be static.
        /// </summary>
        private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private readonly string m_member;
        private readonly string m_typeName;
        private readonly string m_assemblyFile;
        private readonly bool m_isMethod;

        /// <summary>
        /// Values from a property (or, when <paramref name="isMethod"/>, a method) of the settings object itself.
        /// </summary>
        public AvailableValuesResolverAttribute(string member, bool isMethod)
        {
            m_member = member;
            m_isMethod = isMethod;
        }

        /// <summary>
        /// Values from a static property (or method) of the type named in full by <paramref name="typeName"/>.
        /// </summary>
        public AvailableValuesResolverAttribute(string member, string typeName, bool isMethod = false)
        {
            m_member = member;
            m_typeName = typeName;
            m_isMethod = isMethod;
        }

        /// <summary>
        /// Values of a new instance of <paramref name="typeName"/> from <paramref name="assemblyFile"/>:
        /// its <see cref="IAvailableValues.Values"/> when <paramref name="member"/> is null.
        /// </summary>
        public AvailableValuesResolverAttribute(string member, string typeName, string assemblyFile)
        {
            m_member = member;
            m_typeName = typeName;
            m_assemblyFile = assemblyFile;
        }

        /// <summary>
        /// Returns null when the type, the member or an enumerable value is not found; without a
        /// type name the settings' own type is used.
        /// </summary>
        public override IEnumerable<object> GetValues(object settings = null)
        {
            var type = m_typeName == null ? settings?.GetType() : FindType();
            if (type == null)
                return null;

            // Assembly-file mode builds a new instance, which needs a public parameterless
            // constructor; settings mode uses the settings object.
            var target = m_assemblyFile != null ? Activator.CreateInstance(type) : m_typeName == null ? settings : null;
            if (m_member == null)
                return (target as IAvailableValues)?.Values;

            // Only a parameterless method is matched.
            var values = m_isMethod
                ? type.GetMethod(m_member, MemberFlags, null, Type.EmptyTypes, null)?.Invoke(target, null)
                : type.GetProperty(m_member, MemberFlags)?.GetValue(target);
            return (values as IEnumerable)?.Cast<object>();
        }

        private Type FindType()
        {
            // Without an assembly-qualified name, this finds only types in the calling assembly or
            // the core library.
            if (m_assemblyFile == null)
                return Type.GetType(m_typeName);

            var name = Path.GetFileNameWithoutExtension(m_assemblyFile);
            // Reuses a loaded assembly whose simple name matches the file name, ignoring case;
            // otherwise loads the file from this library's folder.
            var assembly = AppDomain.CurrentDomain.GetAssemblies()
                               .FirstOrDefault(a => string.Equals(a.GetName().Name, name, StringComparison.OrdinalIgnoreCase))
                           ?? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(AvailableValuesResolverAttribute).Assembly.Location), m_assemblyFile));
            return assembly.GetType(m_typeName);
        }
    }
}
