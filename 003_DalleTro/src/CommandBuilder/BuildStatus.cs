/*
 * Holds the outcome of building one command: a numeric status code, the layout item or plain item
 * name it concerns, and a description. The public constants supply the codes, falling into three
 * ranges: command categories in the ten-thousands, sub-codes from 100 into the low thousands, and
 * error numbers below 100. The object is immutable after construction. Callers read ItemName,
 * which picks its text from whichever constructor was used.
 */
using DalleTro.Elements;

namespace DalleTro.CommandBuilder
{
    public class BuildStatus
    {
        /// <summary>
        /// Command category codes, each a distinct multiple of 10000.
        /// </summary>
        public const int HEADER_COMMAND = 10000;
        public const int FOOTER_COMMAND = 20000;
        public const int EXFONT_COMMAND = 30000;
        public const int EXTEND_COMMAND = 40000;
        public const int STANDARD_COMMAND = 50000;
        /// <summary>
        /// Extension sub-codes in steps of 100. Several of these values also appear among the
        /// standard sub-codes below, so a code is only meaningful together with its category.
        /// </summary>
        public const int STANDARD_EXTEND = 100;
        public const int JOIN_EXTEND = 200;
        public const int DATETIME_EXTEND = 300;
        public const int PRICE_EXTEND = 400;
        public const int BARCODE_EXTEND = 500;
        public const int TABLE_EXTEND = 600;
        public const int QTY_EXTEND = 800;
        public const int SEQUENCE_EXTEND = 900;
        public const int HISTORY_EXTEND = 1000;
        public const int LCD_EXTEND = 1100;
        public const int PRESET_EXTEND = 1200;
        public const int GRAPHIC_EXTEND = 1300;
        public const int BINARY_DATA_EXTEND = 1400;
        public const int CONDITION_TABLE_EXTEND = 1500;
        public const int CONTAIN_MASTER_EXTEND = 1600;
        public const int FIELD_EXTEND = 2100;
        public const int SCAN_DATA_SET_FIELD_EXTEND = 2200;
        public const int PRNFONT_STANDARD = 100;
        public const int WINFONT_STANDARD = 200;
        public const int BARCODE_STANDARD = 300;
        public const int PDF417_STANDARD = 400;
        public const int MATRIX_STANDARD = 500;
        public const int QR1_STANDARD = 600;
        public const int QR2_STANDARD = 700;
        public const int MICROQR_STANDARD = 800;
        public const int MAXI_STANDARD = 900;
        public const int GRAPHIC_STANDARD = 1000;
        public const int LINE_STANDARD = 1100;
        public const int LINE_SUB_STANDARD = 1200;
        public const int FRAME_STANDARD = 1300;
        public const int CIRCLE_STANDARD = 1400;
        public const int REVERSE_STANDARD = 1500;
        public const int LOCATE_STANDARD = 1600;
        public const int BINARY_DATA_STANDARD = 1700;
        public const int INTERMEDIATE_IMARK_STANDARD = 1800;
        /// <summary>
        /// Error numbers. They stay below 100, apart from the command and sub-code ranges above.
        /// </summary>
        public const int NOTHING_GROUP_ERROR = 1;
        public const int NOTHING_COMMAND_ERROR = 2;
        public const int FIELDS_OVER = 11;
        public const int INVALID_FIELDTYPE_ERROR = 21;
        public const int JOIN_FIELD_ERROR = 22;
        public const int NOTHING_FIELD1_ERROR = 31;
        public const int NOTHING_FIELD2_ERROR = 32;
        public const int NOTHING_FIELD3_ERROR = 33;
        public const int NOTHING_BARCODEINFO_ERROR = 41;
        public const int BINARY_CONVERT_ERROR = 81;
        public const int INVALID_PARAM_ERROR = 98;
        public const int UNEXPLAINED_ERROR = 99;

        private int mNo;
        private DalleTro.Elements.LayoutItem mItem;
        private string mItemName;
        private string mDescription;

        /// <summary>
        /// Used when no layout item is available. Item stays null, so ItemName returns the given
        /// name as is.
        /// </summary>
        public BuildStatus(int no, string itemName, string description)
        {
            mNo = no;
            mItem = null;
            mItemName = itemName;
            mDescription = description;
        }

        /// <summary>
        /// Used when the status concerns a layout item. The stored name is left empty because
        /// ItemName reads the name from the item instead.
        /// </summary>
        public BuildStatus(int no, DalleTro.Elements.LayoutItem item, string description)
        {
            mNo = no;
            mItem = item;
            mItemName = string.Empty;
            mDescription = description;
        }

        public int No
        {
            get { return mNo; }
        }
        public DalleTro.Elements.LayoutItem Item
        {
            get { return mItem; }
        }
        public string ItemName
        {
            // Resolution order: with no item, the stored name is returned. A join field reports
            // the name of its BaseField rather than its own. Any other item reports its own Name.
            get
            {
                if (mItem == null)
                {
                    return mItemName;
                }
                else if (mItem is LayoutItemJoinField)
                {
                    return ((LayoutItemJoinField)mItem).BaseField.Name;
                }
                else
                {
                    return mItem.Name;
                }
            }
        }
        public string Description
        {
            get { return mDescription; }
        }
    }
}
