/*
 * Maps view types to view model types and creates the view models through an injected type
 * resolver. Each mapping records whether its view model is a singleton. The first Resolve of a
 * singleton mapping caches the instance by view type, and later Resolve calls for that view return
 * the cached instance.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Maps a view to a view model
    /// </summary>
    public class ViewModelResolver : IViewModelResolver
    {
        readonly ITypeResolver typeResolver;

        private Dictionary<Type, object> singletonInstances = new Dictionary<Type, object>();
        private Dictionary<Type, Tuple<Type, bool>> viewMappings = new Dictionary<Type, Tuple<Type, bool>>();

        public ViewModelResolver(ITypeResolver typeResolver)
        {
            if (typeResolver == null)
                throw new ArgumentNullException("typeResolver");

            this.typeResolver = typeResolver;
        }

        public void Register(Type view, Type viewModel)
        {
            this.Register(view, viewModel, false);
        }

        public void Register(Type view, Type viewModel, bool isSingleton)
        {
            // A view can be registered only once; a second Register for the same view throws
            // rather than replacing the mapping.
            if (this.viewMappings.ContainsKey(view))
            {
                throw new Exception(string.Format("View '{0}' already has a view model mapped", view.Name));
            }

            this.viewMappings.Add(view, Tuple.Create(viewModel, isSingleton));
        }

        public object Resolve(Type view)
        {
            if (!this.viewMappings.ContainsKey(view))
            {
                // An unregistered view yields null instead of throwing.
                return null;
            }

            var viewModelDetails = this.viewMappings[view];

            if (this.singletonInstances.ContainsKey(view))
            {
                return this.singletonInstances[view];
            }

            var viewModel = this.typeResolver.Resolve(viewModelDetails.Item1);

            // Non-singleton mappings are not cached, so each Resolve creates a new view model.
            if (viewModelDetails.Item2)
            {
                this.singletonInstances.Add(view, viewModel);
            }

            return viewModel;
        }
    }
}
