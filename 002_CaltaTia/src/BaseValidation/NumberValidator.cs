/*
 * Checks that a value's text is a whole number, and when IsPositiveNumber is set also
 * non-negative, filling in the inherited message and validation code as it goes.
 */
using System;
using System.Text.RegularExpressions;

namespace CaltaTia.BaseValidation
{
    public class NumberValidator : BaseValidator ,IBaseValidator
    {
        bool _IsPositiveNumber = false;

        /// <summary>
        /// 初始化数值校验器实例
        /// </summary>
        public NumberValidator()
        {
            
        }

        #region IBaseValidator 成员

        /// <summary>
        /// 判断objValue是否匹配;
        /// 返回true表示匹配;
        /// 返回false表示不匹配.
        /// </summary>
        /// <param name="objValue">需要检查的对象</param>
        /// <returns>检查是否匹配</returns>
        public bool IsValid(object objValue)
        {
            _intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
            // Null, DBNull and empty text count as empty, and the result is then whatever
            // _IsCanNull allows.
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
            // Accepts an optional minus sign followed only by digits: "-12" passes, while "+5",
            // "1.0" and " 7" fail. Non-negative mode drops the sign, so "-12" fails there.
            string pattern = "^(-?\\d+)$";
            _strMessage = "必须是整数！";
            if (_IsPositiveNumber)
            {
                pattern = "^\\d+$";
                _strMessage = "必须是非负整数！";
            }
            // Without RegexOptions.ECMAScript, \d also matches decimal digits of other scripts.
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            bool _IsSuccess = regex.IsMatch(strTmpValue);
            if (_IsSuccess)
                _strMessage = "数据校验通过！";
             else
                _intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
            return _IsSuccess;
        }

        /// <summary>
        /// 获取或设置只能为非负整数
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
