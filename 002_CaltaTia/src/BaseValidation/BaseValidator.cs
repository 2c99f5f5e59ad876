/*
 * The shared state of every validator: whether an empty value passes, the message and code of the
 * last check and the value it produced. IsValid stays with each subclass.
 */
namespace CaltaTia.BaseValidation
{
    public class BaseValidator
    {
        protected bool _IsCanNull = false;
        protected string _strMessage = "";
        protected int _intValidationCode = BaseValidationCode.VALIDATION_CODE_SUCCESS;
        protected object _objValidatedValue = null;

        public BaseValidator()
        {
        }

        /// <summary>
        /// 获取或设置是否可以为空
        /// </summary>
        public bool IsCanNull
        {
            get
            {
                return _IsCanNull;
            }
            set
            {
                _IsCanNull = value;
            }
        }

        /// <summary>
        /// 返回验证过的数据
        /// </summary>
        public object GetValidatedValue()
        {
            return _objValidatedValue;
        }

        /// <summary>
        /// 返回验证失败信息
        /// </summary>
        public string GetMessage()
        {
            return _strMessage;
        }

        /// <summary>
        /// 返回验证失败代码
        /// </summary>
        public int GetValidationCode()
        {
            return _intValidationCode;
        }
    }
}
