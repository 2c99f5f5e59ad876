namespace CaltaTia.BaseValidation
{
    /// <summary>
    /// IBaseValidator 接口
    /// </summary>
    public interface IBaseValidator
    {
        /// <summary>
        /// 进行验证方法
        /// </summary>
        /// <param name="objValue">需要验证的输入</param>
        /// <returns>结果如果为真验证通过，反之则失败</returns>
        bool IsValid(object objValue);

        /// <summary>
        /// 返回验证过的数据
        /// </summary>
        /// <returns>验证过的数据</returns>
        object GetValidatedValue();

        /// <summary>
        /// 返回验证失败信息
        /// </summary>
        /// <returns>验证失败信息</returns>
        string GetMessage();

        /// <summary>
        /// 返回验证失败代码
        /// </summary>
        /// <returns>验证失败代码</returns>
        int GetValidationCode();
    }
}
