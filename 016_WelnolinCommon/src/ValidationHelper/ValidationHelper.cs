/*
 * Checks form input and returns a ValidationResult, prefixing each error with the field name built
 * by GetErrorPrefix. Each check stops at its first failure, so one result carries one message.
 */
using System.Text.RegularExpressions;

namespace Welnolin.Common.ValidationHelper
{
    public static class ValidationHelper
    {
        public static ValidationResult ValidateHexShortStr(string stringToValidate, string fieldName)
        {
            // A short is four hex digits, so up to four characters are allowed.
            return ValidateHexStr(stringToValidate, 4, fieldName);
        }

        public static ValidationResult ValidateHexStr(string stringToValidate, int length, string fieldName)
        {
            var errorPrefix = GetErrorPrefix(fieldName);
            // Length is checked before content. The pattern then needs at least one character, so
            // an empty string fails as containing invalid characters, and spaces or a "0x" prefix
            // are rejected too.
            if (stringToValidate.Length > length)
            {
                return ValidationResult.GetError(errorPrefix + "Длина числа не должна быть больше " + length);
            }

            var patternOfHex = "^[0-9a-fA-F]+$";
            if (Regex.IsMatch(stringToValidate, patternOfHex))
            {
                return ValidationResult.GetSuccess();
            }

            return ValidationResult.GetError(errorPrefix + "Число содержит недопустимые символы");
        }

        public static ValidationResult ValidateStr(string stringToValidate, int length)
        {
            // Passes a null field name, so errors carry no prefix.
            return ValidateStr(stringToValidate, length, null);
        }

        public static ValidationResult ValidatePositiveZeroValue(ushort valueToValidate, string fieldName)
        {
            var errorPrefix = GetErrorPrefix(fieldName);
            if (valueToValidate < 0)
            {
                return ValidationResult.GetError(errorPrefix + "Значение должно быть больше либо равно нулю");
            }

            return ValidationResult.GetSuccess();
        }

        public static ValidationResult ValidateStr(string stringToValidate, int length, string fieldName)
        {
            var errorPrefix = GetErrorPrefix(fieldName);
            // Emptiness is reported before length.
            if (stringToValidate.Length == 0)
            {
                return ValidationResult.GetError(errorPrefix + "Строка не может быть пустой");
            }

            if (stringToValidate.Length > length)
            {
                return ValidationResult.GetError(errorPrefix + "Длина строки не должна быть больше " + length);
            }

            return ValidationResult.GetSuccess();
        }

        public static string GetErrorPrefix(string fieldName)
        {
            // A name gives the quoted name followed by a colon with no space, so the message
            // follows it directly; null gives no prefix.
            return fieldName == null ? "" : "Ошибка в поле \"" + fieldName + "\":";
        }

        public static ValidationResult ValidateUShortString(string ushortStr, string fieldName)
        {
            if (string.IsNullOrEmpty(ushortStr))
                return ValidationResult.GetError(GetErrorPrefix(fieldName) + "Значение не может быть пустым");
            // TryParse fails both on non-digits and on values above 65535, so "70000" is also
            // reported as containing invalid characters.
            if (!ushort.TryParse(ushortStr, out var _))
                return ValidationResult.GetError(GetErrorPrefix(fieldName) + "Значение содержит недопустимые символы");
            return ValidationResult.GetSuccess();
        }

        public static ValidationResult ValidateAccess(string valueToValidate, string fieldName)
        {
            var errorPrefix = GetErrorPrefix(fieldName);
            var stringToValidate = valueToValidate;
            // One to four characters, each 0 to 3: "0123" passes, while "01234", "4" and "" fail.
            var patternOfAccess = @"^[0-3]{1,4}$";
            if (!Regex.IsMatch(stringToValidate, patternOfAccess))
            {
                return ValidationResult.GetError(errorPrefix + "Значение доступа содержит недопустимые символы");
            }

            return ValidationResult.GetSuccess();
        }
    }
}
