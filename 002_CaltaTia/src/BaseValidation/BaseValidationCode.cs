namespace CaltaTia.BaseValidation
{
	/// <summary>
	/// Summary description for BaseValidationCode.
	/// </summary>
	public class BaseValidationCode
	{
        /// <summary>
        /// 验证返回码——成功
        /// </summary>
        public const int VALIDATION_CODE_SUCCESS = 0;

        /// <summary>
        /// 验证返回码——失败
        /// </summary>
        public const int VALIDATION_CODE_FAIL = 1;
    }
}
