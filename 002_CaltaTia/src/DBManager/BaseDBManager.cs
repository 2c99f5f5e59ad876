/*
 * A base class and factory for database access objects, kept one per configured parameter
 * position. getInstance(n) creates and caches an instance for every position from the current
 * cache size up to n, choosing the subclass from that position's DbConnectType, and returns the
 * cached one. Reset empties the cache so the next call rebuilds it. The virtual members here carry
 * no logic, and the subclasses supply connections and query execution.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.CompilerServices;

using System.Data.OleDb;
using System.Data.OracleClient;
using CaltaTia.Log;
using CaltaTia.BasePublic;
using MySQLDriverCS;
using CaltaTia;

namespace CaltaTia.DBManager {
    public class BaseDBManager {


        /// <summary>
        /// The position of this instance in the cache. It selects which parameter set the subclass
        /// reads its connection settings from.
        /// </summary>
        protected int _nPos = 0;

        /// <summary>
        /// A shared cache indexed by position. Entries are appended in order, so index i holds the
        /// instance for position i.
        /// </summary>
        private static IList _lstParams = new ArrayList();

        public BaseDBManager() {
        }

        public static BaseDBManager getInstance() {
            return getInstance(0);
        }

        /// <summary>
        /// For example, with two instances cached, getInstance(4) builds positions 2, 3 and 4 and
        /// returns position 4, while a request for a cached position creates nothing. Type 2 gives
        /// OleDBManager, 1 gives MySqlDBManager, 3 gives SqlDBManager and 4 gives OracleDBManager.
        /// Any other value logs an error and falls back to MySqlDBManager. A negative position
        /// throws from the list index. Calls run one at a time, so each position is built once.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static BaseDBManager getInstance(int nPos) {
            BaseDBManager objDB = null;
            int nLstSize = _lstParams.Count;
            for (int i = nLstSize; i <= nPos; i++) {
                if (BaseParamsManager.GetParamsInstance(i).DbConnectType == BaseGlobalDefine.DBCONNECTTYPE_DATASET_OLEDB) {
                    objDB = new OleDBManager();
                } else if (BaseParamsManager.GetParamsInstance(i).DbConnectType == BaseGlobalDefine.DBCONNECTTYPE_DATASET_MYSQL) {
                    objDB = new MySqlDBManager();
                } else if (BaseParamsManager.GetParamsInstance(i).DbConnectType == BaseGlobalDefine.DBCONNECTTYPE_DATASET_SQLSERVER) {
                    objDB = new SqlDBManager();
                } else if (BaseParamsManager.GetParamsInstance(i).DbConnectType == BaseGlobalDefine.DBCONNECTTYPE_DATASET_ORACLE) {
                    objDB = new OracleDBManager();
                } else {
                    objDB = new MySqlDBManager();
                    LogInfo.GetInstance().WriteErrorLog("未正确设置数据库类型！");
                }
                objDB._nPos = i;
                _lstParams.Add(objDB);
            }
            return (BaseDBManager)_lstParams[nPos];
        }
        //清除实例
        public static void Reset() {
            // Only the list is replaced. Existing instances keep their pools, and any connections
            // they hold are not closed here.
            _lstParams = new ArrayList();
        }
        #region 定义提供 连接管理 的方法

        /// <summary>
        /// The base versions return null or -1, or do nothing. Real behaviour comes only from the
        /// subclass chosen by getInstance.
        /// </summary>
        public virtual IDbConnection GetConnection() {
            return null;
        }


        internal virtual void CloseConnection(IDbConnection myConn) {


        }
        public virtual void CloseAllConnection() {


        }


        #endregion

        #region 定义 提供数据库操作的 方法
        /// <summary>
        /// 执行SQL(插入、修改、删除);
        /// 使用连接池
        /// </summary>
        /// <param name="strSQL">
        /// </param>
        internal virtual int ExceuteSQL(String strSQL, IDbConnection objConn, IDbTransaction objTrans) {
            // -1 is also the value OleDBManager returns when execution fails.
            return -1;
        }

        /// <summary>
        /// 查询操作的方法 形参:String strSQL 执行查询的SQL语句
        /// 备注:使用连接池
        /// </summary>
        internal virtual DataSet ExcecuteQuerySQL(String strSQL, String strTableName, IDbConnection objConn, IDbTransaction objTrans) {

            return null;
        }

        /// <summary>
        /// 执行SQL(插入、修改、删除);
        /// 使用连接池
        /// </summary>
        /// <param name="strSQL">
        /// </param>
        public virtual int ExceuteSQL(String strSQL) {
            return -1;
        }

        public virtual DataSet ExcecuteQuerySQL(String strSQL, String strTableName) {

            return null;
        }

        public virtual MySQLDataReader ExceuteQuerySQL_Reader(String strSQL) {
            return null;
        }

        public virtual DataTable GetDataTable(String strSQL) {
            return null;
        }

        #endregion

    }
}
