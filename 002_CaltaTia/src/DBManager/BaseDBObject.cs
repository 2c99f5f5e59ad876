/*
 * The base of the table classes: a subclass fills the insert, update or delete statement and
 * calls Insert, Update or Delete, which run it on the first database (BaseDBManager.getInstance())
 * and report whether it ran.
 */
using System;

namespace CaltaTia.DBManager
{
    public class BaseDBObject
    {
        protected string _strInsertSQL = "";
        protected string _strUpdateSQL = "";
        protected string _strDeleteSQL = "";

        public BaseDBObject()
        {
        }

        /// <summary>
        /// 处理SQL中的非法字符: the text goes between single quotes, so each quote is doubled.
        /// </summary>
        public static string ProcIllegalString(string strValue)
        {
            if (strValue == null)
            {
                return "";
            }
            return strValue.Replace("'", "''");
        }

        /// <summary>
        /// 增加; false when the statement failed
        /// </summary>
        public virtual bool Insert()
        {
            return BaseDBManager.getInstance().ExceuteSQL(_strInsertSQL) >= 0;
        }

        /// <summary>
        /// 修改; false when the statement failed
        /// </summary>
        public virtual bool Update()
        {
            return BaseDBManager.getInstance().ExceuteSQL(_strUpdateSQL) >= 0;
        }

        /// <summary>
        /// 删除; false when the statement failed
        /// </summary>
        public virtual bool Delete()
        {
            return BaseDBManager.getInstance().ExceuteSQL(_strDeleteSQL) >= 0;
        }
    }
}
