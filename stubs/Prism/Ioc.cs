// Stand-in for Prism's container (Prism.Ioc), which no package registry serves here: a small
// container that the start fills with instances; any other class is built through its
// public constructor, its parameters resolved from the container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        T Resolve<T>();
        object Resolve(Type type);
    }

    public class Container : IContainerProvider
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public Container()
        {
            RegisterInstance<IContainerProvider>(this);
        }

        public void RegisterInstance<T>(T instance)
        {
            _instances[typeof(T)] = instance;
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            if (_instances.TryGetValue(type, out var instance))
                return instance;
            if (type.IsAbstract)
                throw new InvalidOperationException("Nothing is registered for " + type.FullName);
            var constructor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public)
                .OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }
}
