/*
 * Checks that a value's text is a floating-point number, in the manner of NumberValidator.
 */
using System;
using System.Text.RegularExpressions;

namespace CaltaTia.BaseValidation
{
    /// <summary>
    /// Its IsValid reports through inherited fields: a message, a result code and, on success, the
    /// parsed double.
    /// </summary>
    public class DoubleValidator : BaseValidator, IBaseValidator
    {
        public DoubleValidator()
        {
        }

        #region IBaseValidator 成员

        public bool IsValid(object objValue)
        {
            // Reset on every call so that an earlier failure code does not carry over.
            _intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
            // Null, DBNull and values whose text is empty are one case, and only _IsCanNull
            // decides it.
            if (objValue == null || objValue == DBNull.Value || objValue.ToString() == "")
            {
                if (!this._IsCanNull)
                {
                    _strMessage = "不能为空！";
                    _intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
                }
                else
                    _strMessage = "数据校验通过！";
                return this._IsCanNull;
            }
            string strTmpValue = objValue.ToString();
            // Accepts an optional minus, then digits, an optional fraction and an optional
            // exponent: "-1.5e3" and "2E-4" pass, while "+1", ".5", "1." and " 1" fail.
            Regex regex = new Regex("^-?\\d+(\\.\\d+)?([eE][-+]?\\d+)?$");
            bool _IsSuccess = regex.IsMatch(strTmpValue);
            if (_IsSuccess)
            {
                _strMessage = "数据校验通过！";
                _objValidatedValue = Convert.ToDouble(strTmpValue);
            }
            else
            {
                _strMessage = "必须是数值！";
                _intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
            }
            return _IsSuccess;
        }

        #endregion
    }
}
