/*
 * Exercises the validation and conversion helpers through xUnit facts. Validators come from
 * ValidationManager, get a string through IsValid, and then have their value, message or code read
 * back, so each read reflects the latest IsValid call.
 */
using CaltaTia.BasePublic;
using CaltaTia.BaseValidation;
using Xunit;

namespace Tests
{
    public class ValidationTests
    {
        [Fact]
        public void DecimalValidatorFromManagerChecksSignAndEmptiness()
        {
            IBaseValidator objValidator = ValidationManager.GetDecimalValidator(true);
            Assert.True(objValidator.IsValid("12.50"));
            // The parsed decimal is read only after a successful IsValid on the same instance.
            Assert.Equal(12.50m, objValidator.GetValidatedValue());
            Assert.False(objValidator.IsValid("-1.5"));
            // A negative number fails the validator created with true, and the failure is reported
            // as code 1.
            Assert.Equal(1, objValidator.GetValidationCode());
            Assert.False(ValidationManager.GetDecimalValidator().IsValid("1.2.3"));
            Assert.False(ValidationManager.GetDecimalValidator().IsValid(""));
            // A type with no matching validator yields null rather than a fallback validator.
            Assert.Null(ValidationManager.GetValidator(typeof(int)));
        }

        [Fact]
        public void MonthValidatorFromManagerRefusesEmptyUnlessAllowedAndCodesEachFailure()
        {
            IBaseValidator objValidator = ValidationManager.GetMonthValidator();
            Assert.False(objValidator.IsValid(null));
            Assert.Equal("不能为空！", objValidator.GetMessage());
            Assert.Equal(1, objValidator.GetValidationCode());
            ((BaseValidator)objValidator).IsCanNull = true;
            Assert.True(objValidator.IsValid(null));

            // A fresh validator is fetched so that the IsCanNull change above does not carry into
            // the format checks.
            objValidator = ValidationManager.GetMonthValidator();
            Assert.False(objValidator.IsValid("2024-13"));
            Assert.Equal(1, objValidator.GetValidationCode());
            // A slash separator is accepted as well as a dash.
            Assert.True(ValidationManager.GetMonthValidator().IsValid("2024/03"));
        }

        [Fact]
        public void ContainerStopsAtFirstFailingValidatorAndTakesItsMessage()
        {
            ValidatorContainer objContainer = new ValidatorContainer();
            objContainer.AddValidator("number", ValidationManager.GetNumberValidator(true));
            Assert.True(objContainer.IsValid("42"));
            Assert.False(objContainer.IsValid("-42"));
            // The container reports the message of the validator that failed.
            Assert.Equal("必须是非负整数！", objContainer.GetMessage());
            Assert.Equal(1, objContainer.GetValidationCode());
        }

        [Fact]
        public void ConversionsFallBackToDefaultOnBadInput()
        {
            Assert.Equal(3.25, BasePubfun.ConvertToDouble("3.25"));
            Assert.Equal(7, BasePubfun.ConvertToDouble("abc", 7));
            Assert.Equal(-2.5m, BasePubfun.ConvertToDecimal("-2.5"));
            Assert.Equal(9, BasePubfun.ConvertToDecimal(System.DBNull.Value, 9));
            Assert.Equal(12, BasePubfun.ConvertToInt32("12"));
            Assert.Equal(5, BasePubfun.ConvertToInt32(null, 5));
            // 300 does not fit in a byte, so the default of zero is expected.
            Assert.Equal((byte)0, BasePubfun.ConvertToByte("300"));
            Assert.Equal(1234567890123L, BasePubfun.ConvertToInt64("1234567890123"));
            // a fraction that the double validator accepts is rounded
            Assert.Equal(2, BasePubfun.ConvertToInt32("1.6"));
            // Negative fractions round away from zero here, so -1.6 becomes -2.
            Assert.Equal(-2L, BasePubfun.ConvertToInt64("-1.6"));
        }
    }
}
