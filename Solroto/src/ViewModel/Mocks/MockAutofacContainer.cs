/*
 * Stands in for an Autofac container without holding any registrations. Every BeginLifetimeScope
 * overload raises ChildLifetimeScopeBeginning and then returns null. ResolveComponent hands back a
 * new plain object whatever registration or parameters it receives. The three events start with
 * empty delegates, so raising them with no subscriber does not throw. Disposer, Tag and
 * ComponentRegistry are plain settable properties that nothing here reads, and Dispose does
 * nothing.
 */
namespace Solroto.ViewModel.Mocks
{
    using System;
    using System.Collections.Generic;
    using Autofac;
    using Autofac.Core;
    using Autofac.Core.Lifetime;
    using Autofac.Core.Resolving;

    /// <inheritdoc />
    public class MockAutofacContainer : IContainer
    {
        /// <inheritdoc />
        public IDisposer Disposer { get; set; }

        /// <inheritdoc />
        public object Tag { get; set; }

        /// <inheritdoc />
        public IComponentRegistry ComponentRegistry { get; set; }

        /// <inheritdoc />
        public ILifetimeScope BeginLifetimeScope()
        {
            // Handlers get null for both sender and event arguments, so a subscriber must not
            // dereference either.
            ChildLifetimeScopeBeginning(null, null);
            // Callers get no scope back, so anything resolved from the returned value has nothing
            // to work on.
            return null;
        }

        /// <inheritdoc />
        public ILifetimeScope BeginLifetimeScope(object tag)
        {
            // The tag is ignored; the behaviour matches the parameterless overload.
            ChildLifetimeScopeBeginning(null, null);
            return null;
        }

        /// <inheritdoc />
        public ILifetimeScope BeginLifetimeScope(Action<ContainerBuilder> configurationAction)
        {
            ChildLifetimeScopeBeginning(null, null);
            return null;
        }

        /// <inheritdoc />
        public ILifetimeScope BeginLifetimeScope(object tag, Action<ContainerBuilder> configurationAction)
        {
            ChildLifetimeScopeBeginning(null, null);
            return null;
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }

        /// <inheritdoc />
        public event EventHandler<LifetimeScopeBeginningEventArgs> ChildLifetimeScopeBeginning = delegate { };

        /// <inheritdoc />
        public event EventHandler<LifetimeScopeEndingEventArgs> CurrentScopeEnding = delegate { };

        /// <inheritdoc />
        public event EventHandler<ResolveOperationBeginningEventArgs> ResolveOperationBeginning = delegate { };

        /// <inheritdoc />
        public object ResolveComponent(IComponentRegistration registration, IEnumerable<Parameter> parameters)
        {
            // Each call yields a distinct object of type object, not an instance of the registered
            // component.
            return new object();
        }
    }
}
