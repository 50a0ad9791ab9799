namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;

    /// <summary>
    /// Defines an interface for a type resolver.
    /// </summary>
    public interface ITypeResolver
    {
        /// <summary>
        /// Register constructor with specified name.
        /// </summary>
        /// <typeparam name="T">Base type for which we register constructor.</typeparam>
        /// <typeparam name="U">Derived type to use when instantiating object.</typeparam>
        void RegisterType<T, U>() where U : class, T;

        /// <summary>
        /// Register constructor with specified name.
        /// </summary>
        /// <typeparam name="T">Base type for which we register constructor.</typeparam>
        /// <typeparam name="U">Derived type to use when instantiating object.</typeparam>
        /// <param name="creatorFunction">A creator function that returns the type.</param>
        void RegisterType<T, U>(Func<U> creatorFunction) where U : class, T;

        /// <summary>
        /// Register a singleton.
        /// </summary>
        /// <typeparam name="T">Base type for which we register constructor.</typeparam>
        /// <typeparam name="U">Derived type to register.</typeparam>
        /// <param name="instance">Instance of type.</param>
        void RegisterType<T, U>(U instance) where U : class, T;

        /// <summary>
        /// Register constructor with specified name.
        /// </summary>
        /// <typeparam name="T">Type for which we register constructor.</typeparam>
        void RegisterType<T>() where T : class;

        /// <summary>
        /// Register a singleton.
        /// </summary>
        /// <typeparam name="T">Singleton type.</typeparam>
        /// <param name="instance">Instance of type.</param>
        void RegisterType<T>(T instance) where T : class;

        /// <summary>
        /// Resolves a type to a singleton or creates instance.
        /// </summary>
        /// <param name="type">The type to resolve.</param>
        /// <returns>An instance of the type or singleton.</returns>
        object Resolve(Type type);

        /// <summary>
        /// Resolves a type to a singleton or creates instance.
        /// </summary>
        /// <typeparam name="T">The type to resolve.</typeparam>
        /// <returns>An instance of the type or singleton.</returns>
        T Resolve<T>();
    }
}
