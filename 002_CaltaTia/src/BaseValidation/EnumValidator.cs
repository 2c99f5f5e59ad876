/*
 * Checks that a value is one of a configurable list of allowed items; null, DBNull and empty text
 * count as empty and follow the can-be-null setting.
 */
using System;
using System.Collections;

namespace CaltaTia.BaseValidation
{
	/// <summary>
	/// EnumValidator 的摘要说明。
	/// </summary>
	public class EnumValidator : BaseValidator, IBaseValidator
	{
		private IList _lstEnum = new System.Collections.ArrayList();
		private string _strErrorMessage = "不包含在列表中！";
		public EnumValidator()
		{
		}

		public bool IsValid(object objValue)
		{
			_intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
			if (objValue == null || objValue == DBNull.Value || objValue.ToString() == "")
			{
				if (_IsCanNull)
				{
					_strMessage = "数据校验通过！";
				}
				else
				{
					_strMessage = "不能为空！";
					_intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
				}
				return _IsCanNull;
			}
			// Contains compares with Equals, so type matters: an int 1 does not match a stored
			// string "1".
			bool bResult = _lstEnum.Contains(objValue);
			if (bResult)
			{
				_strMessage = "数据校验通过！";
			}
			else
			{
				_intValidationCode = BaseValidationCode.VALIDATION_CODE_FAIL;
				_strMessage = _strErrorMessage;
			}
			return bResult;
		}
		public IList EnumItems
		{
			// Replaces the list with the caller's own instance, so later changes to that list
			// affect validation.
			set { _lstEnum = value; }
			get { return _lstEnum; }
		}
		/// <summary>
		/// 当枚举验证不通过时的 错误提示内容
		/// </summary>
		public string ErrorMessage
		{
			set { _strErrorMessage = value; }
			get { return _strErrorMessage; }
		}
		public void AddEnumItem(object EnumItem)
		{
			_lstEnum.Add(EnumItem);
		}
		public void ClearEnumItems()
		{
			_lstEnum.Clear();
		}
		public void RemoveEnumItem(object EnumItem)
		{
			_lstEnum.Remove(EnumItem);
		}
	}
}
