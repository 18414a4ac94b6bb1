/*
 * Converts BarcodeTypes values for property grids. The display text is the barcode name from the
 * edited LayoutItem's PrinterInfo, and the drop-down is limited to the types that printer lists.
 * Each method first resolves the printer info from the context. When it is null, every conversion
 * and the value list fall back to EnumConverter's handling of enum member names.
 * BarcodeTypesConverterForGui inherits all of this unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// バーコード種類のコンバータ。
    /// 表示名はアイテムのプリンタ情報に定義されたバーコード名を使い、選択肢はそのプリンタが扱える種類に限る。
    /// プリンタ情報が無い場合は列挙子の名前で扱う。
    /// </summary>
    class BarcodeTypesConverter : EnumConverter
    {
        public BarcodeTypesConverter(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// コンテキストのアイテムのプリンタ情報を取得します。
        /// </summary>
        protected static PrinterInfo GetPrinterInfo(ITypeDescriptorContext context)
        {
            // Null unless the grid is editing a LayoutItem, so a context for any other object is
            // treated like having no printer.
            LayoutItem item = (context == null) ? null : context.Instance as LayoutItem;
            return (item == null) ? null : item.PrinterInfo;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is BarcodeTypes)
            {
                PrinterInfo printerInfo = GetPrinterInfo(context);
                PrinterBarcodeInfo barcodeInfo = (printerInfo == null) ? null : printerInfo.GetBarcode((BarcodeTypes)value);
                // A type with no entry in the printer info, or an entry with an empty name, falls
                // through and is shown by its enum member name instead.
                if (barcodeInfo != null && !string.IsNullOrEmpty(barcodeInfo.Name))
                {
                    return barcodeInfo.Name;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            PrinterInfo printerInfo = GetPrinterInfo(context);
            if (text != null && printerInfo != null)
            {
                // The first entry whose name matches exactly wins; text matching no name, such as
                // an enum member name, is parsed by EnumConverter below.
                foreach (PrinterBarcodeInfo barcodeInfo in printerInfo.Barcodes)
                {
                    if (barcodeInfo.Name == text)
                    {
                        return barcodeInfo.Type;
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // True, so the grid offers only the listed values and does not accept typed text
            // outside them.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            PrinterInfo printerInfo = GetPrinterInfo(context);
            if (printerInfo == null)
            {
                return base.GetStandardValues(context);
            }
            List<BarcodeTypes> values = new List<BarcodeTypes>();
            foreach (PrinterBarcodeInfo barcodeInfo in printerInfo.Barcodes)
            {
                // Several entries may share a type; only the first occurrence is kept, so the list
                // follows the printer info's order without duplicates.
                if (!values.Contains(barcodeInfo.Type))
                {
                    values.Add(barcodeInfo.Type);
                }
            }
            return new StandardValuesCollection(values);
        }
    }

    /// <summary>
    /// 画面表示用のバーコード種類のコンバータ(TypeConverterを省略して使うためのクラスです)。
    /// </summary>
    class BarcodeTypesConverterForGui : BarcodeTypesConverter
    {
        public BarcodeTypesConverterForGui(Type type)
            : base(type)
        {
        }
    }
}
