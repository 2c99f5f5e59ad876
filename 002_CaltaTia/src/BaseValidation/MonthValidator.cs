/*
 * Checks that a value is a four-digit year followed by a month from 01 to 12, written as YYYYMM,
 * YYYY-MM or YYYY/MM, and on success stores it as YYYY-MM. The constructor joins the three public
 * format patterns into one alternation. MonthFormat can read or replace that pattern. IsValid
 * matches against whichever pattern is current and records a result message for the caller.
 */
using System;
using System.Text.RegularExpressions;

namespace CaltaTia.BaseValidation
{
    /// <summary>
    /// 系统名称： MonthValidator.cs
    /// 功能描述：验证数据格式是否为合法的月份格式
    /// </summary>
    public class MonthValidator : BaseValidator, IBaseValidator
    {
        public string FORMAT_YYYY_MM = "(^\\d{4}-((0[1-9])|([1][0-2]))$)";
        public string FORMAT_YYYYMM = "(^\\d{4}((0[1-9])|([1][0-2]))$)";
        public string FORMAT_YYYY_MM2 = "(^\\d{4}/((0[1-9])|([1][0-2]))$)";

        private string _strDatePattern="";

        public MonthValidator()
        {
            this._strDatePattern = FORMAT_YYYYMM+"|"+FORMAT_YYYY_MM+"|"+FORMAT_YYYY_MM2;
        }

        #region IBaseValidator 成员

        public bool IsValid(Object objValue)
        {
            _intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
            if(objValue==null)
            {
                if(this._IsCanNull)
                {
                    _strMessage ="数据校验通过！";
                    return true;
                }
                else
                {
                    _strMessage = "不能为空！";
                    _intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
                    return false;
                }
            }
            string strValue = objValue.ToString();
            // A new Regex is built on every call, so a pattern set through MonthFormat applies at
            // once.
            Regex regEx = new Regex(this._strDatePattern);
            bool bRet =  regEx.IsMatch(strValue);
            if(!bRet)
            {
                _strMessage = "必须是月份格式！（YYYY-MM或YYYY/MM或YYYYMM）";
                _intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
            }
            else
            {
                string strDate = System.Text.RegularExpressions.Regex.Replace(strValue, "[-: /]", ""); // 去掉日期中的分隔符
                // After separators are stripped, year digits are followed by month digits, so
                // YYYY/MM and YYYYMM both become YYYY-MM. If a replacement MonthFormat accepts
                // text shorter than six characters once separators are removed, Substring throws.
                _objValidatedValue = strDate.Substring(0,4)+"-"+strDate.Substring(4,2);
                _strMessage = "验证通过";
            }

            return bRet;
        }

        /// <summary>
        /// 月份正则表达式
        /// </summary>
        public string MonthFormat
        {
            // Replaces the whole combined pattern, not a single format. The three FORMAT fields
            // are not read again after construction.
            set { _strDatePattern = value;}
            get { return _strDatePattern;}
        }

        #endregion

    }
}
