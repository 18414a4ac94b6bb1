/*
 * Pairs a display string with a layout item for combo box binding. The one-argument constructor
 * uses a localized no-selection text, Compare orders items by display text, and DisplayMember and
 * ValueMember name the two properties for data binding.
 */
using SylaRio.Language;

namespace SylaRio.DataComboBoxObject
{
    class cmbUnderlyingItem
    {
        public cmbUnderlyingItem(DalleTro.Elements.LayoutItem v) { ItemDisp = Strings.ComboBoxUnderlyingNoneSlectedItem; ItemValue = v; }
        public cmbUnderlyingItem(string s, DalleTro.Elements.LayoutItem v) { ItemDisp = s; ItemValue = v; }
        public string ItemDisp { get; set; }
        public DalleTro.Elements.LayoutItem ItemValue { get; set; }

        public static int Compare(cmbUnderlyingItem x, cmbUnderlyingItem y)
        {
            return string.Compare(x.ItemDisp, y.ItemDisp);
        }

        public static string DisplayMember { get { return "ItemDisp"; } }
        public static string ValueMember { get { return "ItemValue"; } }
    }
}
