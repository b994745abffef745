// Stands in for Syncfusion's Blazor components (paid, not served): the value plumbing the
// plain-HTML stand-in components share (item fields, conversions, chained handlers).
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor
{
    internal static class SfValue
    {
        /// <summary>
        /// Reads the named property or field of an item; a plain value (string, number, date)
        /// is its own field. Falls back to the item itself when it has no such member.
        /// </summary>
        internal static object Field(object item, string name)
        {
            if (item == null)
                return null;
            Type type = item.GetType();
            if (string.IsNullOrEmpty(name) || IsPlain(type))
                return item;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            PropertyInfo property = type.GetProperty(name, flags);
            if (property != null && property.GetIndexParameters().Length == 0)
                return property.GetValue(item);
            FieldInfo field = type.GetField(name, flags);
            if (field != null)
                return field.GetValue(item);
            return item;
        }

        internal static bool IsPlain(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid);
        }

        /// <summary>The text a value is matched by (option values, selection keys).</summary>
        internal static string Key(object value)
        {
            return value switch
            {
                null => null,
                string s => s,
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString()
            };
        }

        internal static T ConvertTo<T>(object value)
        {
            return (T)ConvertTo(value, typeof(T));
        }

        internal static object ConvertTo(object value, Type target)
        {
            if (value == null || (value is string s0 && s0.Length == 0 && target != typeof(string)))
                return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;
            if (target.IsInstanceOfType(value))
                return value;
            Type type = Nullable.GetUnderlyingType(target) ?? target;
            if (type == typeof(string))
                return Key(value);
            if (type.IsEnum)
                return value is string name ? Enum.Parse(type, name, true) : Enum.ToObject(type, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (value is string text && converter.CanConvertFrom(typeof(string)))
                return converter.ConvertFromInvariantString(text);
            return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
        }

        /// <summary>True when a bound value holds several entries (string[], List&lt;T&gt;).</summary>
        internal static bool IsMany(Type type)
        {
            return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type);
        }

        /// <summary>The keys of the entries a bound value holds (one for a single value).</summary>
        internal static List<string> Keys(object value)
        {
            List<string> keys = new List<string>();
            if (value == null)
                return keys;
            if (value is IEnumerable many && value is not string)
            {
                foreach (object entry in many)
                    if (entry != null)
                        keys.Add(Key(entry));
            }
            else
            {
                keys.Add(Key(value));
            }
            return keys;
        }

        /// <summary>
        /// Builds the bound value from the chosen entries: an array or list for a multi-value
        /// binding (null when nothing is chosen), else the first entry.
        /// </summary>
        internal static TValue Build<TValue>(IList<object> values)
        {
            Type target = typeof(TValue);
            if (!IsMany(target))
                return values.Count == 0 ? default : ConvertTo<TValue>(values[0]);
            if (values.Count == 0)
                return default;
            Type element = target.IsArray ? target.GetElementType()
                : target.IsGenericType ? target.GetGenericArguments()[0] : typeof(object);
            Array array = Array.CreateInstance(element, values.Count);
            for (int i = 0; i < values.Count; i++)
                array.SetValue(ConvertTo(values[i], element), i);
            if (target.IsAssignableFrom(array.GetType()))
                return (TValue)(object)array;
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            foreach (object entry in array)
                list.Add(entry);
            return (TValue)list;
        }

        /// <summary>
        /// Splits the attributes a caller passed beyond the declared parameters into the ones
        /// rendered on the element and the change handler the component calls after its own.
        /// </summary>
        internal static Dictionary<string, object> Without(Dictionary<string, object> attributes, string name)
        {
            if (attributes == null)
                return null;
            Dictionary<string, object> rest = new Dictionary<string, object>(attributes, StringComparer.OrdinalIgnoreCase);
            rest.Remove(name);
            return rest;
        }

        internal static Task InvokeAttribute(Dictionary<string, object> attributes, string name, ChangeEventArgs e)
        {
            if (attributes == null)
                return Task.CompletedTask;
            foreach (KeyValuePair<string, object> attribute in attributes)
            {
                if (!string.Equals(attribute.Key, name, StringComparison.OrdinalIgnoreCase))
                    continue;
                switch (attribute.Value)
                {
                    case EventCallback<ChangeEventArgs> typed:
                        return typed.InvokeAsync(e);
                    case EventCallback plain:
                        return plain.InvokeAsync(e);
                    case Func<ChangeEventArgs, Task> asyncHandler:
                        return asyncHandler(e);
                    case Action<ChangeEventArgs> handler:
                        handler(e);
                        return Task.CompletedTask;
                    case Func<Task> asyncAction:
                        return asyncAction();
                    case Action action:
                        action();
                        return Task.CompletedTask;
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>A DOM change value as a boolean (checkbox state).</summary>
        internal static bool IsOn(object value)
        {
            return value switch
            {
                bool b => b,
                string s => bool.TryParse(s, out bool parsed) ? parsed : string.Equals(s, "on", StringComparison.OrdinalIgnoreCase),
                _ => false
            };
        }
    }
}
