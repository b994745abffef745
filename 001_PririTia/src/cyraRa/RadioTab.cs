/*
 * Plain data holders: a RadioTab ties one radio button and one tab page to a list of OptionItem
 * entries, and each OptionItem carries a key, a value and a tag.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace PririTia.cyraRa
{
    internal class RadioTab
    {
        internal System.Windows.Forms.RadioButton Radio { get; set; }
        internal System.Windows.Forms.TabPage Tab { get; set; }
        internal List<OptionItem> Items { get; set; }

        internal RadioTab()
        {
        }

        internal RadioTab(System.Windows.Forms.RadioButton radio,
                         System.Windows.Forms.TabPage tab, List<OptionItem> items)
        {
            // The references are stored as given, without copying or null checks, so the list
            // stays shared with the caller.
            Radio = radio;
            Tab = tab;
            Items = items;
        }
    }

    #region List_OptionItem
    class OptionItem
    {
        internal string Key { get; set; }
        internal object Value { get; set; }
        internal object Tag { get; set; }

        internal OptionItem()
        {
        }

        /// <summary>
        /// Value and Tag are typed object, so readers must cast them back to the type that was
        /// stored.
        /// </summary>
        internal OptionItem(string key,object value, object tag)
        {
            Key = key;
            Value = value;
            Tag = tag;
        }
    }
    #endregion
}
