/*
 * Keeps one XML file's contents in a DataSet where each table is a record type, each row is one
 * record and every column is a string field, and lets callers read, insert, replace and delete
 * records before writing the whole set back to disk. The public constructor loads the file if it
 * exists, the editing methods change the in-memory tables and set the changed flag, and
 * SaveXmlData writes path plus name and clears that flag. Ordered inserts pull the rows that share
 * a key value into a list, delete them from the table, splice the new records in, then append the
 * list back as fresh rows. Failures are logged through LogInfo and reported as false, null or an
 * empty list rather than thrown.
 */
using System;
using System.Collections.Generic;

using System.IO;
using CaltaTia.Log;
using System.Data;
using System.Collections;

namespace CaltaTia.XmlProc
{
    /// <summary>
    /// Each instance owns its own DataSet; Copy gives a second instance with a duplicated DataSet,
    /// so edits on one do not reach the other.
    /// </summary>
    [Serializable]
    public class XmlProcessor
    {
        /// <summary>
        /// Directory part of the file location, kept ending in a backslash (unless empty) so that
        /// directory plus file name forms a full path; the default points at the working directory.
        /// </summary>
        private string _strXmlFilePath=".\\";
        private string _strXmlFileName="";
        /// <summary>
        /// Created only by the two constructors that take a path and name; every record method
        /// reads and writes this set.
        /// </summary>
        private DataSet _objDs = null;
        /// <summary>
        /// True only after the file was actually read, or after a copy; a missing file leaves it
        /// false while the empty DataSet stays usable.
        /// </summary>
        private bool _blnLoadOK = false;
        /// <summary>
        /// Set by every successful edit and cleared by a load or a successful save; callers may
        /// also reset it through Changed.
        /// </summary>
        private bool _blnChanged = false;
        public bool LoadXmlOK
        {
            get
            {
                return _blnLoadOK;
            }
        }
        public bool Changed
        {
            get
            {
                return _blnChanged;
            }
            set
            {
                _blnChanged = value;
            }
        }
        public string XmlFilePath
        {
            get
            {
                return _strXmlFilePath;
            }
            set
            {
                _strXmlFilePath = value;
                // Adds the separator only when it is missing, so "data" becomes "data\\" and
                // "data\\" is left as is; an empty value stays empty and then means the working
                // directory.
                if (!_strXmlFilePath.Equals("") && !_strXmlFilePath.Substring(_strXmlFilePath.Length - 1, 1).Equals("\\"))
                {
                    _strXmlFilePath += "\\";
                }
            }
        }
        public string XmlFileName
        {
            get
            {
                return _strXmlFileName;
            }
            set
            {
                _strXmlFileName = value;
            }
        }
        private XmlProcessor()
        {
        }

        /// <summary>
        /// If the file does not exist, no exception occurs: the processor starts with an empty set
        /// named after the file, LoadXmlOK is false, and a later SaveXmlData creates the file.
        /// </summary>
        public XmlProcessor(string strXmlFilePath, string strXmlFileName)
        {
            try
            {
                // Same trailing-backslash rule as the XmlFilePath setter, applied before the path
                // is stored and joined with the name.
                if (!strXmlFilePath.Equals(""))
                {
                    if (!strXmlFilePath.Substring(strXmlFilePath.Length - 1, 1).Equals("\\"))
                    {
                        strXmlFilePath += "\\";
                    }
                }
                _blnLoadOK = false;
                _strXmlFilePath = strXmlFilePath;
                _strXmlFileName = strXmlFileName;
                _objDs = new DataSet(strXmlFileName);
                string strPath = strXmlFilePath + strXmlFileName;
                if (File.Exists(strPath))
                {
                    // ReadXml builds tables and columns from the file itself, so the record types
                    // and fields available afterwards are whatever the file contains.
                    _objDs.ReadXml(strPath);
                    _blnLoadOK = true;
                    _blnChanged = false;
                }
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                _blnLoadOK = false;
            }
        }

