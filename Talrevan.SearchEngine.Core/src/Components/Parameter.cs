/*
 * Models one request parameter loaded from XML: its name and descriptive attributes, a list of
 * configured options, and the working options from which one is selected or fixed. Load reads the
 * attributes and gathers option elements into ConfigureOptions. Unless type is "sub", it clones
 * them into Options, adding one option from the node text when none are configured. SelectedIndex
 * wraps an index into the option list and sets SelectedOption, SetFixed pins an option by value,
 * and SetEqual copies a value or text from another parameter according to equalType.
 */
using System;
using System.Xml;

using Talrevan.SearchEngine.Core.Components.Collections;

namespace Talrevan.SearchEngine.Core.Components
{
    public class Parameter
    {
        #region 字段
        protected string name;
        protected string _class;
        protected string src;
        protected string label;
        protected string equal;
        protected string _value;
        protected string relation;
        protected string encoding;
        protected string type;
        protected int selectedIndex;
        protected OptionCollection options;
        /// <summary>
        /// Holds the options exactly as configured; Load clones them into options, so work on the
        /// selection never alters this list.
        /// </summary>
        protected OptionCollection configureOptions;
        protected EqualType equalType;
        protected ParameterType parameterType;
        protected Option selectedOption;
        /// <summary>
        /// Once set, SelectedIndex no longer changes SelectedOption.
        /// </summary>
        protected Option fixedOption;
        protected bool ignore = false;
        protected IterateMode iterateMode = IterateMode.OneByOne;
        protected CaseMode caseMode = CaseMode.None;
        #endregion        

        #region 构造函数
        public Parameter()
        {
            this.name = string.Empty;
            this.equalType = EqualType.ByValue;
            this.equal = string.Empty;
            this._class = string.Empty;
            this.type = string.Empty;
            this.relation = string.Empty;
            // Value starts null, not empty: SetEqual treats null as unset and falls back to the
            // other parameter's SelectedOption.
            this._value = null;
            this.src = string.Empty;
            this.label = string.Empty;
            this.encoding = "gb2312";
            this.parameterType = ParameterType.Query;
            // -1 means no index has been set yet; SelectedOption is null until the setter or
            // SetFixed runs.
            this.selectedIndex = -1;
            this.ignore = false;
            this.selectedOption = null;
            this.fixedOption = null;
            this.options = new OptionCollection();
            this.configureOptions = new OptionCollection();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获取或设置参数的名称
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// 获取参数类型
        /// </summary>
        public string Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// 指定参数使用的Class值
        /// </summary>
        public string Class
        {
            get
            {
                return this._class;
            }
        }

        /// <summary>
        /// 指定参数的遍历方式
        /// </summary>
        public IterateMode IterateMode
        {
            get
            {
                return this.iterateMode;
            }
        }

        /// <summary>
        /// 获取或设置参数的src值
        /// </summary>
        public string Src
        {
            get
            {
                return this.src;
            }
            set
            {
                this.src = value;
            }
        }

        /// <summary>
        /// 获取参数用于转换的编码
        /// </summary>
        public string Encoding
        {
            get
            {
                return this.encoding;
            }
        }

        /// <summary>
        /// 获取参数用于转换大小写的方式
        /// </summary>
        public CaseMode CaseMode
        {
            get
            {
                return this.caseMode;
            }
        }

        /// <summary>
        /// 获取参数的显示文本
        /// </summary>
        public string Label
        {
            get
            {
                return label;
            }
        }

        /// <summary>
        /// 获取参数用于比较的值
        /// </summary>
        public string Equal
        {
            get
            {
                return this.equal;
            }
        }

        /// <summary>
        /// 获取参数用于判断是否关联的值
        /// </summary>
        public string Relation
        {
            get
            {
                return this.relation;
            }
        }

        /// <summary>
        /// 获取或设置参数的值
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        /// <summary>
        /// 获取或设置参数被选中的值
        /// </summary>
        public Option SelectedOption
        {
            get
            {
                return this.selectedOption;
            }
            set
            {
                this.selectedOption = value;
            }
        }

        /// <summary>
        /// 获取或设置固定的选项值
        /// </summary>
        public Option FixedOption
        {
            get
            {
                return this.fixedOption;
            }
            set
            {
                this.fixedOption = value;
            }
        }

        /// <summary>
        /// 获取选项集合
        /// </summary>
        public OptionCollection Options
        {
            get
            {
                return this.options;
            }
        }

        /// <summary>
        /// 判断是否需要忽略此参数
        /// </summary>
        public bool Ignore
        {
            get
            {
                return ignore;
            }
            set
            {
                ignore = value;
            }
        }

        /// <summary>
        /// 获取配置文件中的预制选项集合
        /// </summary>
        public OptionCollection ConfigureOptions
        {
            get
            {
                return this.configureOptions;
            }
        }

        public ParameterType ParameterType
        {
            get
            {
                return parameterType;
            }
        }

        /// <summary>
        /// 获取或设置选项中被选中的项的索引
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                // Indexes past the end wrap around: with 3 options, 4 becomes 1 and 3 becomes 0.
                // With no options, any non-negative value reaches value % 0 and throws
                // DivideByZeroException; a negative value is stored unchanged.
                if (value < options.Count)
                    selectedIndex = value;
                else
                    selectedIndex = value % options.Count;

                // A fixed option overrides the lookup, so the index is still stored and wrapped
                // but SelectedOption stays fixed; without one, a negative stored index makes the
                // options lookup throw.
                if (FixedOption == null)
                    selectedOption = options[selectedIndex];
                else
                    selectedOption = fixedOption;
            }
        }
        #endregion

