/*
 * Wraps one database connection and at most one transaction so that several SQL statements can be
 * committed or rolled back together. A constructor takes a connection from BaseDBManager, and
 * BeginTransaction opens a transaction on it. The execute methods hand that same connection and
 * transaction back to BaseDBManager. Commit or Rollback then ends the work and passes the
 * connection to CloseConnection. The expected order is: construct, BeginTransaction, any number of
 * execute calls, then exactly one of Commit or Rollback.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;

namespace CaltaTia.DBManager
{
    /// <summary>
    /// 事务类
    /// </summary>
    public class BaseTransaction
    {
        #region 成员变量
        /// <summary>
        /// 连接接口对象
        /// </summary>
        private IDbConnection _objConn = null;
        /// <summary>
        /// 事务接口对象
        /// </summary>
        private IDbTransaction _objTransaction = null;
        private int _nPos = 0;
        #endregion

        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public BaseTransaction()
        {
            // 获取连接
            this._objConn = BaseDBManager.getInstance().GetConnection();
        }

        /// <summary>
        /// Takes the connection from the BaseDBManager instance chosen by nPos instead of from the
        /// default instance.
        /// </summary>
        public BaseTransaction(int nPos)
        {
            // 获取连接
            this._nPos = nPos;
            this._objConn = BaseDBManager.getInstance(nPos).GetConnection();
        }
        #endregion

        #region 事务操作方法
        /// <summary>
        /// 开启事务
        /// </summary>
        public virtual IDbTransaction BeginTransaction()
        {
            // Fetches a connection from this transaction's instance when none is held, so a transaction
            // can still be opened.
            if (this._objConn == null)
            {
                // 获取连接
                this._objConn = BaseDBManager.getInstance(this._nPos).GetConnection();
            }

            // 开启事务
            this._objTransaction = this._objConn.BeginTransaction();

            return this._objTransaction;
        }

        /// <summary>
        /// 在当前事务的连接下执行一个没有返回结果的sql查询语句
        /// </summary>
        /// <param name="strSQL">Sql语句</param>
        /// <returns>受影响的行数</returns>
        public virtual int ExceuteSQL(string strSQL)
        {
            // Passing the held transaction places the statement inside it; if BeginTransaction was
            // never called, the transaction argument is null.
            return BaseDBManager.getInstance(this._nPos).ExceuteSQL(strSQL, this._objConn, this._objTransaction);
        }

        /// <summary>
        /// 返回的是筛选后的DataSet
        /// </summary>
        /// <param name="strSQL">查询语句</param>
        /// <param name="strTableName">表名</param>
        /// <returns>封装DataAdapter的Fill方法填充后的数据表</returns>
        public virtual DataSet ExcecuteQuerySQL(string strSQL, string strTableName)
        {
            return BaseDBManager.getInstance(this._nPos).ExcecuteQuerySQL(strSQL, strTableName, this._objConn, this._objTransaction);
        }

        /// <summary>
        /// 事务提交
        /// </summary>
        public virtual void Commit()
        {
            // The null check lets Commit run even when no transaction was opened; the connection
            // is released in either case, also when the commit throws.
            try
            {
                if (this._objTransaction != null)
                {
                    this._objTransaction.Commit();
                }
            }
            finally
            {
                // 数据库关闭连接方法
                BaseDBManager.getInstance(this._nPos).CloseConnection(this._objConn); // 释放连接
            }
        }

        /// <summary>
        /// 事务回滚
        /// </summary>
        public virtual void Rollback()
        {
            // As with Commit, the connection is released whether or not a transaction existed to
            // roll back, or the rollback threw.
            try
            {
                if (this._objTransaction != null)
                {
                    this._objTransaction.Rollback();
                }
            }
            finally
            {
                // 数据库关闭连接方法
                BaseDBManager.getInstance(this._nPos).CloseConnection(this._objConn); // 释放连接
            }
        }
        #endregion
    }
}
