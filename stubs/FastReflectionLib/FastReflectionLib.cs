/*
 * Stand-in for FastReflectionLib, which no package registry here serves: only the members that
 * ExecApp's MyApp.Init calls. Accessors and invokers are compiled once per member into delegates
 * and cached.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace FastReflectionLib
{
    public class PropertyAccessor
    {
        private readonly Func<object, object> getter;
        private readonly Action<object, object> setter;

        public PropertyAccessor(PropertyInfo property)
        {
            var instance = Expression.Parameter(typeof(object), "instance");
            var value = Expression.Parameter(typeof(object), "value");
            var target = property.GetGetMethod(true) != null && property.GetGetMethod(true).IsStatic
                ? null : Expression.Convert(instance, property.DeclaringType);
            if (property.CanRead && property.GetIndexParameters().Length == 0)
                getter = Expression.Lambda<Func<object, object>>(
                    Expression.Convert(Expression.Property(target, property), typeof(object)), instance).Compile();
            setter = (o, v) => property.SetValue(o, v, null);
            if (property.CanWrite && property.GetIndexParameters().Length == 0 && !property.DeclaringType.IsValueType)
                setter = Expression.Lambda<Action<object, object>>(
                    Expression.Assign(Expression.Property(target, property), Expression.Convert(value, property.PropertyType)), instance, value).Compile();
        }

        public object GetValue(object instance) { return getter(instance); }

        public void SetValue(object instance, object value) { setter(instance, value); }
    }

    public class MethodInvoker
    {
        private readonly Func<object, object[], object> invoker;

        public MethodInvoker(MethodInfo method)
        {
            var instance = Expression.Parameter(typeof(object), "instance");
            var arguments = Expression.Parameter(typeof(object[]), "arguments");
            var args = method.GetParameters().Select((p, i) => (Expression)Expression.Convert(
                Expression.ArrayIndex(arguments, Expression.Constant(i)), p.ParameterType)).ToArray();
            var call = Expression.Call(method.IsStatic ? null : Expression.Convert(instance, method.DeclaringType), method, args);
            var body = method.ReturnType == typeof(void)
                ? (Expression)Expression.Block(call, Expression.Constant(null))
                : Expression.Convert(call, typeof(object));
            invoker = Expression.Lambda<Func<object, object[], object>>(body, instance, arguments).Compile();
        }

        public object Invoke(object instance, params object[] parameters) { return invoker(instance, parameters); }
    }

    public class Cache<TKey, TValue>
    {
        private readonly ConcurrentDictionary<TKey, TValue> items = new ConcurrentDictionary<TKey, TValue>();
        private readonly Func<TKey, TValue> create;

        public Cache(Func<TKey, TValue> create) { this.create = create; }

        public TValue Get(TKey key) { return items.GetOrAdd(key, create); }
    }

    public static class FastReflectionCaches
    {
        public static readonly Cache<PropertyInfo, PropertyAccessor> PropertyAccessorCache = new Cache<PropertyInfo, PropertyAccessor>(p => new PropertyAccessor(p));
        public static readonly Cache<MethodInfo, MethodInvoker> MethodInvokerCache = new Cache<MethodInfo, MethodInvoker>(m => new MethodInvoker(m));
        public static readonly Cache<FieldInfo, Tuple<Func<object, object>, Action<object, object>>> FieldAccessorCache =
            new Cache<FieldInfo, Tuple<Func<object, object>, Action<object, object>>>(f =>
            {
                var instance = Expression.Parameter(typeof(object), "instance");
                var value = Expression.Parameter(typeof(object), "value");
                var field = Expression.Field(f.IsStatic ? null : Expression.Convert(instance, f.DeclaringType), f);
                var get = Expression.Lambda<Func<object, object>>(Expression.Convert(field, typeof(object)), instance).Compile();
                Action<object, object> set = (o, v) => f.SetValue(o, v);
                if (!f.IsInitOnly && !f.IsLiteral && !f.DeclaringType.IsValueType)
                    set = Expression.Lambda<Action<object, object>>(Expression.Assign(field, Expression.Convert(value, f.FieldType)), instance, value).Compile();
                return Tuple.Create(get, set);
            });
    }

    public static class FieldInfoExtensions
    {
        public static object FastGetValue(this FieldInfo field, object instance)
        {
            return FastReflectionCaches.FieldAccessorCache.Get(field).Item1(instance);
        }

        public static void FastSetValue(this FieldInfo field, object instance, object value)
        {
            FastReflectionCaches.FieldAccessorCache.Get(field).Item2(instance, value);
        }
    }
}
