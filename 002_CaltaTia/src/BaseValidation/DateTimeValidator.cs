/*
 * Accepts a date with optional hour, minute and second in compact digit, dash-separated or
 * slash-separated form. It checks that the value names a real calendar moment and stores it in
 * dash form with only the parts given. The constructor joins the three format strings into one
 * alternation, and IsValid matches against that combined pattern.
 */
using System;
using System.Text.RegularExpressions;

namespace CaltaTia.BaseValidation
{
	/// <summary>
	/// DateTimeValidator 的摘要说明。
	/// </summary>
	public class DateTimeValidator : BaseValidator, IBaseValidator
	{
		public string FORMAT_YYYY_MM_DD_HH_MM_SS = @"(^\d{4}-((0[1-9])|([1][0-2]))-((0[1-9])|([1-2][0-9])|(3[01]))( (([01][0-9])|(2[0-3]))(:[0-5][0-9]){0,2}){0,1}$)";
		public string FORMAT_YYYYMMDDHHMMSS = @"(^\d{4}((0[1-9])|([1][0-2]))((0[1-9])|([1-2][0-9])|(3[01]))((([01][0-9])|(2[0-3]))([0-5][0-9]){0,2}){0,1}$)";
		public string FORMAT_YYYY_MM_DD_HH_MM_SS2 = @"(^\d{4}/((0[1-9])|([1][0-2]))/((0[1-9])|([1-2][0-9])|(3[01]))( (([01][0-9])|(2[0-3]))(:[0-5][0-9]){0,2}){0,1}$)";
		private string _strDatePattern = "";
		public DateTimeValidator()
		{			
			// The public format fields are read only here, so changing them later has no effect;
			// DateFormat replaces the combined pattern instead.
			this._strDatePattern = FORMAT_YYYYMMDDHHMMSS + "|" + FORMAT_YYYY_MM_DD_HH_MM_SS + "|" + FORMAT_YYYY_MM_DD_HH_MM_SS2;
		}
		public bool IsValid(object objValue)
		{
			_intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
			// Only null counts as empty; an empty string goes on to the pattern and fails it.
			if (objValue == null)
			{
				if (_IsCanNull)
				{
					_strMessage = "数据校验通过！";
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
			Regex regex = new Regex(_strDatePattern);

			bool bRtn = regex.IsMatch(strValue);
			if (!bRtn)
			{
				_strMessage = "必须是日期(时间)格式！";
				_intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
			}
			else
			{
				DateTime datetimeNow = System.DateTime.Now;
				// Stripping the separators turns all three forms into positional digits: 8 for the
				// date, 10 with the hour, 12 with the minute, 14 with the second.
				string strTemp = System.Text.RegularExpressions.Regex.Replace(strValue, "[-: /]", "");
				//yyyy-MM-dd HH:mm:ss
				
				string strFormat = "yyyy-MM-dd";
				int nYear = int.Parse(strTemp.Substring(0, 4));
				int nMonth = int.Parse(strTemp.Substring(4 , 2));
				int nDay = int.Parse(strTemp.Substring(6 , 2));
				// Parts not supplied take the current clock time only so that the DateTime can be
				// built; the output format leaves them out.
				int nHour = datetimeNow.Hour;
				int nMinute = datetimeNow.Minute;
				int nSecond = datetimeNow.Second;
				if (strTemp.Length >= 10)
				{
					nHour = int.Parse(strTemp.Substring(8 , 2));
					strFormat = "yyyy-MM-dd HH";
				}
				if (strTemp.Length >= 12)
				{
					nMinute = int.Parse(strTemp.Substring(10 , 2));
					strFormat = "yyyy-MM-dd HH:mm";
				}
				if (strTemp.Length >= 14)
				{
					nSecond = int.Parse(strTemp.Substring(12 , 2));
					strFormat = "yyyy-MM-dd HH:mm:ss";
				}
				try
				{
					// The regex allows day 31 in any month, so an impossible day passes the
					// pattern and is caught here when the constructor throws.
					DateTime dt = new DateTime(nYear,nMonth,nDay,nHour,nMinute,nSecond);
					_objValidatedValue = dt.ToString(strFormat);
				}
				catch (System.Exception Error)
				{
					_strMessage = "格式错误："+Error.ToString();
					_intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
					return false;
				}
				
				_strMessage = "验证通过";
			}
            
			return bRtn;
		}
		/// <summary>
		/// 日期正则表达式
		/// </summary>
		public string DateFormat
		{
			// A replacement pattern must still strip to digits starting with year, month and day,
			// because IsValid parses by position after a match.
			set { _strDatePattern = value; }
			get { return _strDatePattern; }
		}
	}
}
