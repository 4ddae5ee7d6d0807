/*
 * Checks, as a DataAnnotations attribute, that at least one of two named properties of the
 * validated object holds a non-empty string. The value of the property it sits on is ignored, and
 * both named properties are read by reflection from the validated instance. A name the type lacks
 * yields a failure naming that member, not an exception.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SidusisCoverage.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class EitherRequiredAttribute : ValidationAttribute
    {
        private readonly string _field1;
        private readonly string _field2;

        public EitherRequiredAttribute(string field1, string field2)
        {
            _field1 = field1;
            _field2 = field2;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var field1Info = validationContext.ObjectType.GetProperty(_field1);
            if (field1Info == null)
                return new ValidationResult($"Unknown property: {_field1}", new[] { _field1 });

            var field2Info = validationContext.ObjectType.GetProperty(_field2);
            if (field2Info == null)
                return new ValidationResult($"Unknown property: {_field2}", new[] { _field2 });

            var field1Value = field1Info.GetValue(validationContext.ObjectInstance);
            // Only a non-empty string counts as filled in; any other value becomes null under the
            // 'as string' cast and fails.
            if (field1Value != null && !string.IsNullOrEmpty(field1Value as string))
                return ValidationResult.Success;

            var field2Value = field2Info.GetValue(validationContext.ObjectInstance);
            if (field2Value != null && !string.IsNullOrEmpty(field2Value as string))
                return ValidationResult.Success;

            return new ValidationResult($"EMAIL LUB TELEFON - WYMAGANE", new[] { _field1, _field2 });
        }
    }
}
