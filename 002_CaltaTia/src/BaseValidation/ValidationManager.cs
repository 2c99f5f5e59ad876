/*
 * Hands out input validators. Each static method creates a new validator and returns it as
 * IBaseValidator, so every caller gets its own instance and settings such as IsPositiveNumber
 * never carry over between callers.
 */
using System;

namespace CaltaTia.BaseValidation
{
    public class ValidationManager
    {
        #region 构造函数
        public ValidationManager()
        { }
        #endregion

        #region 公共静态方法
        //通过类型获取校验器
        public static IBaseValidator GetValidator(Type type)
        {
            IBaseValidator objValidator = null;
            // Only decimal and DateTime are mapped here; any other type, such as int or string,
            // returns null, so callers must check the result before using it.
            if (type == typeof(decimal))
            {
                objValidator = new DecimalValidator();
            }
            else if (type == typeof(DateTime))
            {
                objValidator = new DateTimeValidator();
            }
            else
            {
                return null;
            }
            return objValidator;
        }

        public static IBaseValidator GetDecimalValidator()
        {
            return new DecimalValidator();
        }

        public static IBaseValidator GetDecimalValidator(bool IsPositiveNumber)
        {
            DecimalValidator objValidator = new DecimalValidator();
            // The range is set on the concrete DecimalValidator before the object is returned as
            // IBaseValidator.
            objValidator.IsPositiveNumber = IsPositiveNumber; //设置值域
            return objValidator;
        }

        public static IBaseValidator GetNumberValidator()
        {
            return new NumberValidator();
        }

        public static IBaseValidator GetNumberValidator(bool IsPositiveNumber)
        {
            NumberValidator objValidator = new NumberValidator();
            // Works the same way as the decimal overload, but on a NumberValidator.
            objValidator.IsPositiveNumber = IsPositiveNumber; //设置值域
            return objValidator;
        }

        public static IBaseValidator GetDateTimeValidator()
        {
            return new DateTimeValidator();
        }

        public static IBaseValidator GetMonthValidator()
        {
            return new MonthValidator();
        }

        public static IBaseValidator GetNumToTimeValidator()
        {
            return new NumToTimeValidator();
        }

        public static IBaseValidator GetEnumValidator()
        {
            return new EnumValidator();
        }
        #endregion
    }
}
