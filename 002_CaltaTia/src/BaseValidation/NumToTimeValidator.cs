/*
 * Validates time-of-day text in either HH:MM or HHMM form and normalises it to HH:MM. It then
 * builds on that to add minutes to a time and to measure the minutes between two times. Both
 * arithmetic methods call IsValid and read the result through GetValidatedValue. So the last
 * validated value is shared state that each call overwrites.
 */
using System.Text.RegularExpressions;

namespace CaltaTia.BaseValidation
{
	/// <summary>
	/// 数值转到时间格式(五位HH:MM或四位HHMM)
	/// </summary>
	public class NumToTimeValidator : BaseValidator, IBaseValidator
	{
		public const string FORMAT_TIME_HH_MM = @"(^(([01][0-9])|(2[0-3]))(:[0-5][0-9])$)";
		public const string FORMAT_TIME_HHMM = @"(^(([01][0-9])|(2[0-3]))([0-5][0-9])$)";
		public string strDatePattern
		{
			set { _strDatePattern = value; }
			get { return _strDatePattern; }
		}
		private string _strDatePattern = "";
		public NumToTimeValidator()
		{
			IsCanNull = true;
			_strDatePattern = FORMAT_TIME_HH_MM;
		}
		public bool IsValid(object objValue)
		{
			_intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
			// Cleared first so that a failed or empty check never leaves an earlier result for
			// GetValidatedValue.
			_objValidatedValue = null;
			if (objValue == null || objValue.ToString() == "")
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
			// The pattern property is reset on every call, so a value assigned to it beforehand is
			// not used; afterwards it names the last format tried.
			strDatePattern = FORMAT_TIME_HH_MM;
			Regex regex = new Regex(strDatePattern);
			bool bRtn = regex.IsMatch(strValue);
			if (!bRtn)
			{
				strDatePattern = FORMAT_TIME_HHMM;
				regex = new Regex(strDatePattern);
				bRtn = regex.IsMatch(strValue);
				if (bRtn)
				{
					// Inserts the colon, e.g. "0930" becomes "09:30", so callers always read
					// HH:MM.
					_objValidatedValue = strValue.Substring(0, 2) + ":" + strValue.Substring(2, 2);
					_strMessage = "验证通过";
				}
				else
				{
					_strMessage = "必须是时间格式！";
					_intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
				}
			}
			else
			{
				_objValidatedValue = objValue;
				_strMessage = "验证通过";
			}
			return bRtn;
		}
		public string TimeAdd(string strTime, int nAddMinute)
		{
			string strReturn = "";
			// An empty input passes IsValid but leaves no validated value, so it also yields an
			// empty string.
			if (!IsValid(strTime) || GetValidatedValue() == null) return "";
			strTime = GetValidatedValue().ToString();
			int nHour = int.Parse(strTime.Substring(0, 2));
			int nMinute = int.Parse(strTime.Substring(3, 2));
			int nTimeVal = nHour * 60 + nMinute;
			nTimeVal += nAddMinute;
			// Wraps within one day: "23:50" plus 20 gives 1450 % 1440 = 10, i.e. "00:10"; "00:10"
			// minus 20 gives -10, then 1440 - 10 = 1430, i.e. "23:50".
			if (nTimeVal >= 0)
			{
				nTimeVal = nTimeVal % (24 * 60);
			}
			else
			{
				nTimeVal = (24 * 60 - (-nTimeVal) % (24 * 60)) % (24 * 60);
			}
			nMinute = nTimeVal % 60;
			nHour = (nTimeVal - nMinute) / 60;
			strReturn = nHour.ToString("00") + ":" + nMinute.ToString("00");
            return strReturn;
		}
		public decimal TimeSeperateMinute(string strFromTime, string strToTime)
		{
			// The end time is validated and copied out before the start time overwrites the shared
			// validated value; any invalid input returns 0.
			if (!IsValid(strToTime) || GetValidatedValue() == null) return 0;
			strToTime = GetValidatedValue().ToString();
			if (!IsValid(strFromTime) || GetValidatedValue() == null) return 0;
			strFromTime = GetValidatedValue().ToString();

			int nToHour = int.Parse(strToTime.Substring(0, 2));
			int nToMinute = int.Parse(strToTime.Substring(3, 2));
			int nToVal = nToHour * 60 + nToMinute;

			int nFromHour = int.Parse(strFromTime.Substring(0, 2));
			int nFromMinute = int.Parse(strFromTime.Substring(3, 2));
			int nFromVal = nFromHour * 60 + nFromMinute;
			// An end earlier than the start is taken as the next day: "23:30" to "01:00" gives 60
			// + 1440 - 1410 = 90 minutes.
			if (nToVal < nFromVal)
			{
				nToVal += 24 * 60;
			}
			return nToVal - nFromVal;
		}
	}
}
