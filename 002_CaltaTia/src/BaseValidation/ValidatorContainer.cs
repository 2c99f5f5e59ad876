/*
 * Combines named validators into one. IsValid runs every stored validator on the same input,
 * copies each one's code, value and message into the inherited result fields, and stops at the
 * first failure. If all pass, a validator stored under the default key supplies the final results.
 * Add, remove and clear edit the named set between calls.
 */
using System.Collections;
using CaltaTia.BaseValidation;

namespace CaltaTia.BaseValidation
{
    public class ValidatorContainer : BaseValidator, IBaseValidator
    {
        /// <summary>
        /// Hashtable enumeration order is unspecified, so validators do not necessarily run in the
        /// order they were added.
        /// </summary>
        private Hashtable _hasValidator = new Hashtable();

        public ValidatorContainer()
        {

        }

        /// <summary>
        /// 校验成功返回true, 否则返回false
        /// </summary>
        public bool IsValid(object objValue)
        {
            // With no validators the loop is skipped and IsValid returns true, leaving the result
            // fields as they were.
            foreach (IBaseValidator val in _hasValidator.Values)
            {
                if (val != null)
                {
                    bool bFlag = val.IsValid(objValue);
                    _intValidationCode = val.GetValidationCode();
                    _objValidatedValue = val.GetValidatedValue();
                    _strMessage = val.GetMessage();
                    // On failure the fields already hold the failing validator's code, value and
                    // message, so callers read those after a false result.
                    if (!bFlag)
                    {
                        return false;
                    }
                }
                else
                {
                    // A null entry counts as a pass and resets the results to success with no
                    // value and no message.
                    _intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
                    _objValidatedValue = null;
                    _strMessage = "";
                }
            }
            // The validator under this exact key also runs in the loop above; here its results
            // replace those of whichever validator ran last.
            IBaseValidator objVal = (IBaseValidator)_hasValidator["[DefautValidator]"];
            if (objVal != null)
            {
                _objValidatedValue = objVal.GetValidatedValue();
                _intValidationCode = objVal.GetValidationCode();
                _strMessage = objVal.GetMessage();
            }
            return true;
        }

        /// <summary>
        /// 添加一个验证
        /// </summary>
        /// <param name="strName">验证的名字</param>
        /// <param name="objVal">具体的验证</param>
        public void AddValidator(string strName, IBaseValidator objVal)
        {
            // Removing first lets a repeated name replace the old validator; Hashtable.Add would
            // throw ArgumentException on a duplicate key.
            if (_hasValidator.ContainsKey(strName))
            {
                _hasValidator.Remove(strName);
            }
            _hasValidator.Add(strName, objVal);
        }

        /// <summary>
        /// 清空所有的验证
        /// </summary>
        public void ClearValidator()
        {
            _hasValidator.Clear();
        }

        /// <summary>
        /// 移除一个验证
        /// </summary>
        /// <param name="strName">验证的名字</param>
        public void RemoveValidator(string strName)
        {
            _hasValidator.Remove(strName);
        }

        /// <summary>
        /// 获取所有的验证信息
        /// </summary>
        /// <returns>验证信息</returns>
        public IList GetValidatorList()
        {
            // Returns a copy of the values, so changing the list does not change the container.
            return new ArrayList(_hasValidator.Values);
        }

        /// <summary>
        /// 获取一个验证
        /// </summary>
        /// <param name="strName">执行的验证的名字</param>
        /// <returns>验证信息</returns>
        public IBaseValidator GetValidator(string strName)
        {
            // The Hashtable indexer returns null for an unknown name, so this returns null.
            return (IBaseValidator)_hasValidator[strName];
        }
    }
}
