/*
 * Offers the stop characters defined by the barcode item's printer barcode information as an
 * exclusive drop-down, and keeps an empty entry selectable when the item currently has none.
 */
using System.Collections.Generic;
using DalleTro.PrinterInfos;
using DalleTro.Files;

namespace DalleTro.Elements
{
    class StopCharTypeConverter : System.ComponentModel.StringConverter
    {
        #region 継承メンバ
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            LayoutItemBarcode item = (context == null) ? null : context.Instance as LayoutItemBarcode;
            DalleTro.PrinterInfos.PrinterBarcodeInfo barInfo = (item == null) ? null : item.BarcodeInfo;

            List<string> retList = new List<string>();

            //空の場合も追加する
            if (item != null && item.StopChar == string.Empty) { retList.Add(string.Empty); }

            // The empty entry comes first and is added only when StopChar is exactly empty, not
            // null. A null BarcodeInfo leaves at most that entry, and a non-barcode instance gives
            // an empty list.
            if (barInfo != null)
            {
                retList.AddRange(barInfo.StopChars);
            }

            return new System.ComponentModel.TypeConverter.StandardValuesCollection(retList);
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
        #endregion

    }
}
