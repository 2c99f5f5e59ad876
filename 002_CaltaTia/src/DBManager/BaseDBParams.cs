/*
 * Holds database connection settings as plain mutable values: a completion flag, a connection type
 * code, the connection string, a character set and a connection size. Every property reads and
 * writes its private backing field directly, with no checks, so whatever a caller assigns is kept
 * as it is, including null or a negative number.
 */
using System;

namespace CaltaTia.DBManager
{
    /// <summary>
    /// Each new instance starts from the field defaults: not finished, type -1, charset utf8 and
    /// size 10, and callers overwrite only what they need.
    /// </summary>
    public class BaseDBParams
    {
        #region 属性
        /// <summary>
        /// 是否设置成功
        /// </summary>
        public bool SetFinished
        {
            get
            {
                return this._SetFinished;
            }
            set
            {
                // Nothing in this class sets the flag by itself; it changes only when a caller
                // assigns it.
                this._SetFinished = value;
            }
        }
        /// <summary>
        /// 数据库连接类型
        /// </summary>
        public int DbConnectType
        {
            get
            {
                return this._DbConnectType;
            }
            set
            {
                this._DbConnectType = value;
            }
        }
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return this._ConnectionString;
            }
            set
            {
                this._ConnectionString = value;
            }
        }
        /// <summary>
        /// 数据库连接编码
        /// </summary>
        public string CharSet
        {
            get
            {
                return this._CharSet;
            }
            set
            {
                this._CharSet = value;
            }
        }
        /// <summary>
        /// 数据库连接大小
        /// </summary>
        public int DBConnectSize
        {
            get
            {
                return this._DBConnectSize;
            }
            set
            {
                this._DBConnectSize = value;
            }
        }
        #endregion
        #region 字段
        /// <summary>
        /// 是否设置成功
        /// </summary>
        private bool _SetFinished = false;
        /// <summary>
        /// 数据库连接类型
        /// </summary>
        private int _DbConnectType = -1;
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string _ConnectionString = "";
        /// <summary>
        /// 数据库连接编码
        /// </summary>
        private string _CharSet = "utf8";
        /// <summary>
        /// 数据库连接大小
        /// </summary>
        private Int32 _DBConnectSize = 10;
        #endregion
        #region 构造函数
        /// <summary>
        /// The constructor does nothing, so the field initializers alone supply the defaults.
        /// </summary>
        public BaseDBParams()
        {
        }
        #endregion
    }
}
