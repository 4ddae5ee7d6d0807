/*
 * Extension methods that map enum values to and from their Description attribute text, falling
 * back to the member name. They also turn strings and integers into enum values by name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace SidusisCoverage.Helper
{
    public static class EnumHelper
    {
        /// <summary>
        /// Returns null when T is not an enum. Otherwise it returns the first Description on the
        /// matching field, or the value's name when there is none. A combined flags value has no
        /// single field, so its name string comes back.
        /// </summary>
        public static string GetDescription<T>(this T enumValue)
        where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
                return null;

            string description = enumValue.ToString();

            FieldInfo fieldInfo = enumValue.GetType().GetField(enumValue.ToString());

            if (fieldInfo != null)
            {
                object[] attrs = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if (attrs != null && attrs.Length > 0)
                {
                    description = ((DescriptionAttribute)attrs[0]).Description;
                }
            }
            return description;
        }

        public static T GetValueFromDescription<T>(string description) where T : Enum
        {
            var type = typeof(T);

            foreach (var field in type.GetFields())
            {
                // A member with a Description matches only that text, never its name, and a member
                // without one matches by name. Comparison is case-sensitive and the first match
                // wins.
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }
            throw new ArgumentException("Not found.", nameof(description));
        }

        public static T ToEnum<T>(this string value)
        {
            // Parsing ignores case and throws when no member has that name.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Goes through the member name, so an integer with no named member gives a null name and
        /// Enum.Parse throws.
        /// </summary>
        public static T ToEnum<T>(this int value)
        {
            var name = Enum.GetName(typeof(T), value);
            return name.ToEnum<T>();
        }
    }
}
