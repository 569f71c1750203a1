/*
 * Init registers process-wide hooks: property, field and method access requested through MyCmn's
 * ValueProc is routed to FastReflectionLib's cached accessors and invokers, and
 * MyDate.RenderFormat is given a formatter. Code that reads values reflectively or renders dates
 * through MyDate relies on these being set first.
 */
using FastReflectionLib;
using MyCmn;
using System;

namespace ExecApp
{
    /// <summary>
    /// 与应用程序耦合的逻辑
    /// </summary>
    public static class MyApp
    {
        public static void Init()
        {
            #region 属性/字段/方法访问
            ValueProc.OnGetPropertyValue += (obj, prop) =>
            {
                return FastReflectionLib.FastReflectionCaches.PropertyAccessorCache.Get(prop).GetValue(obj);
            };

            ValueProc.OnSetPropertyValue += (obj, prop, val) =>
            {
                FastReflectionLib.FastReflectionCaches.PropertyAccessorCache.Get(prop).SetValue(obj, val);
            };

            ValueProc.OnGetFieldValue += (obj, prop) =>
            {
                return prop.FastGetValue(obj);

            };

            ValueProc.OnSetFieldValue += (obj, prop, val) =>
            {
                prop.FastSetValue(obj, val);

            };

            ValueProc.OnInvoke += (obj, method, arguments) =>
            {
                return FastReflectionCaches.MethodInvokerCache.Get(method).Invoke(obj, arguments);
            };
            #endregion

            MyDate.RenderFormat = date =>
            {
                if (!date.HasValue()) return System.String.Empty;

                var format = "yyyy-MM-dd";
                // Time appears only when hour, minute or second is nonzero: midnight gives
                // yyyy-MM-dd, 13:45 adds HH:mm, and 00:00:30 adds it too, showing 00:00 since
                // seconds are not formatted.
                if (date.Hour != 0 || date.Minute != 0 || date.Second != 0)
                {
                    format += " HH:mm";
                }

                return date.ToString(format);
            };

            
        }
    }
}