        /// <summary>
        /// 加载XML节点
        /// </summary>
        /// <param name="node"></param>
        public void Load(XmlNode node)
        {
            // name is required; a missing attribute throws out of Load before anything else is
            // read.
            this.name = node.Attributes["name"].InnerText;

            try
            {
                this._class = node.Attributes["class"].InnerText;
            }
            catch
            {
            }

            try
            {
                this.label = node.Attributes["label"].InnerText;
            }
            catch
            {
            }

            try
            {
                this.type = node.Attributes["type"].InnerText;
            }
            catch
            {
            }

            try
            {
                this.src = node.Attributes["src"].InnerText;
            }
            catch
            {
            }

            try
            {
                this.relation = node.Attributes["relation"].InnerText;
            }
            catch
            {
            }

            try
            {
                this.equal = node.Attributes["equal"].InnerText;
            }
            catch
            {
            }

            try
            {
                this._value = node.Attributes["value"].InnerText;
            }
            catch
            {
            }

            try
            {
                this.equalType = (EqualType)Enum.Parse(typeof(EqualType), node.Attributes["equalType"].InnerText, true);
            }
            catch
            {
            }

            try
            {
                // bool.Parse accepts only true or false, in any case; anything else or a missing
                // attribute falls back to false.
                this.ignore = bool.Parse(node.Attributes["ignore"].InnerText);
            }
            catch
            {
                this.ignore = false;
            }

            try
            {
                // A missing or unknown caseMode yields Upper, not the None set in the constructor,
                // so a loaded parameter without the attribute ends with CaseMode.Upper.
                this.caseMode = (CaseMode)Enum.Parse(typeof(CaseMode), node.Attributes["caseMode"].InnerText, true);
            }
            catch
            {
                this.caseMode = CaseMode.Upper;
            }

            try
            {
                this.iterateMode = (IterateMode)Enum.Parse(typeof(IterateMode), node.Attributes["iterateMode"].InnerText, true);
            }
            catch
            {
                this.iterateMode = IterateMode.OneByOne;
            }

            try
            {
                this.encoding = node.Attributes["encoding"].InnerText;
            }
            catch
            {
            }

            try
            {
                // Reads the same type attribute already stored in type; when it names a
                // ParameterType member, ignoring case, parameterType takes it, and otherwise Query
                // stays.
                this.parameterType = (ParameterType)Enum.Parse(typeof(ParameterType), node.Attributes["type"].InnerText, true);
            }
            catch
            {
            }

            // Every option element below the node is appended to configureOptions in document
            // order.
            XmlNodeList childNodes = (node as XmlElement).GetElementsByTagName("option");
            foreach (XmlNode childNode in childNodes)
            {
                Option option = new Option();
                option.Load(childNode);
                this.configureOptions.Add(option);
            }

            // For type "sub" the working Options are left as they were, empty on a new object; any
            // other type gets an independent copy of the configured options.
            if (this.type != "sub")
            {
                options = configureOptions.Clone();

                if (options.Count == 0)
                {
                    Option option = new Option();
                    this.Value = option.Text = option.Value = node.InnerText;
                    options.Add(option);
                }
            }
        }

        public void SetFixed(string itemName, string itemValue)
        {
            // Compares itemValue with each option's Value ignoring case and pins the first match
            // as both the selected and the fixed option; with no match neither changes, and a null
            // itemValue throws on the first option.
            foreach (Option op in options)
            {
                if (itemValue.ToLower() == op.Value.ToLower())
                {
                    selectedOption = op;
                    fixedOption = op;
                    break;
                }
            }
        }

        public void SetEqual(Parameter parameter)
        {
            // ByValue copies the other parameter's Value when set, otherwise its selected option's
            // Value; every other EqualType copies the selected option's Text. If the other
            // parameter has no selected option in those branches, a NullReferenceException
            // results.
            if (equalType == EqualType.ByValue)
            {
                if (parameter.Value != null)
                    this.Value = parameter.Value;
                else
                    this.Value = parameter.SelectedOption.Value;
            }
            else
            {
                this.Value = parameter.selectedOption.Text;
            }
        }
    }
}
