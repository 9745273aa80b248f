/*
 * Maps each registered type to one instance. Registering the same type again replaces the
 * instance, and resolving an unregistered type throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace Ralsaza.Client
{
    public sealed class Container : IContainer
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public void Register<T>(T instance) where T : class
        {
            _instances[typeof(T)] = instance;
        }

        public T Resolve<T>()
        {
            return (T)_instances[typeof(T)];
        }
    }
}
