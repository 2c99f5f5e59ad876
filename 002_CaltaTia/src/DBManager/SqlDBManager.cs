/*
 * Runs SQL statements and queries against SQL Server through a connection pool kept in two lists,
 * one for connections handed out and one for idle ones. GetConnection takes an idle connection,
 * creates one while under the configured size, or waits. CloseConnection puts a connection back as
 * idle, and CloseAllConnection closes everything and empties both lists. The public execute and
 * query methods borrow a connection, open it if needed and run the SQL, and always hand the
 * connection back. Errors are logged and swallowed, so callers see -1, an empty DataSet
 * or a null connection rather than an exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CaltaTia.BasePublic;
using CaltaTia.Log;

namespace CaltaTia.DBManager
{
	/// <summary>
	/// SQL数据库操作管理类
	/// </summary>
	public class SqlDBManager : BaseDBManager
	{
		/// <summary>
		/// Pool state guarded by lock(this): each pooled connection moves between these lists, and
		/// their combined count is checked against DBConnectSize only when a new connection is
		/// created.
		/// </summary>
		private System.Collections.IList _lstUseConnection = new System.Collections.ArrayList();
		private System.Collections.IList _lstWaitConnection = new System.Collections.ArrayList();
		public SqlDBManager()
		{
		}
		/// <summary>
		/// Opens the connection if needed. SQL Server has no set names command: SqlClient sends text
		/// as Unicode, so no character-set command is sent. Failures are only logged, so the main
		/// statement still runs.
		/// </summary>
		private void SetDBCharSet(SqlConnection conn, IDbTransaction objTrans)
		{
			try
			{
				if (conn.State != ConnectionState.Open)
				{
					conn.Open();
				}
			}
			catch (Exception Error)
			{
				LogInfo.GetInstance().WriteErrorLog(Error.ToString());
			}
		}
		/// <summary>
		/// 获取连接
		/// </summary>
		/// <returns></returns>
		public override IDbConnection GetConnection()
		{
			// All pool changes happen under lock(this), the same monitor that CloseConnection and
			// CloseAllConnection use.
			lock (this)
			{
				SqlConnection myConn = null;
				try
				{
					if (_lstWaitConnection.Count <= 0)
					{
						// For example, with DBConnectSize 5, five connections in use and none
						// idle, no new connection is made and the caller waits below.
						if (_lstUseConnection.Count + _lstWaitConnection.Count < BaseParamsManager.GetParamsInstance(_nPos).DBConnectSize)
						{
							myConn = new SqlConnection(BaseParamsManager.GetParamsInstance(_nPos).ConnectionString);
							_lstUseConnection.Add(myConn);
							LogInfo.GetInstance().WriteInfoLog("如果连接数小于规定最大连接数，则新建一个连接。等待队列连接数：" + 
								_lstWaitConnection.Count.ToString() + "；正在使用连接数：" + _lstUseConnection.Count.ToString());
						}
						else
						{
							//睡眠10毫秒
							while (_lstWaitConnection.Count <= 0)
							{
								// Monitor.Wait releases the lock for up to 10 ms so that another
								// thread can enter CloseConnection and return a connection;
								// nothing here pulses, so the loop re-checks after each timeout.
								System.Threading.Monitor.Wait(this, 10);
							}
							myConn = (SqlConnection)_lstWaitConnection[0];
							_lstWaitConnection.Remove(myConn);
							_lstUseConnection.Add(myConn);
						}
					}
					else
					{
						myConn = (SqlConnection)_lstWaitConnection[0];
						_lstWaitConnection.Remove(myConn);
						_lstUseConnection.Add(myConn);
					}
					if (myConn == null)
					{
						_lstUseConnection.Remove(myConn);
						_lstWaitConnection.Remove(myConn);
						myConn = new SqlConnection(BaseParamsManager.GetParamsInstance(_nPos).ConnectionString);
						_lstUseConnection.Add(myConn);
						LogInfo.GetInstance().WriteInfoLog("如果myConn == null，则新建一个连接。等待队列连接数：" + _lstWaitConnection.Count.ToString() + "；正在使用连接数：" + _lstUseConnection.Count.ToString());
					}
					// Connections are opened lazily here, which also reopens an idle connection
					// that was closed after it was pooled.
					if (myConn.State != ConnectionState.Open)
					{
						myConn.Open();
					}
				}
				catch (System.Exception Error)
				{
					// A failure such as a bad connection string is only logged; the caller may get
					// null or a connection that is not open.
					LogInfo.GetInstance().WriteErrorLog(Error.ToString());
				}
				return myConn;
			}
		}
		internal override void CloseConnection(IDbConnection myConn)
		{
			// Does not close the connection; it only moves it to the idle list for reuse. Remove
			// ignores a connection not listed as in use, so it is still added as idle.
			lock (this)
			{
				try
				{
					_lstUseConnection.Remove(myConn);
					_lstWaitConnection.Add(myConn);
				}
				catch (System.Exception Error)
				{
					LogInfo.GetInstance().WriteErrorLog(Error.ToString());
				}
			}
		}
		public override void CloseAllConnection()
		{
			lock (this)
			{
				try
				{
					// The counts are taken up front, and the log numbering restarts at 0 for the
					// idle list.
					int nUseCount = _lstUseConnection.Count;
					int nWaitCount = _lstWaitConnection.Count;
					LogInfo.GetInstance().WriteInfoLog("关闭所有连接，等待队列连接数：" + nWaitCount.ToString() + "；正在使用连接数：" + nUseCount.ToString());
					for (int i = 0; i < nUseCount; i++)
					{
						IDbConnection conn = (IDbConnection)_lstUseConnection[i];
						LogInfo.GetInstance().WriteInfoLog("正在关闭连接" + i.ToString() + "#");
						if (conn.State != System.Data.ConnectionState.Closed)
						{
							conn.Close();
							LogInfo.GetInstance().WriteInfoLog("成功关闭连接" + i.ToString() + "#");
						}
					}
					for (int i = 0; i < nWaitCount; i++)
					{
						IDbConnection conn = (IDbConnection)_lstWaitConnection[i];
						LogInfo.GetInstance().WriteInfoLog("正在关闭连接" + i.ToString() + "#");
						if (conn.State != System.Data.ConnectionState.Closed)
						{
							conn.Close();
							LogInfo.GetInstance().WriteInfoLog("成功关闭连接" + i.ToString() + "#");
						}

					}
					// The new lists drop every reference, so the pool starts empty; a connection
					// handed out before this and returned later lands in the new idle list and is
					// reopened on reuse.
					_lstUseConnection = new System.Collections.ArrayList();
					_lstWaitConnection = new System.Collections.ArrayList();
				}
				catch (System.Exception Error)
				{
					LogInfo.GetInstance().WriteErrorLog(Error.ToString());
				}
			}
		}

		/// <summary>
		/// 执行SQL语句
		/// </summary>
		/// <param name="strSQL"></param>
		/// <param name="objConn"></param>
		/// <param name="objTrans"></param>
		/// <returns></returns>
		internal override int ExceuteSQL(string strSQL, IDbConnection objConn, IDbTransaction objTrans)
		{
			// Returns the affected row count, or -1 when anything fails; the caller owns the
			// connection and transaction, and this method neither returns nor closes them.
			int nResult = -1;
			try
			{
				SqlConnection conn = (SqlConnection)objConn;
				SetDBCharSet(conn, objTrans);
				SqlCommand cmd = new SqlCommand(strSQL, conn);
				if (objTrans != null)
				{
					cmd.Transaction = (SqlTransaction)objTrans;
				}
				nResult = cmd.ExecuteNonQuery();
			}
			catch (System.Exception Error)
			{
				LogInfo.GetInstance().WriteErrorLog(Error.ToString());
			}
			return nResult;
		}

		/// <summary>
		/// 执行SQL语句
		/// </summary>
		/// <param name="strSQL"></param>
		/// <returns></returns>
		public override int ExceuteSQL(string strSQL)
		{
			int nResult = -1;
			// Borrows a pooled connection; the finally block gives it back even when the statement
			// fails.
			SqlConnection conn = (SqlConnection)GetConnection();
			try
			{
				nResult = ExceuteSQL(strSQL, conn, null);
			}
			catch (System.Exception Error)
			{
				CloseAllConnection();
				LogInfo.GetInstance().WriteErrorLog(Error.ToString());
			}
			finally
			{
				CloseConnection(conn);
			}
			return nResult;
		}
		
		/// <summary>
		/// 执行查询SQL语句，返回DataSet
		/// </summary>
		/// <param name="strSQL"></param>
		/// <param name="strTableName"></param>
		/// <param name="objConn"></param>
		/// <param name="objTrans"></param>
		/// <returns></returns>
		internal override System.Data.DataSet ExcecuteQuerySQL(string strSQL, string strTableName, IDbConnection objConn, IDbTransaction objTrans)
		{
			// On failure the empty DataSet created here is returned, never null; results go into a
			// table named strTableName.
			DataSet ds = new DataSet();
			try
			{
				SqlConnection conn = (SqlConnection)objConn;
				SetDBCharSet(conn, objTrans);
				SqlCommand cmd = new SqlCommand(strSQL, conn);
				if (objTrans != null)
				{
					cmd.Transaction = (SqlTransaction)objTrans;
				}
				SqlDataAdapter adapter = new SqlDataAdapter();
				adapter.SelectCommand = cmd;
				adapter.Fill(ds, strTableName);

			}
			catch (System.Exception Error)
			{
				LogInfo.GetInstance().WriteErrorLog(Error.ToString());
			}
			return ds;
		}
		
		/// <summary>
		/// 执行查询SQL语句，返回DataSet
		/// </summary>
		/// <param name="strSQL"></param>
		/// <returns></returns>
		public override System.Data.DataSet ExcecuteQuerySQL(string strSQL, string strTableName)
		{
			DataSet ds = new DataSet();
			// Uses the same borrow-and-return pattern as ExceuteSQL, with the connection released
			// in finally.
			SqlConnection conn = (SqlConnection)GetConnection();
			try
			{
				ds = ExcecuteQuerySQL(strSQL, strTableName, conn, null);
			}
			catch (System.Exception Error)
			{
				CloseAllConnection();
				LogInfo.GetInstance().WriteErrorLog(Error.ToString());
			}
			finally
			{
				CloseConnection(conn);
			}
			return ds;
		}
	}
}
