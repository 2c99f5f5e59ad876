/*
 * A connection pool and command runner for OLE DB, created per parameter position by
 * BaseDBManager. Each instance keeps two lists, connections handed out and connections returned
 * for reuse, and both are guarded by locking on the instance. GetConnection takes a returned
 * connection first, creates a new one while the total is under DBConnectSize, and otherwise waits
 * for one to be returned. CloseConnection moves a connection back without closing it. The public
 * ExceuteSQL and ExcecuteQuerySQL take a connection, run the statement through the internal
 * overloads and give the connection back in a finally block.
 */
using System;

using System.Data;

using System.Data.OleDb;
using System.Data.OracleClient;
using CaltaTia.Log;
using CaltaTia.BasePublic;
using System.Collections;
using System.Threading;

namespace CaltaTia.DBManager {
    public class OleDBManager : BaseDBManager {

        /// <summary>
        /// The counts of these two lists together are compared against DBConnectSize to decide
        /// whether a new connection may be created.
        /// </summary>
        private IList _lstUseConnection = new ArrayList();//正在使用的连接队列
        private IList _lstWaitConnection = new ArrayList();//正在等待的连接队列

        public OleDBManager() {
        }

        private void SetDBCharSet(OleDbConnection conn, IDbTransaction objTrans) {
        }


        //获取数据库连接对象
        public override IDbConnection GetConnection() {
            OleDbConnection myConn = null;
            lock (this) {
                try {
                    myConn = null;
                    // When no returned connection is waiting, a new one is created only while
                    // in-use plus waiting is below DBConnectSize. For example, with a size of 5
                    // and 5 in use, the caller waits instead.
                    if (_lstWaitConnection.Count <= 0) {
                        if (_lstUseConnection.Count + _lstWaitConnection.Count < BaseParamsManager.GetParamsInstance(_nPos).DBConnectSize) {
                            myConn = new OleDbConnection(BaseParamsManager.GetParamsInstance(_nPos).ConnectionString);
                            _lstUseConnection.Add(myConn);
                            LogInfo.GetInstance().WriteInfoLog("如果连接数小于规定最大连接数，则新建一个连接。等待队列连接数：" + _lstWaitConnection.Count + "；正在使用连接数：" + _lstUseConnection.Count);
                        } else {
                            while (_lstWaitConnection.Count <= 0) {
                                // Monitor.Wait releases the lock for up to 10 ms at a time, which
                                // lets CloseConnection add a connection. Nothing here pulses the
                                // monitor, so each wait ends by timeout and the list is checked
                                // again.
                                Monitor.Wait(this, 10);
                            }
                            myConn = (OleDbConnection)_lstWaitConnection[0];
                            _lstWaitConnection.Remove(myConn);
                            _lstUseConnection.Add(myConn);
                        }
                    } else {//否则，可以从队列中取一个。
                        myConn = (OleDbConnection)_lstWaitConnection[0];
                        _lstWaitConnection.Remove(myConn);
                        _lstUseConnection.Add(myConn);
                    }
                    if (myConn == null) {
                        _lstUseConnection.Remove(myConn);
                        _lstWaitConnection.Remove(myConn);
                        myConn = new OleDbConnection(BaseParamsManager.GetParamsInstance(_nPos).ConnectionString);
                        _lstUseConnection.Add(myConn);
                        LogInfo.GetInstance().WriteInfoLog("如果myConn == null，则新建一个连接。等待队列连接数：" + _lstWaitConnection.Count + "；正在使用连接数：" + _lstUseConnection.Count);

                    }
                    // Connections stay open while they sit in the waiting list, so this opens only
                    // newly created ones or any that are closed.
                    if (myConn.State != ConnectionState.Open) {
                        myConn.Open();
                    }
                } catch (Exception err) {

                    // If creating or opening fails, the error is logged and whatever myConn holds
                    // is returned, which may be an unopened connection.
                    LogInfo.GetInstance().WriteErrorLog(err.ToString());

                }
                return myConn;
            }
        }//方法结束

