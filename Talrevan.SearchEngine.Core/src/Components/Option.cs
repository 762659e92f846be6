/*
 * Represents one choice of a parameter: display text, submitted value, a main marker and a
 * selected flag. Load fills it from an option element, and OptionCollection.Clone copies it.
 */
using System.Xml;

namespace Talrevan.SearchEngine.Core.Components
{
    public class Option
    {
        #region 字段
        protected string text;
        protected string _value;
        protected bool selected;
        protected string main;
        #endregion

        #region 构造函数
        /// <summary>
        /// Every string starts empty rather than null.
        /// </summary>
        public Option()
        {
            this.text = string.Empty;
            this._value = string.Empty;
            this.main = string.Empty;
            this.selected = false;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获取或设置选项的显示文本
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// 获取或设置选项的值
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// 获取或设置选项是否被选中
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }
        /// <summary>
        /// 获取或设置选项标识符
        /// </summary>
        public string Main
        {
            get
            {
                return main;
            }
            set
            {
                main = value;
            }
        }
        #endregion

        #region 方法
        public void Load(XmlNode node)
        {
            // Without a value attribute the null attribute makes InnerText throw, and the catch
            // uses the node text for both: value="1" with text One gives Value "1" and Text "One",
            // while a bare Two gives both "Two".
            try
            {
                this._value = node.Attributes["value"].InnerText;
                this.text = node.InnerText;
            }
            catch
            {
                this.text = this._value = node.InnerText;
            }


            try
            {
                // Optional; when the attribute is missing, main stays as it was, which is empty on
                // a new object.
                this.main = node.Attributes["main"].InnerText;
            }
            catch
            {
            }

        }
        #endregion
    }
}
