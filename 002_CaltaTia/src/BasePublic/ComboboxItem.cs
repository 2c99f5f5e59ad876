/*
 * Pairs a key with display text so that objects can be listed in a Windows Forms ComboBox.
 */
using CaltaTia;
namespace CaltaTia.BasePublic
{
    /// <summary>
    /// 系统名称： ComboboxItem.cs
    /// 功能描述：Combobox控件使用的数据结构
    /// </summary>
    public class ComboboxItem
    {
        /// <summary>
        /// Equals the property names below, for use as ValueMember and DisplayMember when binding a
        /// list of these items. Renaming a property means changing these constants too.
        /// </summary>
        public const string VALUE_MEMBER = "Key";

        public const string DISPLAY_MEMBER = "Text";

        private object _objKey;
        private object _objText;

        /// <summary>
        /// 禁用此构造函数
        /// </summary>
        private ComboboxItem(){}


        /// <summary>
        /// The second argument becomes Text, not a separate value.
        /// </summary>
        public ComboboxItem(object Key, object Value)
        {
           this.Key = Key;
            this.Text =Value;
        }

        public object Key
        {
            get { return _objKey; }
            set
            {
                _objKey = value;
            }
        }

        public object Text
        {
            get { return _objText; }
            set
            {
                _objText = value;
            }
        }
    }
}
