/*
 * Reflection helpers that call a method, or read and write a property, by name on an object's
 * runtime type. Most of them return null or do nothing on null input, a missing member or any
 * exception, while InvokeBestMatch lets exceptions propagate.
 */
using System.Linq;
using System.Reflection;

namespace Logging
{
    public static class ReflectionExtensions
    {
        public static object InvokeMethod(this object target, string name, params object[] args)
        {
            if (target == null || name == null)
                return null;
            try
            {
                // Looks up by name only, so an overloaded name throws an ambiguity error, which
                // the catch turns into null, as it does with exceptions thrown by the called
                // method.
                var methodInfo = target.GetType()
                  .GetMethod(name,
                             BindingFlags.Public |
                             BindingFlags.Instance |
                             BindingFlags.Static |
                             BindingFlags.NonPublic);
                if (methodInfo != null)
                    return methodInfo.Invoke(target, args);
            }
            catch
            {
            }
            // Null also comes back from void methods, so a caller cannot tell success from
            // failure.
            return null;
        }

        public static object InvokeBestMatch(this object target, string name, params object[] args)
        {
            var type = target.GetType();
            // Argument types come from the runtime types of args, so a null element throws here.
            System.Type[] types = args != null ? args.Select(x => x.GetType()).ToArray() : new System.Type[0];
            BindingFlags bindingAttr = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodInfo method = null;
            // Searches the type and then each base type until a method matching the name and
            // argument types is found.
            while (method == null && type != null)
            {
                method = type.GetMethod(name, bindingAttr, System.Type.DefaultBinder, types, null);
                type = type.BaseType;
            }
            if (method == null)
                return null;
            return method.Invoke(target, args);
        }

        public static object GetPropertyValue(this object target, string name)
        {
            if ((target == null) || (name == null))
                return null;

            try
            {
                // GetProperty with no flags finds only public properties.
                var propertyInfo = target.GetType().GetProperty(name);
                if (propertyInfo != null)
                    return propertyInfo.GetValue(target, null);
            }
            catch
            {
            }
            return null;
        }

        public static void SetPropertyValue(this object target, string name, object value)
        {
            if ((target == null) || (name == null))
                return;

            try
            {
                var propertyInfo = target.GetType().GetProperty(name);
                if (propertyInfo != null)
                    propertyInfo.SetValue(target, value, null);
            }
            catch
            {
            }
        }
    }
}
