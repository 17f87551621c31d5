/*
 * Lets PropertyGrid turn typed text into the edited property's own type through
 * Convert.ChangeType. For example, "42" typed for an int property becomes 42.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Ixtario.Classes
{
    /// <summary>
    /// Преобразователь значения свойства сущности (ссылки на объект, кода) для PropertyGrid: строка в тип свойства
    /// </summary>
    public class ObjectConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Without a context or property descriptor the target type is not known, so the base
            // converter handles the value.
            if (value is string && context != null && context.PropertyDescriptor != null)
                return Convert.ChangeType(value, context.PropertyDescriptor.PropertyType, culture);
            return base.ConvertFrom(context, culture, value);
        }
    }
}
