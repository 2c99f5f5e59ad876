/*
 * Static helpers for a WinForms client. They build time-based key strings, save and restore each
 * form's bounds and extra buffer values in an XML file beside the executable, and convert objects
 * or strings to numbers and dates with fallback defaults. They also pad and hex-format values,
 * delete directories recursively, decode ASCII, BCD and binary byte arrays, pack a date-time into
 * one long and back, read the database server's clock, and call user32 for idle time, locking and
 * scroll positions. SaveFormStatus and LoadFormStatus share one file layout: a table named after
 * the form, its first row, and a name list with three-digit length prefixes that LoadFormStatus
 * decodes through ConvertToInt32. The numeric converters first run a validator, then route
 * accepted values through ConvertValidatedToInt64.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using CaltaTia.BaseForm;
namespace CaltaTia.BasePublic
{
    /// <summary>
    /// Every member is static; the only shared state is the key suffix counter and the two lock
    /// objects below.
    /// </summary>
    public class BasePubfun
    {        
        /// <summary>
        /// Suffix appended to each generated key. It stays in 1000000..9999999, so it always prints
        /// as seven digits and keys keep a fixed length.
        /// </summary>
        private static int _nKeySuffix = 1000000;//PK后的序列号值
        /// <summary>
        /// Guards the read-and-increment of _nKeySuffix, so two threads asking in the same
        /// millisecond never get the same suffix.
        /// </summary>
        private static object lockPriKeyObj = new object();
        /// <summary>
        /// Serializes the read-modify-write of the settings file in SaveFormStatus; only that
        /// method takes this lock.
        /// </summary>
        private static object lockFormStatusObj = new object();
        /// <summary>
        /// 获取自命名的PK 
        /// </summary>
        /// <returns></returns>
        public static string GetDBPriKeyFromTime()
        {
            // Both the timestamp and the counter step happen under the lock, so each key pairs one
            // timestamp with one suffix value.
            lock (lockPriKeyObj)
            {
                DateTime dt;
                string strKey;
                dt = System.DateTime.Now;
                // The 17-digit timestamp plus the seven-digit suffix gives a 24-character key, for
                // example the timestamp followed by 1000000. Keys made in the same millisecond
                // differ only in the suffix.
                strKey = dt.ToString("yyyyMMddHHmmssfff") + _nKeySuffix;
                _nKeySuffix++;
                // Wrapping back to 1000000 instead of passing 9999999 keeps the suffix at seven
                // digits, so the key length never grows.
                if (_nKeySuffix > 9999999)
                {
                    _nKeySuffix = 1000000;
                }
                return strKey;
            }
        }

        /// <summary>
        /// 保存界面状态信息
        /// </summary>
        /// <param name="objForm">需要保存状态的界面</param>
        public static void SaveFormStatus(frmBase objForm)
        {
            // Any failure (file access, malformed XML, a bad column) is logged and swallowed, so
            // saving state never throws into the caller.
            try
            {
                lock (lockFormStatusObj)
                {
                    // Maximized and minimized states are not written. The file keeps the last
                    // normal-size bounds, which are what LoadFormStatus restores.
                    if (objForm.WindowState == FormWindowState.Maximized ||
                        objForm.WindowState == FormWindowState.Minimized)
                    {
                        return;
                    }
                    DataSet objDataSet = new DataSet("FormStatusSettings");
                    // A single file in the startup folder holds every form's settings, one
                    // DataTable per form name.
                    String strFullSpec = Application.StartupPath + @"\FormStatusSettings.xml";
                    if (System.IO.File.Exists(strFullSpec))
                    {
                        // The existing content is read first so the tables of other forms survive
                        // the full rewrite at the end.
                        objDataSet.ReadXml(strFullSpec);
                    }

                    DataTable objDataTable = null;
                    DataRow objFormRow = null;
                    // The table is keyed by objForm.Name, so two forms with the same Name share
                    // and overwrite one settings table.
                    if (objDataSet.Tables.Contains(objForm.Name))
                    {
                        objDataTable = objDataSet.Tables[objForm.Name];
                    }
                    else
                    {
                        objDataTable = new DataTable(objForm.Name);
                        objDataSet.Tables.Add(objDataTable);
                    }
                    // Columns are added only when missing, so files written with fewer columns are
                    // extended in place. All columns are untyped and hold strings.
                    if (!objDataTable.Columns.Contains(@"status"))
                    {
                        objDataTable.Columns.Add(@"status");
                    }
                    if (!objDataTable.Columns.Contains(@"top"))
                    {
                        objDataTable.Columns.Add(@"top");
                    }
                    if (!objDataTable.Columns.Contains(@"left"))
                    {
                        objDataTable.Columns.Add(@"left");
                    }
                    if (!objDataTable.Columns.Contains(@"width"))
                    {
                        objDataTable.Columns.Add(@"width");
                    }
                    if (!objDataTable.Columns.Contains(@"height"))
                    {
                        objDataTable.Columns.Add(@"height");
                    }
                    //新增加更多自定义的状态保存项目
                    foreach (string strBufName in objForm.SaveBufferData.Keys)
                    {
                        if (!objDataTable.Columns.Contains(strBufName))
                        {
                            objDataTable.Columns.Add(strBufName);
                        }
                    }
                    if (!objDataTable.Columns.Contains(@"BufferDataNameList"))
                    {
                        objDataTable.Columns.Add(@"BufferDataNameList");
                    }
                    // Only the first row is used: one row per form, reused on each save.
                    if (objDataTable.Rows.Count > 0)
                    {
                        objFormRow = objDataTable.Rows[0];
                    }
                    else
                    {
                        objFormRow = objDataTable.NewRow();
                        objDataTable.Rows.Add(objFormRow);
                    }
                    // WindowState is stored by enum name, and LoadFormStatus compares against
                    // those names.
                    objFormRow[@"status"]        = objForm.WindowState.ToString();
                    objFormRow[@"top"]           = objForm.Top.ToString();
                    objFormRow[@"left"]          = objForm.Left.ToString();
                    objFormRow[@"width"]         = objForm.Width.ToString();
                    objFormRow[@"height"]        = objForm.Height.ToString();
                    // Lists the current buffer keys so LoadFormStatus can tell them apart from
                    // leftover columns of earlier saves.
                    string strBufferDataNameList = "";
                    foreach (string strBufName in objForm.SaveBufferData.Keys)
                    {
                        // Builds a three-digit length prefix: "000" plus the length, keeping the
                        // last three characters. For key "Col", "0003" becomes "003". Keys "Col"
                        // and "Splitter" give "003Col008Splitter". A length of 1000 or more would
                        // keep only its last three digits.
                        string strBufNameLen =String.Format("000{0}",strBufName.Length);
                        strBufNameLen        =strBufNameLen.Substring(strBufNameLen.Length-3);
                        strBufferDataNameList += strBufNameLen+strBufName;
                        // Each value is stored as a string. LoadFormStatus hands it back as a
                        // string through AddBufferData2, so the original type is not restored.
                        objFormRow[strBufName] = Convert.ToString(objForm.SaveBufferData[strBufName]);
                    }
                    objFormRow[@"BufferDataNameList"] = strBufferDataNameList;
                    // Rewrites the whole file, with every form's table, on each save.
                    objDataSet.WriteXml(Application.StartupPath + @"\FormStatusSettings.xml");
                }
            }
            catch (Exception exp)
            {
                Log.LogInfo.GetInstance().WriteErrorLog(exp.ToString());
            }
        }

        /// <summary>
        /// 载入界面的位置，大小，状态信息
        /// </summary>
        /// <param name="objForm">需要读取状态的界面</param>
        public static void LoadFormStatus(frmBase objForm)
        {
            try
            {
                    // Forms that switch this off keep their designer bounds and buffer values
                    // untouched.
                    if (!objForm.AutoLoadFormStatus)
                    {
                        return;
                    }
                    DataSet objDataSet = new DataSet("FormStatusSettings");
                    String strFullSpec = Application.StartupPath + @"\FormStatusSettings.xml";
                    // A missing file, table or row means nothing was saved yet. Each case returns
                    // early and leaves the form as it is.
                    if (System.IO.File.Exists(strFullSpec))
                    {
                        objDataSet.ReadXml(strFullSpec);
                    }
                    else
                    {
                        return;
                    }
                    string strFormName = objForm.Name;
                    DataTable objDataTable = null;
                    if (objDataSet.Tables.Contains(objForm.Name))
                    {
                        objDataTable = objDataSet.Tables[objForm.Name];
                    }
                    else
                    {
                        return;
                    }
                    DataRow objFormRow = null; ;
                    if (objDataTable.Rows.Count > 0)
                    {
                        objFormRow = objDataTable.Rows[0];
                    }
                    else
                    {
                        return;
                    }
                    string strFormStatus = Convert.ToString(objFormRow[@"status"]);
                    // A stored maximized or minimized status aborts the whole restore, buffer
                    // values included, matching the save side's refusal to write those states.
                    if (strFormStatus.Equals(FormWindowState.Maximized.ToString()) ||
                        strFormStatus.Equals(FormWindowState.Minimized.ToString()))
                    {
                        return;
                    }
                    // Position is applied only when AutoLoadFormPosition is set, and -1 counts as
                    // "not set". A blank or non-numeric stored value makes Convert.ToInt32 throw,
                    // and the catch below skips everything after it.
                    if (objForm.AutoLoadFormPosition)
                    {
                        int nLeft = Convert.ToInt32(objFormRow[@"left"]);
                        if (nLeft != -1)
                        {
                            objForm.Left = nLeft;
                        }
                    }
                    if (objForm.AutoLoadFormPosition)
                    {
                        int nTop = Convert.ToInt32(objFormRow[@"top"]);
                        if (nTop != -1)
                        {
                            objForm.Top = nTop;
                        }
                    }
                    // Size is restored whether or not position is, and only positive values are
                    // applied, so zero or negative widths and heights are ignored.
                    int nWidth = Convert.ToInt32(objFormRow[@"width"]);
                    if (nWidth > 0)
                    {
                        objForm.Width = nWidth;
                    }
                    int nHeight = Convert.ToInt32(objFormRow[@"height"]);
                    if (nHeight > 0)
                    {
                        objForm.Height = nHeight;
                    }
                    if (!objDataTable.Columns.Contains(@"width"))
                    {
                        objDataTable.Columns.Add(@"width");
                    }
                    // Buffer data is cleared before reading, so the form ends up with only the
                    // values listed in the file.
                    objForm.ClearBufferData();
                    if (objDataTable.Columns.Contains(@"BufferDataNameList"))
                    {
                        string strBufferDataNameList = Convert.ToString(objFormRow[@"BufferDataNameList"]);
                        int lenStrBufferDataNameList = strBufferDataNameList.Length;
                        int nBufindex = 0;
                        // The loop needs more than three characters left, so a lone prefix at the
                        // end is not read. Trace "003Col008Splitter" (length 17): index 0 reads 3,
                        // takes "Col" and moves to 6. Since 6 < 14, it reads 8, takes "Splitter"
                        // and moves to 17, which ends the loop.
                        while (nBufindex < lenStrBufferDataNameList - 3)
                        {

                            // ConvertToInt32 returns 0 for a non-numeric prefix. That prefix is
                            // then skipped by the continue, and scanning resumes after its three
                            // characters.
                            int nBufNameLen  = BasePubfun.ConvertToInt32(strBufferDataNameList.Substring(nBufindex, 3));
                            nBufindex        += 3;
                            if (nBufNameLen <= 0)
                            {
                                continue;
                            }
                            // A name that would run past the end of the list stops parsing; names
                            // read before it are kept.
                            if (nBufindex + nBufNameLen > lenStrBufferDataNameList)
                            {
                                break;
                            }
                            string strBufName = strBufferDataNameList.Substring(nBufindex, nBufNameLen);
                            nBufindex         += nBufNameLen;
                            // Only names with a matching column are loaded, so a listed name with
                            // no column is silently dropped.
                            if (objDataTable.Columns.Contains(strBufName))
                            {
                                objForm.AddBufferData2(strBufName, Convert.ToString(objFormRow[strBufName]));
                            }
                        }
                    }
            }
            catch (Exception exp)
            {
                Log.LogInfo.GetInstance().WriteErrorLog(exp.ToString());
            }
        }
     
        /// <summary>
        /// 把object对象转换成数值类型
        /// </summary>
        /// <param name="objValue">对象</param>
        /// <param name="lstDefautValue">对象为NULL时的默认值</param>
        /// <returns>数值类型值</returns>
        public static double ConvertToDouble(object objValue, params int[] lstDefautValue)
        {
            // The default comes from the first extra argument, with any others ignored. It is
            // typed int, so only whole-number defaults are possible.
            int defaultValue = 0;
            if (lstDefautValue.Length > 0)
            {
                defaultValue = lstDefautValue[0];
            }
            if (objValue == DBNull.Value)
            {
                return defaultValue;
            }
            BaseValidation.DoubleValidator objValidator = new BaseValidation.DoubleValidator();
            objValidator.IsCanNull = false;
            if (objValidator.IsValid(objValue)==false)
            {
                return defaultValue;
            }
            
            return Convert.ToDouble(objValue);
        }
        /// <summary>
        /// Same pattern as ConvertToDouble but with DecimalValidator and Convert.ToDecimal; the
        /// default is again an int widened to decimal.
        /// </summary>
        public static decimal  ConvertToDecimal(object objValue, params int[] lstDefautValue)
        {
            int defaultValue = 0;
            if (lstDefautValue.Length > 0)
            {
                defaultValue = lstDefautValue[0];
            }
            if (objValue == DBNull.Value)
            {
                return defaultValue;
            }
            BaseValidation.DecimalValidator objValidator = new BaseValidation.DecimalValidator();
            objValidator.IsCanNull = false;
            if (objValidator.IsValid(objValue) == false)
            {
                return defaultValue;
            }

            return Convert.ToDecimal(objValue);
        }
        /// <summary>
        /// 把object对象转换成数值类型
        /// </summary>
        /// <param name="objValue">对象</param>
        /// <param name="lstDefautValue">对象为NULL时的默认值</param>
        /// <returns>数值类型值</returns>
        public static byte ConvertToByte(object objValue, params byte[] lstDefautValue)
        {
            // Unlike ConvertToDouble, there is no separate DBNull check; such input goes straight
            // to the validator.
            byte defaultValue = 0;
            if (lstDefautValue.Length > 0)
            {
                defaultValue = lstDefautValue[0];
            }
            BaseValidation.DoubleValidator objValidator = new BaseValidation.DoubleValidator();
            objValidator.IsCanNull = false;
            if (objValidator.IsValid(objValue)==false)
            {
                return defaultValue;
            }
       
            long temp;
            // Fractions are rounded by Convert.ToInt64 to the nearest integer, with ties going to
            // the even one: "12.5" gives 12 and "13.5" gives 14.
            temp = ConvertValidatedToInt64(objValue);
            byte lTemp;

            // Values outside 0..255 return the default instead of throwing; "300" gives the
            // default.
            if (temp > byte.MaxValue || temp < byte.MinValue)
            {
                lTemp = defaultValue;
            }
            else
            {
                lTemp = Convert.ToByte(temp);
            }
            return lTemp;
        }

        /// <summary>
        /// 把object对象转换成数值类型
        /// </summary>
        /// <param name="objValue">对象</param>
        /// <param name="lstDefautValue">对象为NULL时的默认值</param>
        /// <returns>数值类型值</returns>
        public static int ConvertToInt32(object objValue, params int[] lstDefautValue)
        {
            int defaultValue = 0;
            if (lstDefautValue.Length > 0)
            {
                defaultValue = lstDefautValue[0];
            }

            // LoadFormStatus relies on this method to read its three-digit prefixes, where
            // rejected text yields 0.
            BaseValidation.DoubleValidator objValidator = new BaseValidation.DoubleValidator();
            objValidator.IsCanNull = false;
            if (objValidator.IsValid(objValue)==false)
            {
                return defaultValue;
            }
          
            long temp;
            temp = ConvertValidatedToInt64(objValue);
            int lTemp;

            // Range check against int before narrowing: "3000000000" fits in long but returns the
            // default here.
            if (temp > int.MaxValue || temp < int.MinValue)
            {
                lTemp = defaultValue;
            }
            else
            {
                lTemp = Convert.ToInt32(temp);
            }
            return lTemp;
        }

        /// <summary>
        /// 把object对象转换成数值类型
        /// </summary>
        /// <param name="objValue">对象</param>
        /// <param name="lstDefautValue">对象为NULL时的默认值</param>
        /// <returns>数值类型值</returns>
        public static long ConvertToInt64(object objValue, params long[] lstDefautValue)
        {
            long defaultValue = 0;
            if (lstDefautValue.Length > 0)
            {
                defaultValue = lstDefautValue[0];
            }
            // No narrowing is needed, so every accepted value is returned as a long. Numbers
            // beyond the long range still throw from Convert.ToInt64 inside
            // ConvertValidatedToInt64.
            BaseValidation.DoubleValidator objValidator = new BaseValidation.DoubleValidator();
            objValidator.IsCanNull = false;
            if (objValidator.IsValid(objValue)==false)
            {
                return defaultValue;
            }
          
            long lTemp;
            lTemp = ConvertValidatedToInt64(objValue);
            return lTemp;
        }

        /// <summary>
        /// 把已通过数值校验的对象转换成长整型：字符串经 decimal 读入，所以 "12.5"、"1e3" 这样的写法也能转换
        /// </summary>
        private static long ConvertValidatedToInt64(object objValue)
        {
            // Strings are parsed as decimal with NumberStyles.Float in the current culture,
            // accepting a sign, a decimal point, an exponent and surrounding spaces but no
            // thousands separators. "1e3" becomes 1000. Other objects go straight to
            // Convert.ToInt64, which rounds floating values to the nearest integer.
            return Convert.ToInt64(objValue is string ? decimal.Parse((string)objValue, NumberStyles.Float) : objValue);
        }

        /// <summary>
        /// 把object对象转换成日期类型,不合法转换成"1900-01-01"
        /// </summary>
        /// <param name="objValue">对象</param>
        /// <returns>日期类型值</returns>
        public static DateTime ConvertToDateTime(object objValue)
        {
            // Null, DBNull, and empty or all-space text all return defaultValue. Text
            // Convert.ToDateTime cannot parse throws instead of returning the default.
            DateTime defaultValue = new DateTime(1900,1,1);
            if (objValue == DBNull.Value || objValue == null || objValue.ToString().Trim().Equals(""))
            {
                return defaultValue;
            }
            DateTime dTemp;
            dTemp = Convert.ToDateTime(objValue);
            // Dates before defaultValue are raised to it, so callers never see an earlier date.
            if (dTemp.CompareTo( new DateTime ( 1900,1,1)) < 0 )
            {
                dTemp = new DateTime(1900,1,1);
            }
            return dTemp;
        }

        /// <summary>
        /// 把指定的字符串按照指定的格式转换为日期类型
        /// </summary>
        /// <param name="strDateTime"></param>
        /// <param name="strFormatStr"></param>
        /// <returns></returns>
        public static DateTime ConvertToDateTime(string strDateTime, string strFormatStr)
        {
            DateTime defaultValue = new DateTime(1900, 1, 1);
            // Only the empty string maps to the default; a null argument throws on Equals.
            if (strDateTime.Equals(""))
            {
                return defaultValue;
            }
            DateTime dTemp;
            // The null provider means the current culture. Text that does not match the format
            // throws FormatException.
            dTemp = DateTime.ParseExact(strDateTime, strFormatStr, null);
            if (dTemp.CompareTo(new DateTime(1900, 1, 1)) < 0)
            {
                dTemp = new DateTime(1900, 1, 1);
            }
            return dTemp;
        }

		/// <summary>
		/// 转换字符串格式为时间型数据，传入多个格式
		/// </summary>
		/// <param name="strDateTime">要转换的字符串</param>
		/// <param name="strFormatStrArray">格式数组</param>
		/// <returns></returns>
		public static DateTime ConvertToDateTime(string strDateTime, string[] strFormatStrArray)
		{
			DateTime defaultValue = new DateTime(1900, 1, 1);
			if (strDateTime.Equals(""))
			{
				return defaultValue;
			}
			DateTime dTemp;
			// The formats are tried in turn, the first match wins, and AllowInnerWhite tolerates
			// extra spaces inside the text.
			dTemp = DateTime.ParseExact(strDateTime, strFormatStrArray, null, DateTimeStyles.AllowInnerWhite);
			if (dTemp.CompareTo(new DateTime(1900, 1, 1)) < 0)
			{
				dTemp = new DateTime(1900, 1, 1);
			}
			return dTemp;
		}


        /// <summary>
        /// 将object转换为Datetime类型
        /// </summary>
        /// <param name="objValue">用于转换的对象</param>
        /// <param name="dtDefault">缺省时间</param>
        /// <returns></returns>
        public static DateTime ConvertToDateTime(object objValue, DateTime dtDefault)
        {
            // Only DBNull returns dtDefault here. Dates before the 1900 floor are replaced by
            // dtDefault rather than raised to the floor.
            DateTime defaultValue = dtDefault;
            if (objValue == DBNull.Value)
            {
                return defaultValue;
            }
            DateTime dTemp;
            dTemp = Convert.ToDateTime(objValue);
            if (dTemp.CompareTo(new DateTime(1900, 1, 1)) < 0)
            {
                dTemp = defaultValue;
            }
            return dTemp;
        }
        /// <summary>
        /// 将整型转化为基于指定长度的字符型
        /// </summary>
        /// <param name="nValue">整型数据</param>
        /// <param name="nLen">长度</param>
        /// <returns></returns>
        public static string ConvertIntToString(int nValue,int nLen)
        {
            // Left-pads with zeros to nLen, then keeps the first nLen characters. With nLen 4, 5
            // gives "0005" and 123456 gives "1234", so extra digits are dropped from the right.
            string strReturn = nValue.ToString();
            int nActLen = strReturn.Length;

            for(int i= nActLen;i <nLen;i++)
            {
                strReturn = "0" + strReturn;
            }

            return strReturn.Substring(0,nLen);
        }

        /// <summary>
        /// 将64位整型转化为基于指定的字符型
        /// </summary>
        /// <param name="nValue">整型数据</param>
        /// <param name="nLen">长度</param>
        /// <param name="blnIntercept">是否需要截取 true为需要</param>
        /// <returns>返回一个字符串</returns>
        public static string ConvertInt64ToString(long nValue, int nLen,bool blnIntercept)
        {
            // Pads the same way. With blnIntercept false, a value longer than nLen is returned
            // whole instead of cut.
            string strReturn = nValue.ToString();
            int nActLen = strReturn.Length;

            for (int i = nActLen; i < nLen; i++)
            {
                strReturn = "0" + strReturn;
            }

            if (blnIntercept)
            {
                return strReturn.Substring(0, nLen);
            }
            else
            {
                return strReturn;
            }
        }

        /// <summary>
        /// 获得一个指定int整的Hex字符串
        /// </summary>
        /// <param name="nValue"></param>
        /// <returns></returns>
        public static string GetHexString(int nValue)
        {
            // Convert.ToString with base 16 gives lowercase hex. After padding, the first two
            // characters are kept and upper-cased: 10 gives "0A", 255 gives "FF", 300 ("12c")
            // gives "12", and -1 ("ffffffff") gives "FF".
            string strReturn = Convert.ToString(nValue, 16);
            if (strReturn.Length < 2)
            {
                strReturn = "0" + strReturn;
            }
            return strReturn.Substring(0, 2).ToUpper();
        }   

        /// <summary>
        /// 删除整个文件夹
        /// </summary>
        /// <param name="strDirectory">文件夹路径</param>
        /// <returns>成功或失败</returns>
        public static bool DeleteDirectory(string strDirectory)
        {
            // Works depth-first: files, then each subfolder through recursion, then the folder
            // itself. Any exception is logged and returns false, and whatever was already deleted
            // stays deleted.
            try
            {
                DirectoryInfo myDir = new DirectoryInfo(strDirectory);

                if (myDir.Exists == false)
                {
                    //不存在的话就不需要删除了
                    return true;
                }
                //删除该文件夹下的所有文件
                FileInfo[] fileInfo = myDir.GetFiles("*.*");
                int nFileCount = fileInfo.Length;
                for (int i = 0; i < nFileCount; i++)
                {
                    FileInfo fileData = fileInfo[i];
                    fileData.Delete();
                }
                //删除所有的该文件夹下的子文件夹
                DirectoryInfo[] SubDirInfo = myDir.GetDirectories();
                nFileCount = SubDirInfo.Length;
                for (int i = 0; i < nFileCount; i++)
                {
                    DirectoryInfo directoryInfo = SubDirInfo[i];
                    // The first failing subfolder stops the loop, so later subfolders and this
                    // folder are left in place.
                    if (DeleteDirectory(directoryInfo.FullName) == false)
                    {
                        return false;
                    }
                }
                //最后删除该文件夹
                myDir.Delete();
            }
            catch (Exception exp)
            {
                Log.LogInfo.GetInstance().WriteErrorLog("删除文件时出错：" + exp.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 返回字符串的ascii码
        /// </summary>
        /// <param name="strString"></param>
        /// <returns></returns>
        public static byte[] GetAsciiCode(string strString)
        {
            int nLen = strString.Length;
            byte[] objReturn = new byte[nLen];
            // GetBytes returns a new array, replacing the one allocated above. Characters outside
            // ASCII come out as '?'.
            objReturn = System.Text.Encoding.ASCII.GetBytes(strString);
            return objReturn;
        }

        /// <summary>
        /// 返回ASCII码的字符串
        /// </summary>
        /// <param name="bytes">ASCII码</param>
        /// <returns>字符型</returns>
        public static string GetStringFromAsciiCode(Byte[] bytes)
        {
            // Bytes above 0x7F decode as '?'.
            string strReturn = System.Text.Encoding.ASCII.GetString(bytes);
            return strReturn;
        }

        /// <summary>
        /// 获得系统时的长数字型
        /// </summary>
        /// <returns></returns>
        public static long GetLongSysTime()
        {
            // Local time, truncated to whole seconds by the encoding below.
            DateTime dTime = System.DateTime.Now;
            return ConvertTimeToLong(dTime);
        }

        /// <summary>
        /// 将时间转化为长数字
        /// </summary>
        /// <param name="dtTime">时间</param>
        /// <returns></returns>
        public static long ConvertTimeToLong(DateTime dtTime)
        {
            // A weighted sum, not a digit layout. Each weight exceeds the largest possible total
            // of all smaller fields: seconds top out at 59 (< 70), minutes plus seconds at 4189 (<
            // 5000), down through hours and days to months at 64149189 (< 70000000). That lets
            // ConvertLongToTime recover every field by successive division.
            long lValue = System.Convert.ToInt64(dtTime.Year) * 70000000;
            lValue += System.Convert.ToInt64(dtTime.Month) * 5000000;
            lValue += System.Convert.ToInt64(dtTime.Day) * 130000;
            lValue += System.Convert.ToInt64(dtTime.Hour) * 5000;
            lValue += System.Convert.ToInt64(dtTime.Minute) * 70;
            lValue += System.Convert.ToInt64(dtTime.Second);

            return lValue;
        }

        /// <summary>
        /// 将数字型时间转化为时间类型
        /// </summary>
        /// <param name="nTime">数字型时间</param>
        /// <returns>时间类型</returns>
        public static DateTime ConvertLongToTime(long nTime)
        {
            long nTemp = nTime;
            int nYear  = 1900;
            int nMonth = 1;
            int nDay   = 1;
            int nHour  = 0;
            int nMunite= 0;
            int nSecond= 0;

            // 133005130000 is 1900 × 70000000 + 1 × 5000000 + 1 × 130000, the encoding of the 1900
            // floor at midnight. Only larger values are decoded; anything else stays at that
            // floor.
            if (nTemp > 133005130000)
            {
                // Fields come off from largest weight to smallest. Trace 133005135143: year 1900
                // leaves 5135143, month 1 leaves 135143, day 1 leaves 5143, hour 1 leaves 143,
                // minute 2 leaves 3, second 3.
                nYear = System.Convert.ToInt32(nTemp / 70000000);
                nTemp -= System.Convert.ToInt64(nYear) * 70000000;

                nMonth = System.Convert.ToInt32(nTemp / 5000000);
                nTemp -= System.Convert.ToInt64(nMonth) * 5000000;

                nDay = System.Convert.ToInt32(nTemp / 130000);
                nTemp -= System.Convert.ToInt64(nDay) * 130000;

                nHour = System.Convert.ToInt32(nTemp / 5000);
                nTemp -= System.Convert.ToInt64(nHour) * 5000;

                nMunite = System.Convert.ToInt32(nTemp / 70);
                nTemp -= System.Convert.ToInt64(nMunite) * 70;

                nSecond = System.Convert.ToInt32(nTemp);
            }
            // Month or day 0 can only come from a value not made by ConvertTimeToLong. Each is
            // logged and forced to 1 so the constructor below can still succeed.
            if (nMonth == 0)
            {
                nMonth = 1;
                Log.LogInfo.GetInstance().WriteErrorLog("日期错误(nMonth==0)：" + nTime.ToString());
            }
            if (nDay == 0)
            {
                nDay = 1;
                Log.LogInfo.GetInstance().WriteErrorLog("日期错误(nDay == 0)：" + nTime.ToString());
            }
            DateTime dtReturn = new DateTime(1900, 1, 1, 0, 0, 0);
            // Other out-of-range fields, such as month 13 or hour 24, make the constructor throw.
            // The error is logged and the 1900 default is returned.
            try
            {
                dtReturn = new DateTime(nYear, nMonth, nDay, nHour, nMunite, nSecond);
            }
            catch (Exception exp)
            {
                Log.LogInfo.GetInstance().WriteErrorLog("时间转换错误：" + exp.ToString());
            }
            return dtReturn;
        }

        /// <summary>
        /// 获得数据库时间
        /// </summary>
        public static DateTime GetDBTime()
        {
            // GetDate() is a SQL Server function, so this expects that server behind
            // BaseDBManager.
            string strSql = @"select GetDate() as DBTime";
            DataSet objDataSet;
            int n;
            DataRow drTemp;
            DateTime dtReturn;

            objDataSet = DBManager.BaseDBManager.getInstance().ExcecuteQuerySQL(strSql, "DBTime");
            // On a failed query or empty result, a message box is shown and the local clock is
            // returned, so the caller gets a DateTime either way.
            if (objDataSet == null || objDataSet.Tables.Count <= 0)
            {
                MessageBox.Show("数据库连接失败[获取数据库时间]!");
                return System.DateTime.Now;
            }
            n = objDataSet.Tables[0].Rows.Count;
            if (n <= 0)
            {
                MessageBox.Show("没有获取到数据库时间!");
                return System.DateTime.Now;
            }
            drTemp = objDataSet.Tables[0].Rows[0];
            // Goes through ConvertToDateTime(object), so a null or DBNull column yields the 1900
            // default and earlier dates are raised to it.
            dtReturn = BasePubfun.ConvertToDateTime(drTemp[@"DBTime"]);
            return dtReturn;
        }


        /// <summary>
        ///删除文件到回收站
        /// </summary>
        public static void DeleteFileToRecycleBin(string strPath)
        {
            // Deletion is done entirely by clsDeleteFileToRecycleBin.DeleteToRecycleBin.
            clsDeleteFileToRecycleBin.DeleteToRecycleBin(strPath);
        }
        /// <summary>
        /// Fills LASTINPUTINFO with the tick count of the last keyboard or mouse input; GetIdleTime
        /// is the caller here.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetLastInputInfo")]
        public static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// Two 32-bit unsigned fields marshalled in order to match the Win32 LASTINPUTINFO layout.
        /// </summary>
        public struct LASTINPUTINFO
        {
            [MarshalAs(UnmanagedType.U4)]
            public int cbSize;
            [MarshalAs(UnmanagedType.U4)]
            public uint dwTime;
        }


        /// <summary>
        /// 获取系统持续空闲时间
        /// </summary>
        /// <returns></returns>
        public static long GetIdleTime()
        {
            LASTINPUTINFO vLastInputInfo = new LASTINPUTINFO();
            // cbSize must hold the struct size before the call, or GetLastInputInfo fails.
            vLastInputInfo.cbSize = Marshal.SizeOf(vLastInputInfo);
            if (!GetLastInputInfo(ref vLastInputInfo))
            {
                return 0;
            }
            // Milliseconds since the last input. Both sides are 32-bit tick counts and the
            // subtraction is done in uint, so it wraps correctly when the tick counter rolls over.
            // A failed call returns 0, meaning no idle time.
            return (uint)Environment.TickCount - vLastInputInfo.dwTime;
        }

        /// <summary>
        /// 系统锁定
        /// </summary>
        /// <returns></returns>
        [DllImport("user32 ", EntryPoint = "LockWorkStation")]
        public static extern bool LockWorkStation();

        /// <summary>
        /// 获取滚动条位置
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetScrollPos")]
        public static extern int GetScrollPos(IntPtr hwnd, int nBar);

        /// <summary>
        /// 设置滚动条位置
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetScrollPos")]
        public static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        /// <summary>
        /// 二进制转换成字符串
        /// </summary>
        /// <param name="bytArray"></param>
        /// <returns></returns>
        public static string ConvertByteArrayToHexString(byte[] bytArray)
        {
            int nLen = bytArray.Length;
            // Shortcut for the whole array with a space separator.
            return ConvertByteArrayToHexString(bytArray, 0, nLen);
        }

        /// <summary>
        /// 字节数组转换成Hex
        /// </summary>
        /// <param name="bytArray"></param>
        /// <param name="nStart"></param>
        /// <param name="nLen"></param>
        /// <returns></returns>
        public static string ConvertByteArrayToHexString(byte[] bytArray, int nStart, int nLen)
        {
            return ConvertByteArrayToHexString(bytArray, nStart, nLen, " ");
        }

        /// <summary>
        /// 字节数组转换成Hex
        /// </summary>
        public static string ConvertByteArrayToHexString(byte[] bytArray, int nStart, int nLen, string strSplit)
        {
            // A range past the end returns "" instead of throwing.
            if (bytArray.Length < (nStart + nLen))
            {
                return "";
            }
            string strReturn = "";
            // Each byte becomes two lowercase hex digits, with the separator before each one.
            // {0x0A, 0xFF} with " " gives " 0a ff", and Trim removes the leading space. Trim only
            // strips whitespace, so a "-" separator gives "-0a-ff".
            for (int i = nStart; i < nStart + nLen; i++)
            {
                string strSigleHexData = Convert.ToString(bytArray[i], 16);
                if (strSigleHexData.Length < 2)
                {
                    strReturn = strReturn + strSplit + "0" + Convert.ToString(bytArray[i], 16);
                }
                else
                {
                    strReturn = strReturn + strSplit + Convert.ToString(bytArray[i], 16);
                }
            }
            return strReturn.Trim();
        }

        /// <summary>
        /// 转换一个ASCII的字节数组转换为一个字符串
        /// </summary>
        public static string ConvertAsciiByteArrayToString(byte[] bytArray, int nStart, int nLen)
        {
            byte[] bytAsciiData = new byte[nLen];
            // Array.Copy throws when nStart plus nLen runs past the source array.
            Array.Copy(bytArray, nStart, bytAsciiData, 0, bytAsciiData.Length);
            string strReturn = System.Text.ASCIIEncoding.ASCII.GetString(bytAsciiData);
            // Cuts at the first NUL so zero-padded fixed-width fields decode to their content:
            // "AB\0\0" gives "AB".
            int nDataEnd = strReturn.IndexOf("\0");
            if (nDataEnd >= 0)
            {
                strReturn = strReturn.Substring(0, nDataEnd);
            }
            return strReturn;
        }

        /// <summary>
        /// 转换一个ASCII的字节数组转换为一个Int64
        /// </summary>
        /// <param name="bytArray"></param>
        /// <param name="nStart"></param>
        /// <param name="nLen"></param>
        /// <returns></returns>
        public static Int64 ConvertAciiByteArrayToInt64(byte[] bytArray, int nStart, int nLen)
        {
            string strAsciiData = ConvertAsciiByteArrayToString(bytArray, nStart, nLen);
            // The decoded text goes through ConvertToInt64, so text the validator rejects becomes
            // 0.
            return ConvertToInt64(strAsciiData);
        }

        /// <summary>
        /// 转换一个ASCII的字节数组转换为一个Int32
        /// </summary>
        /// <param name="bytArray"></param>
        /// <param name="nStart"></param>
        /// <param name="nLen"></param>
        /// <returns></returns>
        public static Int32 ConvertAciiByteArrayToInt32(byte[] bytArray, int nStart, int nLen)
        {
            string strAsciiData = ConvertAsciiByteArrayToString(bytArray, nStart, nLen);
            // Same as the Int64 variant, plus the int range check, so out-of-range text also
            // becomes 0.
            return ConvertToInt32(strAsciiData);
        }

        /// <summary>
        /// 转换一个二进制的字节数组转换为一个Int32
        /// </summary>
        public static Int32 ConvertByteArrayToInt32(byte[] bytArray)
        {
            return BaseMathProc.ByteArrayToInt32(bytArray);
        }

        /// <summary>
        /// 转换一个二进制的字节数组转换为一个Int64
        /// </summary>
        public static Int64 ConvertByteArrayToInt64(byte[] bytArray)
        {
            // Accumulates each byte times BaseMathProc.MathPower(256, i) into a long; an empty
            // array gives 0.
            long lReturn = 0;
            int nLen = bytArray.Length;
            for (int i = 0; i < nLen; i++)
            {
                lReturn = lReturn + (Convert.ToInt64(bytArray[i]) * BaseMathProc.MathPower(256, i));
            }
            return lReturn;
        }

        /// <summary>
        /// 转换一个BCD的字节数组转换为一个Int64
        /// </summary>
        /// <param name="bytArray"></param>
        /// <param name="nStart"></param>
        /// <param name="nLen"></param>
        /// <returns></returns>
        public static Int64 ConvertBCDByteArrayToInt64(byte[] bytArray, int nStart, int nLen)
        {
            // BCD decoding: each byte prints as two hex digits, so its nibbles read as decimal
            // digits, and {0x12, 0x34} gives "1234", then 1234. A nibble above 9 puts a letter in
            // the text, which then depends on ConvertToInt64's validation.
            byte[] bytData = new byte[nLen];
            Array.Copy(bytArray, nStart, bytData, 0, bytData.Length);
            string strValue = "";
            for (int i = 0; i < bytData.Length; i++)
            {
                strValue += Convert.ToString(bytData[i], 16).PadLeft(2, '0');
            }
            return ConvertToInt64(strValue);
        }
        /// <summary>
        /// BCD码转换为Int64
        /// </summary>
        /// <param name="bytArray"></param>
        /// <returns></returns>
        public static Int64 BCDByteArrayToInt64(byte[] bytArray)
        {
            // Same BCD decoding over the whole array; an empty array produces empty text for
            // ConvertToInt64.
            string strValue = "";
            int nLen = bytArray.Length;
            for (int i = 0; i < nLen; i++)
            {
                strValue += Convert.ToString(bytArray[i], 16).PadLeft(2, '0');
            }
            return ConvertToInt64(strValue);
        }
    }
}
