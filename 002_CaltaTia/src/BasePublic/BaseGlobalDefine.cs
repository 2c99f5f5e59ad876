/*
 * Holds shared constants: grid selection-column keys and values, form mode names, integer codes
 * for database connection modes, and the names used to look up database and log settings.
 */
namespace CaltaTia.BasePublic
{
	/// <summary>
	/// 全局变量声明
	/// </summary>
	public class BaseGlobalDefine
	{
		public const string GRID_COL_KEY_SELECT = "Select";			// 网格控件 选择列的主键 
		/// <summary>
		/// The case differs: the selection value is "True" while the check-column values are upper
		/// case, so each comparison must use its matching constant.
		/// </summary>
		public const string GRID_COL_KEY_SELECT_YES = "True";		// 网格控件 选择列的值 
		public const string GRID_CHK_COL_YES = "TRUE";
		public const string GRID_CHK_COL_NO = "FALSE";
		public const string FORM_STATUS_NEW = "NEW";				// 新增状态
		public const string FORM_STATUS_EDIT = "EDIT";				// 修改状态
		public const string FORM_STATUS_DETAIL = "DETAIL";			// 查看状态

		//参数定义 数据库连接模式
		public const int DBCONNECTTYPE_HIBERNATE = 0;		//Hibernate连接数据库
		/// <summary>
		/// Each backend mode has its own integer code from 0 to 4.
		/// </summary>
		public const int DBCONNECTTYPE_DATASET_MYSQL = 1;	//本地DataSet连接数据库(mysql)
		public const int DBCONNECTTYPE_DATASET_OLEDB = 2;	//本地DataSet连接数据库(OleDb)
		public const int DBCONNECTTYPE_DATASET_SQLSERVER = 3;//本地DataSet连接数据库(SqlServer)
        public const int DBCONNECTTYPE_DATASET_ORACLE = 4;//本地DataSet连接数据库(Oracle)
		public const string APPSETTINGS_CLASS_NAME_DB = "DBSettings";	//数据库参数 类名称
		public const string APPSETTINGS_CLASS_NAME_LOG = "LogSettings";	//日志参数 类名称
		public const string APPSETTINGS_ITEM_NAME_DBTYPE = "DBType";		// 数据库类型 
		public const string APPSETTINGS_ITEM_NAME_DBCONNECTION = "DBConnection";	//数据库 连接字符串
		public const string APPSETTINGS_ITEM_NAME_LOGFILEPATH = "LogFilePath";	//日志 文件路径
	}
}
