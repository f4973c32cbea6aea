using System;
using System.Diagnostics;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    /// <summary>
    /// Registration, logging and service calls through the container behind the IServiceLocator.
    /// </summary>
    public static class ContainerExtensions
    {
        public enum LifetimePolicy
        {
            /// <summary>One instance per container, created on first use.</summary>
            ContainerControlled
        }

        /// <summary>A new TTo on each resolve of TFrom under the name.</summary>
        public static void RegisterType<TFrom, TTo>(this IServiceLocator serviceLocator, string name) where TTo : TFrom
        {
            var container = (ServiceLocatorContainer)serviceLocator;
            container.Register(typeof(TFrom), name, () => container.Create(typeof(TTo)));
        }

        public static void RegisterType<TFrom, TTo>(this IServiceLocator serviceLocator, LifetimePolicy lifetimePolicy) where TTo : TFrom
        {
            RegisterTypeForServiceScope<TFrom, TTo>(serviceLocator, null, lifetimePolicy);
        }

        /// <summary>Registers TTo for the named service scope (for the whole container without one).</summary>
        public static void RegisterTypeForServiceScope<TFrom, TTo>(this IServiceLocator serviceLocator, string serviceScope, LifetimePolicy lifetimePolicy) where TTo : TFrom
        {
            var container = (ServiceLocatorContainer)serviceLocator;
            var instance = new Lazy<object>(() => container.Create(typeof(TTo)));
            container.Register(typeof(TFrom), serviceScope, () => instance.Value);
        }

        public static void RegisterInstance<T>(this IServiceLocator serviceLocator, T instance)
        {
            ((ServiceLocatorContainer)serviceLocator).Register(typeof(T), null, () => instance);
        }

        public static void WriteLog(this IServiceLocator serviceLocator, TraceEventType eventType, string message)
        {
            Trace.WriteLine(message, eventType.ToString());
        }

        /// <summary>Calls the service that the container's channel for TService leads to.</summary>
        public static void ExecuteChannelAction<TService>(this IServiceLocator serviceLocator, Action<TService> action)
        {
            action(serviceLocator.GetInstance<TService>());
        }
    }
}
