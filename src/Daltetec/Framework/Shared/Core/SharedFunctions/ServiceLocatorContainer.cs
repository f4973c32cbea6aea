/*
 * Resolves services from factories keyed by type and name. A concrete class with no registration
 * is built through its widest constructor, with each parameter resolved recursively. The locator
 * registers itself, so constructors can take it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    /// <summary>
    /// The container behind IServiceLocator: registrations per type and name. A type asked for
    /// without registration is created when it is a class; constructor parameters are resolved
    /// from the container.
    /// </summary>
    public class ServiceLocatorContainer : ServiceLocatorImplBase
    {
        private readonly Dictionary<Tuple<Type, string>, Func<object>> _Registrations = new Dictionary<Tuple<Type, string>, Func<object>>();

        public ServiceLocatorContainer()
        {
            Register(typeof(IServiceLocator), null, () => this);
        }

        public void Register(Type serviceType, string name, Func<object> factory)
        {
            // A second registration for the same type and name replaces the first.
            _Registrations[Tuple.Create(serviceType, name)] = factory;
        }

        public object Create(Type type)
        {
            // Ties in parameter count go to whichever constructor GetConstructors lists first. A
            // type with no public constructor makes First throw.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => GetInstance(p.ParameterType)).ToArray());
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            Func<object> factory;
            if (_Registrations.TryGetValue(Tuple.Create(serviceType, key), out factory))
                return factory();
            // Only unnamed requests fall back to construction; a named miss throws.
            if (key == null && serviceType.IsClass && !serviceType.IsAbstract)
                return Create(serviceType);
            throw new InvalidOperationException(string.Format("{0} ({1}) is not registered.", serviceType, key));
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Runs every factory registered for the type, under any name.
            return _Registrations.Where(r => r.Key.Item1 == serviceType).Select(r => r.Value()).ToList();
        }
    }
}
