/*
 * A process-wide registry mapping a service type to a single object, reached through the lazily
 * created Instance. Registering a type again replaces the earlier object. Looking up an
 * unregistered type yields null. The SafeInvoke helpers run a callback only when a service is
 * present.
 */
using System;
using System.Collections.Generic;

namespace Lorvivo.AmalgamationTool
{
    public class ServiceLocator : IServiceProvider
    {
        private static ServiceLocator _instance;
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        private ServiceLocator()
        {
        }

        public static ServiceLocator Instance
        {
            get
            {
                // The locator is created on first access; the private constructor makes this the
                // only way to obtain one.
                if (_instance == null)
                {
                    _instance = new ServiceLocator();
                }
                return _instance;
            }
        }

        public void RegisterService(Type serviceType, Type instanceType)
        {
            // The instance is built at once through its public parameterless constructor, and
            // every later lookup returns that same object.
            _services[serviceType] = System.Activator.CreateInstance(instanceType);
        }

        public void RegisterService(Type serviceType, Object serviceInstance)
        {
            _services[serviceType] = serviceInstance;
        }

        public object GetService(Type serviceType)
        {
            object service;
            _services.TryGetValue(serviceType, out service);
            return service;
        }

        public T GetService<T>()
        {
            object service;
            _services.TryGetValue(typeof(T), out service);
            // An unregistered T yields default(T), which is null for interfaces; a registered
            // object of an incompatible type makes the cast throw.
            return (T) service;
        }


        public TResult SafeInvoke<TSource, TResult>(Func<TSource, TResult> fn)
            where TSource : class
        {
            var service = (TSource) GetService(typeof (TSource));

            if (service != null)
            {
                return fn(service);
            }

            // With no service registered, default(TResult) is returned, for example 0 for int,
            // which cannot be told apart from a real zero result.
            return default(TResult);
        }

        public void SafeInvoke<TSource>(Action<TSource> fn)
            where TSource : class
        {
            var service = (TSource)GetService(typeof(TSource));

            if (service != null)
            {
                fn(service);
            }
        }
    }
}
