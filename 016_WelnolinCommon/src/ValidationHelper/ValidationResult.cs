/*
 * Outcome of one validation. The private constructor leaves two ways to create one: GetSuccess,
 * with an empty message and IsValid true, and GetError, with the given message and IsValid false.
 */
namespace Welnolin.Common.ValidationHelper
{
    public class ValidationResult
    {
        private ValidationResult(string message, bool isValid)
        {
            Message = message;
            IsValid = isValid;
        }

        public string Message { get; set; }

        public bool IsValid { get; set; }

        public static ValidationResult GetSuccess()
        {
            return new ValidationResult("",
                true);
        }

        public static ValidationResult GetError(string errorMessage)
        {
            return new ValidationResult(errorMessage,
                false);
        }
    }
}
