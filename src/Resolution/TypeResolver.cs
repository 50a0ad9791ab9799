using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Research.VisionTools.Toolkit;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// The common Type resolver for the AR Shared libraries.  This is an automated instantiator that allows
    /// Dependency injection between core AR classes.  In a cases where a class should have a single 
    /// shared instance it should be a singleton.  If a class has more than one public constructor, then it must
    /// register a creator before it is used with the Resolver so it can explicitly build types
    /// Registered custom types take preceedance over default types, so you cannot explicitly request
    /// the underlying type of a custom type without explicitly adding it to the mapping.
    /// 
    /// Eg
    /// class ClassName
    /// {
    ///     public ClassName(SomeClass1 class1, SomeClass2 class2, SomeClass3 class3)
    ///     {
    ///     }
    /// }
    /// </summary>
    /// <remarks>
    /// This class is incredibly important for maintaining unit tests. Instead of newing things newing up
    /// things directly, if all objects are retrieved from the Resolver, and the Resolver 
    /// can be swapped out for a mocking one, this should enable better testing as a whole.
    /// </remarks>
    public class TypeResolver : ITypeResolver
    {
        private Dictionary<Type, Func<object>> typeCreatorMapping = new Dictionary<Type, Func<object>>();

        /// <summary>
        /// Resolves a type based on a public constructor name, or a custom type
        /// based on the TypeCreatorMapping
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Resolve<T>()
        {
            return (T)this.Resolve(typeof(T));
        }

        /// <summary>
        /// Non-generic resolver of a type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        /// <exception cref="Exception">
        /// 1. In the case where a creator has not been set up for a custom type; BUT
        /// 2. There is more than one constructor so this object cannot be resolved automatically
        /// </exception>
        public object Resolve(Type type)
        {
            // Registered creators take precedence over constructor discovery, even for concrete
            // types.
            if (this.typeCreatorMapping.ContainsKey(type))
            {
                return this.typeCreatorMapping[type]();
            }

            TypeInfo info = type.GetTypeInfo();
            // Declared constructors include non-public ones, so a type with one public and one
            // private constructor still fails the check. Static constructors are excluded.
            var ctors = info.DeclaredConstructors.Where(c => !c.IsStatic);
            // An interface has no constructors, so it must be registered first, or this throws.
            if (ctors.Count() != 1)
            {
                throw new Exception(
                    string.Format(
                        "Failed to create type '{0}'. Non registered types must contain exactly one constructor to be auto resolved. Consider manually registering this type with the resolver",
                        type));
            }

            var constructor = ctors.Single();
            ParameterInfo[] param = constructor.GetParameters();
            var paramInstances = new object[param.Length];
            for (int i = 0; i < param.Length; i++)
            {
                // Each parameter is resolved recursively by its declared type, so a type that
                // needs itself, directly or through a cycle, recurses until the stack overflows.
                paramInstances[i] = this.Resolve(param[i].ParameterType);
            }

            // Activator.CreateInstance binds only public constructors, so a lone non-public
            // constructor fails here.
            return Activator.CreateInstance(type, paramInstances);
        }

        /// <summary>
        /// sets up a direct mapping between the given type and the custom type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void RegisterType<T>() where T : class
        {
            this.RegisterType<T, T>();
        }

        public void RegisterType<T>(T instance) where T : class
        {
            this.RegisterType<T, T>(instance);
        }

        public void RegisterType<T, U>() where U : class, T
        {
            // Each Resolve creates a new U through its public parameterless constructor, without
            // constructor injection from this resolver.
            this.RegisterType<T, U>(() => Activator.CreateInstance<U>());
        }

        public void RegisterType<T, U>(U instance) where U : class, T
        {
            // The same instance is returned on every Resolve, so T behaves as a singleton.
            this.RegisterType<T, U>(() => instance);
        }

        public void RegisterType<T, U>(Func<U> creatorFunction) where U : class, T
        {
            // Mappings are keyed by the requested type T, so each T has exactly one creator, and
            // registering it again throws.
            if (this.typeCreatorMapping.ContainsKey(typeof(T)))
            {
                throw new Exception(string.Format("Type '{0}' already has a registered mapping. Ensure each type is mapped only once", typeof(T)));
            }

            this.typeCreatorMapping.Add(typeof(T), creatorFunction);
        }
    }
}
