/*
 * Holds one record as named string fields, together with a record name and a key name. Values live
 * in a Hashtable, while a separate list keeps each field name once, in the order it was first set.
 * SetFieldValue updates both and marks the record changed, and the getters read the table, falling
 * back to an empty string or to a default given by the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace CaltaTia.XmlProc
{
    /// <summary>
    /// XMl记录，这个类提供了对Xml的某一条记录的名字以及对应的KEY的名称，提供值和字段名的数组
    /// </summary>
    public class XmlRecord
    {
        #region XmlRecord获得是否发生过更改的属性
        /// <summary>
        /// 获取该XmlRecord类是否发生过更改的标志
        /// </summary>
        public bool Changed
        {
            get
            {
                // Becomes true on the first SetFieldValue call and is never reset by this class,
                // even when the same value is written again.
                return _blnChanged;
            }
        }
        #endregion


        #region XmlRecord提供的字段

        /// <summary>
        /// 记录的名字
        /// </summary>
        private string _strRecordName = "";
        /// <summary>
        /// KEY的名称
        /// </summary>
        private string _strKeyName = "";
        /// <summary>
        /// 存储字段的名称和值
        /// </summary>
        private Hashtable _hasFields = new Hashtable();
        /// <summary>
        /// Field names in the order they were first set, which the Hashtable alone does not keep.
        /// </summary>
        private List<string> _lstFieldName = new List<string>();
        /// <summary>
        /// 是否发生过更改的标记
        /// </summary>
        private bool _blnChanged = false;

        #endregion

        #region 私有构造函数
        /// <summary>
        /// The private constructor means every record is created with a record name and a key name.
        /// </summary>
        private XmlRecord()
        { 
        }
        #endregion

        #region 公开构造函数

        /// <summary>
        /// 初始化一个XmlRecord的实例
        /// </summary>
        /// <param name="strRecordName">该XmlRecord的名称 </param>
        /// <param name="strKeyName">该XmlRecord的KEY </param>
        public XmlRecord(string strRecordName,string strKeyName)
        {
            this._strRecordName = strRecordName;
            this._strKeyName = strKeyName;
            this._blnChanged = false;
        }

        #endregion

        #region 公开属性定义

        /// <summary>
        /// 获取或设置该Record的名字
        /// </summary>
        public string RecordName
        {
            get { return _strRecordName; }
            set { _strRecordName = value; }
        }
        /// <summary>
        /// 获取或设置该Record的KEY的名称
        /// </summary>
        public string KeyName
        {
            get { return _strKeyName; }
            set { _strKeyName = value; }
        }
        #endregion

        #region 公开方法定义
        /// <summary>
        /// 获取字段名称列表
        /// </summary>
        public IList<String> GetFieldNames()
        {
            // Returns the live list, not a copy, so a caller's edits change the record's field
            // names without touching the values or the Changed flag.
            return this._lstFieldName;
        }
        /// <summary>
        /// 获取字段值
        /// </summary>
        /// <param name="strFieldName">输入字段的名称</param>
        /// <returns>字段的值</returns>
        public string GetFieldValue(string strFieldName)
        {
            if (_hasFields.ContainsKey(strFieldName))
            {
                // Convert.ToString turns a stored null into an empty string, so a field set to
                // null reads the same as a missing one.
                return Convert.ToString(_hasFields[strFieldName]);
            }
            else
                return "";
        }
        /// <summary>
        /// 获取字段值,如果找不到字段名则返回默认值
        /// </summary>
        /// <param name="strFieldName">字段名称</param>
        /// <param name="strDefaultValue">默认返回值</param>
        /// <returns>字段的值</returns>
        public string GetFieldValue(string strFieldName , string strDefaultValue)
        {
            if (_hasFields.ContainsKey(strFieldName))
            {
                return Convert.ToString(_hasFields[strFieldName]);
            }
            else
                return strDefaultValue;
        }
        /// <summary>
        /// 设置字段值
        /// </summary>
        /// <param name="strFieldName">输入字段的名称</param>
        /// <param name="strFieldValue">输入字段的值</param>
        public void SetFieldValue(string strFieldName, string strFieldValue)
        {
            // Removing first lets a repeated name replace its value, because Hashtable.Add throws
            // when the key already exists.
            if (_hasFields.ContainsKey(strFieldName))
            {
                _hasFields.Remove (strFieldName);
            }
            // The name list grows only for new names, so rewriting a field keeps its original
            // position.
            if (!_lstFieldName.Contains(strFieldName))
            {
                _lstFieldName.Add(strFieldName);
            }
            _hasFields.Add(strFieldName, strFieldValue);
            this._blnChanged = true;
        }
        #endregion
    }
}
