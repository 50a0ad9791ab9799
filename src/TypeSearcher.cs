namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Find a type within the assembly of a given type, using string name
    /// </summary>
    public class TypeSearcher
    {
        /// <summary>
        /// Creates an instance of TypeSearcher
        /// </summary>
        public TypeSearcher(Type assemblyType)
        {
            if (assemblyType == null)
            {
                throw new ArgumentNullException("assemblyType");
            }

            this.AssemblyType = assemblyType;
        }

        /// <summary>
        /// The type of the assembly to search
        /// </summary>
        public Type AssemblyType { get; private set; }

        /// <summary>
        /// Finds a type respresented by the passed in name
        /// </summary>
        /// <param name="typeName">The simple type name of the type to find</param>
        /// <returns>The type defined by the given name</returns>
        public Type FindType(string typeName)
        {
            // Only public types are searched, matched on the simple name with case sensitivity.
            // Single throws when none matches or when two namespaces export the same name.
            var typeWithName =
                AssemblyType.GetTypeInfo().Assembly.ExportedTypes
                .Single(t => t.Name == typeName);

            // throwOnError true makes a failure to load by the qualified name throw rather than
            // return null.
            return Type.GetType(typeWithName.AssemblyQualifiedName, true);
        }
    }
}
