/*
 * Plain data holders: FacebookPage keeps a page's id, name and token, OptionGroup ties a radio
 * button and a tab page to a list of settings, and OptionSetting pairs a name and a control with a
 * default value.
 */
using System.Collections.Generic;

namespace PririTia.quameMex
{
    class FacebookPage
    {
        internal string id { get; set; }
        internal string Name { get; set; }
        internal string Token { get; set; }
    }
    class OptionGroup
    {
        internal System.Windows.Forms.RadioButton Option { get; set; }
        internal System.Windows.Forms.TabPage Tab { get; set; }
        internal List<OptionSetting> Settings { get; set; }
        internal OptionGroup() { }
        internal OptionGroup(System.Windows.Forms.RadioButton radioButton, System.Windows.Forms.TabPage tab, List<OptionSetting> settings)
        {
            Option = radioButton;
            Tab = tab;
            Settings = settings;
        }
    }
    class OptionSetting
    {
        internal string Name { get; set; }
        /// <summary>
        /// Typed as object so that any kind of control fits, which means callers must cast it back.
        /// </summary>
        internal object Control { get; set; }
        internal object DefaultValue { get; set; }
        internal OptionSetting() { }
        internal OptionSetting(string name, object control, object defaultValue)
        {
            Name = name;
            Control = control;
            DefaultValue = defaultValue;
        }
    }
}