        #region IDBManager 成员
        //使用连接池
        internal override void CloseConnection(IDbConnection myConn) {
            lock (this) {
                try {

                    // Returning moves the connection from in-use to waiting without closing it, so
                    // it is still open for the next GetConnection.
                    _lstUseConnection.Remove(myConn);
                    _lstWaitConnection.Add(myConn);
                } catch (Exception err) {

                    LogInfo.GetInstance().WriteErrorLog(err.ToString());
                }

            }
        }
        //使用连接池
        public override void CloseAllConnection() {
            lock (this) {
                try {

                    // The counts are taken first because the loops index the lists directly. Every
                    // connection is closed and both lists are emptied, so later requests build new
                    // connections.
                    Int32 nUseConnNum = _lstUseConnection.Count;
                    Int32 nWaitConnNum = _lstWaitConnection.Count;
                    LogInfo.GetInstance().WriteInfoLog("关闭所有连接，等待队列连接数：" + nWaitConnNum + "；正在使用连接数：" + nUseConnNum);
                    for (int i = 0; i < nUseConnNum; i++) {
                        IDbConnection myConn = (IDbConnection)_lstUseConnection[i];
                        LogInfo.GetInstance().WriteInfoLog("正在关闭连接" + i + "#");
                        if (myConn.State != ConnectionState.Closed) {
                            myConn.Close();
                            LogInfo.GetInstance().WriteInfoLog("成功关闭连接" + i + "#");
                        }
                    }
                    for (int i = 0; i < nWaitConnNum; i++) {
                        IDbConnection myConn = (IDbConnection)_lstWaitConnection[i];
                        LogInfo.GetInstance().WriteInfoLog("正在关闭连接" + i + "#");
                        if (myConn.State != ConnectionState.Closed) {
                            myConn.Close();
                            LogInfo.GetInstance().WriteInfoLog("成功关闭连接" + i + "#");
                        }
                    }
                    _lstUseConnection.Clear();
                    _lstWaitConnection.Clear();
                } catch (Exception e) {

                    LogInfo.GetInstance().WriteErrorLog(e.ToString());
                }
            }
        }


        internal override int ExceuteSQL(String strSQL, IDbConnection objConn, IDbTransaction objTrans) {
            // When a transaction is given, it is attached to the command and must belong to the
            // same connection. Errors are logged with the SQL text and reported as -1 instead of
            // being thrown.
            int nRowAffected = -1;

            try {
                OleDbConnection mySqlConnection = (OleDbConnection)objConn;
                SetDBCharSet(mySqlConnection, objTrans);
                OleDbCommand mySqlCommand = new OleDbCommand(strSQL, mySqlConnection);
                if (objTrans != null) {
                    mySqlCommand.Transaction = (OleDbTransaction)objTrans;
                }
                nRowAffected = mySqlCommand.ExecuteNonQuery();
            } catch (Exception err) {
                nRowAffected = -1;
                LogInfo.GetInstance().WriteErrorLog(err.ToString()+";\r\nSQL="+strSQL);

            }
            return nRowAffected;
        }

        internal override DataSet ExcecuteQuerySQL(String strSQL, String strTableName, IDbConnection objConn, IDbTransaction objTrans) {
            // Errors are logged with the SQL, and a DataSet is still returned, never null. After a
            // failure it may be empty or only partly filled.
            DataSet ds = new DataSet();

            try {
                OleDbConnection mySqlConnection = (OleDbConnection)objConn;
                SetDBCharSet(mySqlConnection, objTrans);
                OleDbCommand mySqlCommand = new OleDbCommand(strSQL, mySqlConnection);
                if (objTrans != null) {
                    mySqlCommand.Transaction = (OleDbTransaction)objTrans;
                }
                OleDbDataAdapter myAdapter = new OleDbDataAdapter();
                myAdapter.SelectCommand = mySqlCommand;

                // Fill creates or fills the table named strTableName inside ds.
                myAdapter.Fill(ds, strTableName);

            } catch (Exception err) {
                LogInfo.GetInstance().WriteErrorLog(err.ToString() + ";\r\nSQL=" + strSQL);

            }
            return ds;
        }
        //在使用连接池的情况下执行相关操作
        public override int ExceuteSQL(String strSQL) {
            // The connection comes from the pool, and the finally block always hands it back to
            // the waiting list, whether the statement succeeded or not.
            int nRowAffected = -1;
            OleDbConnection mySqlConnection = (OleDbConnection)GetConnection();
            try {
                nRowAffected = ExceuteSQL(strSQL, mySqlConnection, null);
            } catch (Exception err) {
                // An exception reaching here closes and discards the whole pool before the finally
                // returns this connection to the emptied waiting list.
                this.CloseAllConnection();
                LogInfo.GetInstance().WriteErrorLog(err.ToString() + ";\r\nSQL=" + strSQL);
            } finally {
                CloseConnection(mySqlConnection);
            }
            return nRowAffected;
        }

        public override DataSet ExcecuteQuerySQL(String strSQL, String strTableName) {
            DataSet _Ds = new DataSet();
            // This follows the same borrow-run-return pattern as ExceuteSQL, with the DataSet from
            // the internal overload passed through unchanged.
            OleDbConnection mySqlConnection = (OleDbConnection)GetConnection();
            try {
                _Ds = ExcecuteQuerySQL(strSQL, strTableName, mySqlConnection, null);
            } catch (Exception err) {
                this.CloseAllConnection();
                LogInfo.GetInstance().WriteErrorLog(err.ToString());
            } finally {

                CloseConnection(mySqlConnection);

            }
            return _Ds;

        }


        #endregion

    }
}
