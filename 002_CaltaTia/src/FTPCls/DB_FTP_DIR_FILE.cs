/*
 * Holds one entry of a remote directory listing: its name, full path, size, creation time as text,
 * an icon image and a kind code taken from the three constants. Every member is plain get/set
 * storage except FilePathTypeNM, which turns the kind code into display text.
 */
namespace CaltaTia.FTPCls
{
	using System.Drawing;

	public class DB_FTP_DIR_FILE
	{
		public const int  FILE_PATH_TYPE_DIR    = 0;  //是目录
		public const int  FILE_PATH_TYPE_FILE   = 1;  //是文件
		public const int  FILE_PATH_TYPE_PARENT = 2;  //是上层目录
		
		private string _strFilePathName;     //文件名和目录
		/// <summary>
		/// Starts at FILE_PATH_TYPE_DIR (0), so a new entry counts as a directory until it is set
		/// otherwise.
		/// </summary>
		private int    _nFilePathType = FILE_PATH_TYPE_DIR;   //文件类型
		private Image  _imgType;               //类型对应的缩略图
		private long   _nFileSize = 0;       //对应文件大小
		private string _strCreateTime;    //创建时间
		private string _strFullPath;      //完整路径，包含文件名

		public DB_FTP_DIR_FILE()
		{
		}

		public string FilePathName
		{
			get
			{
				return _strFilePathName;
			}
			set
			{
				_strFilePathName = value;
			}
		}

		public int FilePathType
		{
			get
			{
				return _nFilePathType;
			}
			set
			{
				_nFilePathType = value;
			}
		}

		public Image FilePathTypeImg
		{
			get
			{
				return _imgType;
			}
			set
			{
				_imgType = value;
			}
		}

		public string FilePathTypeNM
		{
			get
			{
				// Only the directory kind gets a label; files and the parent entry both return an
				// empty string.
				if (_nFilePathType == FILE_PATH_TYPE_DIR)
				{
					return "文件夹";
				}
				else
				{
					return "";
				}
			}
		}

		public long FileSize
		{
			get
			{
				return _nFileSize;
			}
			set
			{
				_nFileSize = value;
			}
		}

		public string CreateTime
		{
			get
			{
				return _strCreateTime;
			}
			set
			{
				_strCreateTime = value;
			}
		}

		public string FullPath
		{
			get
			{
				return _strFullPath;
			}
			set
			{
				_strFullPath = value;
			}
		}
	}
}