        /// <summary>
        /// Used only by Copy; the path arrives already normalised, and the changed flag starts
        /// false in the new instance whatever it was in the source.
        /// </summary>
        private XmlProcessor(string strXmlFilePath, string strXmlFileName,DataSet objDs)
        {
            try
            {
                if (!strXmlFilePath.Equals(""))
                {
                    if (!strXmlFilePath.Substring(strXmlFilePath.Length - 1, 1).Equals("\\"))
                    {
                        strXmlFilePath += "\\";
                    }
                }
                _blnLoadOK = true;
                _strXmlFilePath = strXmlFilePath;
                _strXmlFileName = strXmlFileName;
                // DataSet.Copy duplicates both the schema and the rows, which is what keeps the
                // two processors independent.
                _objDs = objDs.Copy();
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                _blnLoadOK = false;
            }
        }
        public XmlProcessor Copy()
        {
            return new XmlProcessor(_strXmlFilePath,_strXmlFileName,_objDs);
        }
        /// <summary>
        /// nPos is a zero-based position within the group of rows whose key field equals objRec's
        /// key value, not a row index in the table; a position at or past the group size appends to
        /// the group.
        /// </summary>
        public bool InsertARecord(XmlRecord objRec,int nPos)
        {
            try
            {
                DataTable dt = null;
                // The table and any missing columns are created on demand, so a new record type or
                // a new field needs no prior schema.
                if (_objDs.Tables.Contains(objRec.RecordName))
                {
                    dt = _objDs.Tables[objRec.RecordName];
                }
                else
                {
                    dt = new DataTable(objRec.RecordName);
                    _objDs.Tables.Add(dt);
                }
                IList<String> lstFieldName = objRec.GetFieldNames();
                int n = lstFieldName.Count;
                for (int i = 0; i < n; i++)
                {
                    String strFieldName = lstFieldName[i];
                    if (!dt.Columns.Contains(strFieldName))
                    {
                        dt.Columns.Add(strFieldName);
                    }
                }
                // Takes the group sharing this key value, removes it from the table, then re-adds
                // it with the new record spliced in; the rebuilt group ends up after every other
                // row of the table.
                String strRecKeyValue = objRec.GetFieldValue(objRec.KeyName);
                IList<XmlRecord> lstRecord=GetRecordList(objRec.RecordName, objRec.KeyName, strRecKeyValue);
                RemoveRecord(objRec.RecordName, objRec.KeyName, strRecKeyValue);
                // Example: the group holds A, B, C and nPos is 1, so the list becomes A, objRec,
                // B, C; with nPos 3 or more the record is simply appended.
                if (lstRecord.Count > nPos)
                {
                    lstRecord.Insert(nPos, objRec);
                }
                else
                {
                    lstRecord.Add(objRec);
                }
                int nCount = lstRecord.Count;
                for (int i = 0; i < nCount; i++)
                {
                    XmlRecord objInsRec = lstRecord[i];
                    DataRow dr = dt.NewRow();
                    dt.Rows.Add(dr);
                    // Each rebuilt row is filled from all current table columns, not only from the
                    // record's own fields, so fields a record lacks get whatever GetFieldValue
                    // returns for them.
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        String strFieldName = dt.Columns[j].ColumnName;
                        dr[strFieldName] = objInsRec.GetFieldValue(strFieldName);
                    }
                }
                _blnChanged = true;
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Passing the current group size as the position always takes the append branch of
        /// InsertARecord, putting the record last within its key group.
        /// </summary>
        public bool AddARecord(XmlRecord objRec)
        {
            String strRecKeyValue = objRec.GetFieldValue(objRec.KeyName);
            IList<XmlRecord> lstRecordExists = GetRecordList(objRec.RecordName, objRec.KeyName, strRecKeyValue);
            return InsertARecord(objRec, lstRecordExists.Count);
        }
        /// <summary>
        /// The record type, the new columns and the key value all come from the first record in the
        /// list; later records are assumed to share that type and key, and their extra fields add
        /// no columns.
        /// </summary>
        public bool InsertRecords(IList<XmlRecord> lstInsertRec, int nPos)
        {
            try
            {
                // An empty list is treated as success and leaves the table and the changed flag
                // untouched.
                if (lstInsertRec.Count <= 0)
                {
                    return true;
                }
                XmlRecord objRec = lstInsertRec[0];
                DataTable dt = null;
                if (_objDs.Tables.Contains(objRec.RecordName))
                {
                    dt = _objDs.Tables[objRec.RecordName];
                }
                else
                {
                    dt = new DataTable(objRec.RecordName);
                    _objDs.Tables.Add(dt);
                }
                IList<String> lstFieldName = objRec.GetFieldNames();
                int n = lstFieldName.Count;
                for (int i = 0; i < n; i++)
                {
                    String strFieldName = lstFieldName[i];
                    if (!dt.Columns.Contains(strFieldName))
                    {
                        dt.Columns.Add(strFieldName);
                    }
                }
                String strRecKeyValue = objRec.GetFieldValue(objRec.KeyName);
                IList<XmlRecord> lstRecord = GetRecordList(objRec.RecordName, objRec.KeyName, strRecKeyValue);
                RemoveRecord(objRec.RecordName, objRec.KeyName, strRecKeyValue);
                int nCnt = lstInsertRec.Count;
                // Inserting at nPos + i keeps the incoming order: a group A, B with nPos 0 and
                // inputs X, Y becomes X, Y, A, B.
                if (lstRecord.Count > nPos)
                {
                    for (int i = 0; i < nCnt; i++)
                    {
                        lstRecord.Insert(nPos + i, lstInsertRec[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < nCnt; i++)
                    {
                        lstRecord.Add(lstInsertRec[i]);
                    }
                }
                int nCount = lstRecord.Count;
                for (int i = 0; i < nCount; i++)
                {
                    XmlRecord objInsRec = lstRecord[i];
                    DataRow dr = dt.NewRow();
                    dt.Rows.Add(dr);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        String strFieldName = dt.Columns[j].ColumnName;
                        dr[strFieldName] = objInsRec.GetFieldValue(strFieldName);
                    }
                }
                _blnChanged = true;
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Appends the whole list after the existing rows that share the first record's key value,
        /// by using that group's size as the insert position.
        /// </summary>
        public bool AddRecords(IList<XmlRecord> lstInsertRec)
        {
            if (lstInsertRec.Count <= 0)
            {
                return true;
            }
            XmlRecord objRec = lstInsertRec[0];
            String strRecKeyValue = objRec.GetFieldValue(objRec.KeyName);
            IList<XmlRecord> lstRecordExists = GetRecordList(objRec.RecordName, objRec.KeyName, strRecKeyValue);
            return InsertRecords(lstInsertRec,lstRecordExists.Count);
        }
        /// <summary>
        /// Overwrites the first row whose key field equals the record's key value, or the first row
        /// of the table when KeyName is empty, and adds a new row when nothing matches.
        /// </summary>
        public bool SetRecord(XmlRecord objRec)
        {
            try
            {
                DataTable dt = null;
                if (_objDs.Tables.Contains(objRec.RecordName))
                {
                    dt = _objDs.Tables[objRec.RecordName];

                }
                else
                {
                    dt = new DataTable(objRec.RecordName);
                    _objDs.Tables.Add(dt);
                }
                IList<String> lstFieldName = objRec.GetFieldNames();
                int nCount = lstFieldName.Count;
                for (int i = 0; i < nCount; i++)
                {
                    String strFieldName = lstFieldName[i];
                    if (!dt.Columns.Contains(strFieldName))
                    {
                        dt.Columns.Add(strFieldName);   
                    }
                }
                // The key column is ensured separately so the lookup below cannot fail on a table
                // that has never held that field.
                if (!objRec.KeyName.Equals("")&&!dt.Columns.Contains(objRec.KeyName))
                {
                    dt.Columns.Add(objRec.KeyName);
                }
                int n = dt.Rows.Count;
                DataRow dr = null;
                if (n > 0)
                {
                    if (!objRec.KeyName.Equals(""))
                    {
                        for (int i = 0; i < n; i++)
                        {
                            DataRow drTest = dt.Rows[i];
                            // Convert.ToString turns a DBNull cell into an empty string, so a row
                            // with no key value matches a record whose key value is empty.
                            String strVal = Convert.ToString(drTest[objRec.KeyName]);
                            if (strVal.Equals(objRec.GetFieldValue(objRec.KeyName)))
                            {
                                dr = drTest;
                                break;
                            }
                        }
                    }
                    else
                    {
                        dr = dt.Rows[0];
                    }
                }
                if (dr == null)
                {
                    dr = dt.NewRow();
                    dt.Rows.Add(dr);
                }
                // Only the record's own fields are written; other columns of a matched row keep
                // their old values.
                for (int i = 0; i < nCount; i++)
                {
                    String strFieldName = lstFieldName[i];
                    dr[strFieldName] = objRec.GetFieldValue(strFieldName);
                }
                _blnChanged = true;
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// With no key name the overload below falls back to the first row of the table.
        /// </summary>
        public XmlRecord GetRecord(String strRecordName)
        {
            return GetRecord(strRecordName, "", "");
        }
        /// <summary>
        /// Returns the first row whose key field equals strKeyValue; when the key name is empty or
        /// not a column of the table, the first row is returned regardless of strKeyValue. A
        /// missing table, an empty table or no match gives null.
        /// </summary>
        public XmlRecord GetRecord(string strRecordName, String strKeyName, String strKeyValue)
        {
            try
            {
                DataTable dt = null;
                if (_objDs.Tables.Contains(strRecordName))
                {
                    dt = _objDs.Tables[strRecordName];
                }
                else
                {
                    return null;
                }
                DataRow dr = null;
                int n = dt.Rows.Count;
                if (n > 0)
                {
                    if (!strKeyName.Equals("") && dt.Columns.Contains(strKeyName))
                    {
                        for (int i = 0; i < n; i++)
                        {
                            DataRow drTest = dt.Rows[i];
                            string strVal = Convert.ToString(drTest[strKeyName]);
                            if (strVal.Equals(strKeyValue))
                            {
                                dr = drTest;
                                break;
                            }
                        }
                    }
                    else
                    {
                        dr = dt.Rows[0];
                    }
                }
                if (dr == null)
                {
                    return null;
                }
                // The result carries every column of the row as a string, with DBNull cells read
                // as empty strings.
                XmlRecord rst = new XmlRecord(strRecordName, strKeyName);
                int nCount = dt.Columns.Count;
                for (int i = 0; i < nCount; i++)
                {
                    string strFieldName = dt.Columns[i].ColumnName;
                    string strVal = Convert.ToString(dr[strFieldName]);
                    rst.SetFieldValue(strFieldName, strVal);
                }
                return rst;
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                return null;
            }
        }
        /// <summary>
        /// nPos counts only the matching rows, from zero: with key values a, b, a, a and
        /// strKeyValue a, nPos 1 returns the third row. Without a usable key, nPos is a plain row
        /// index and an index past the end gives null.
        /// </summary>
        public XmlRecord GetRecordAt(string strRecordName, String strKeyName, String strKeyValue, int nPos)
        {
            try
            {
                DataTable dt = null;
                if (_objDs.Tables.Contains(strRecordName))
                {
                    dt = _objDs.Tables[strRecordName];
                }
                else
                {
                    return null;
                }
                DataRow dr = null;
                int n = dt.Rows.Count;
                if (n > 0)
                {
                    if (!strKeyName.Equals("") && dt.Columns.Contains(strKeyName))
                    {
                        int nCurNum = 0;
                        for (int i = 0; i < n; i++)
                        {
                            DataRow drTest = dt.Rows[i];
                            string strVal = Convert.ToString(drTest[strKeyName]);
                            if (strVal.Equals(strKeyValue))
                            {
                                if (nCurNum == nPos)
                                {
                                    dr = drTest;
                                    break;
                                }
                                nCurNum++;
                            }
                        }
                    }
                    else
                    {
                        if (dt.Rows.Count > nPos)
                        {
                            dr = dt.Rows[nPos];
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                if (dr == null)
                {
                    return null;
                }
                XmlRecord rst = new XmlRecord(strRecordName, strKeyName);
                int nCount = dt.Columns.Count;
                for (int i = 0; i < nCount; i++)
                {
                    string strFieldName = dt.Columns[i].ColumnName;
                    string strVal = Convert.ToString(dr[strFieldName]);
                    rst.SetFieldValue(strFieldName, strVal);
                }
                return rst;
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                return null;
            }
        }
        /// <summary>
        /// A row is kept only when every filter entry that names a column equals that cell's string
        /// value; entries naming no column are ignored, and a null filter keeps every row in table
        /// order.
        /// </summary>
        public IList<XmlRecord> GetRecordList(String strRecordName, Hashtable hasFilter)
        {
            IList<XmlRecord> lstRst = new List<XmlRecord>();
            try
            {
                DataTable dt=null;
                if (_objDs.Tables.Contains(strRecordName))
                {
                    dt = _objDs.Tables[strRecordName];
                }
                else
                {
                    return lstRst;
                }
                int n = dt.Rows.Count;
                for (int i = 0; i < n; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // Records built here carry an empty key name even when the caller filtered on
                    // a key.
                    XmlRecord objRec = new XmlRecord(strRecordName, "");
                    int nCount = dt.Columns.Count;
                    bool blnDiffer = false;
                    for (int j = 0; j < nCount; j++)
                    {
                        String strFieldName = dt.Columns[j].ColumnName;
                        String strVal = Convert.ToString(dr[strFieldName]);
                        objRec.SetFieldValue(strFieldName, strVal);
                        // The whole row is still copied before the filter decides, so blnDiffer
                        // only controls whether the finished record is added.
                        if (hasFilter != null && hasFilter.ContainsKey(strFieldName))
                        {
                            if (!strVal.Equals(Convert.ToString(hasFilter[strFieldName])))
                            {
                                blnDiffer = true;
                            }
                        }
                    }
                    if (!blnDiffer)
                    {
                        lstRst.Add(objRec);
                    }
                }
            }
            catch (Exception exErr)
            {
                // On an error the records collected before it are still returned rather than an
                // empty list.
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
            }
            return lstRst;
        }
        public IList<XmlRecord> GetRecordList(String strRecordName)
        {
            return GetRecordList(strRecordName,null);
        }
        /// <summary>
        /// Builds a one-entry filter, so it returns the rows whose strKeyName field equals
        /// strKeyValue in table order; the insert methods rely on this to find the key group they
        /// rebuild.
        /// </summary>
        public IList<XmlRecord> GetRecordList(string strRecordName, String strKeyName, String strKeyValue)
        {
            Hashtable hasFilter = new Hashtable();
            hasFilter.Add(strKeyName, strKeyValue);
            return GetRecordList(strRecordName, hasFilter);
        }
        /// <summary>
        /// An empty key name clears the whole table; otherwise every row whose key field equals
        /// strKeyValue is deleted. A missing table, empty table or missing key column counts as
        /// success with nothing removed.
        /// </summary>
        public bool RemoveRecord(string strRecordName, String strKeyName, String strKeyValue)
        {
            try
            {
                DataTable dt = null;
                if (_objDs.Tables.Contains(strRecordName))
                {
                    dt = _objDs.Tables[strRecordName];
                }
                else
                {
                    return true;
                }
                int n=dt.Rows.Count;
                if (n <= 0)
                {
                    return true;
                }
                if (strKeyName.Equals(""))
                {
                    dt.Rows.Clear();
                }
                else
                {
                    if (!dt.Columns.Contains(strKeyName))
                    {
                        return true;
                    }
                    for (int i = 0; i < n; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        String strVal = Convert.ToString(dr[strKeyName]);
                        if (strVal.Equals(strKeyValue))
                        {
                            dt.Rows.Remove(dr);
                            // Removing a row shifts the later rows down, so the index steps back
                            // and the bound is re-read; for keys a, a, b the loop checks index 0
                            // twice and removes both a rows.
                            i--;
                            n = dt.Rows.Count;
                        }
                    }
                }
                // Set even when no row matched, so a call that deleted nothing still marks the
                // data as changed.
                _blnChanged = true;
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes the nPos-th row (from zero) among those whose key field equals strKeyValue; with
        /// an empty key name nPos is a raw row index, and an index outside the table throws inside
        /// the try, so the method returns false.
        /// </summary>
        public bool RemoveRecordAt(string strRecordName, String strKeyName, String strKeyValue,int nPos)
        {
            try
            {
                DataTable dt = null;
                if (_objDs.Tables.Contains(strRecordName))
                {
                    dt = _objDs.Tables[strRecordName];
                }
                else
                {
                    return true;
                }
                int n = dt.Rows.Count;
                if (n <= 0)
                {
                    return true;
                }
                if (strKeyName.Equals(""))
                {
                    dt.Rows.RemoveAt(nPos);
                }
                else
                {
                    if (!dt.Columns.Contains(strKeyName))
                    {
                        return true;
                    }
                    int nCurNum = 0;
                    for (int i = 0; i < n; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        String strVal = Convert.ToString(dr[strKeyName]);
                        if (strVal.Equals(strKeyValue))
                        {
                            if (nCurNum == nPos)
                            {
                                dt.Rows.Remove(dr);
                                _blnChanged = true;
                                return true;
                            }
                            nCurNum++;
                        }
                    }
                }
                // Reached when no matching row sits at nPos; the call still reports success and
                // marks the data changed.
                _blnChanged = true;
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Creates the target directory when a non-empty path does not exist yet, then writes the
        /// entire DataSet to path plus name.
        /// </summary>
        public bool SaveXmlData()
        {
            try
            {
                if (!_strXmlFilePath.Equals("") && !Directory.Exists(_strXmlFilePath))
                {
                    Directory.CreateDirectory(_strXmlFilePath);
                }
                _objDs.WriteXml(_strXmlFilePath + _strXmlFileName);
                // Cleared only after WriteXml returns, so a failed write leaves the data marked as
                // changed.
                _blnChanged = false;
            }
            catch (Exception exErr)
            {
                LogInfo.GetInstance().WriteErrorLog(exErr.ToString());
                return false;
            }
            return true;
        }
    }
}
