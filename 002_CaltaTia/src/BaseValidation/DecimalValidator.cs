/*
 * Checks that a value's text is a decimal number, and when IsPositiveNumber is set also
 * non-negative, in the manner of NumberValidator.
 */
using System;
using System.Text.RegularExpressions;

namespace CaltaTia.BaseValidation
{
    public class DecimalValidator : BaseValidator, IBaseValidator
    {
        bool _IsPositiveNumber = false;

        public DecimalValidator()
        {
        }

        #region IBaseValidator 成员

        public bool IsValid(object objValue)
        {
            // The code is reset on every call, and the message is always overwritten below, so
            // both describe only this check.
            _intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
            if (objValue == null || objValue == DBNull.Value || objValue.ToString() == "")
            {
                if (!this._IsCanNull)
                {
                    _strMessage = "不能为空！";
                    _intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
                }
                else
                    _strMessage = "数据校验通过！";
                // An empty value passes exactly when IsCanNull is set, and no value is stored.
                return this._IsCanNull;
            }
            string strTmpValue = objValue.ToString();
            // Allows an optional minus sign, digits, and an optional fraction with at least one
            // digit: "-3.5" passes, while ".5", "3.", "+1" and "1e3" fail.
            string pattern = "^-?\\d+(\\.\\d+)?$";
            // The failure message is set in advance and replaced only on success.
            _strMessage = "必须是数值！";
            if (_IsPositiveNumber)
            {
                // With no minus sign allowed, "0" passes but "-0" fails.
                pattern = "^\\d+(\\.\\d+)?$";
                _strMessage = "必须是非负数值！";
            }
            Regex regex = new Regex(pattern);
            bool _IsSuccess = regex.IsMatch(strTmpValue);
            if (_IsSuccess)
            {
                _strMessage = "数据校验通过！";
                // The validated value is stored only on success.
                _objValidatedValue = Convert.ToDecimal(strTmpValue);
            }
            else
                _intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
            return _IsSuccess;
        }

        /// <summary>
        /// 获取或设置只能为非负数
        /// </summary>
        public bool IsPositiveNumber
        {
            get
            {
                return _IsPositiveNumber;
            }
            set
            {
                _IsPositiveNumber = value;
            }
        }

        #endregion
    }
}
