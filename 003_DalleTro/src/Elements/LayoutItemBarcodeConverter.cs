/*
 * Decides, for a barcode item shown in a property grid, which barcode-specific properties may be
 * edited. For each property descriptor it is given, the method looks up the item's matching
 * IsEnabled flag and marks the descriptor read-only when that flag is false. Property names it
 * does not list, and values that are not barcode items, are handed to the base field converter, so
 * the general field rules still apply to them.
 */
using System.ComponentModel;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// バーコードのプロパティ編集用コンバータクラスです。
    /// </summary>
    public class LayoutItemBarcodeConverter : LayoutItemFieldConverter
    {
        /// <summary>
        /// 引数のプロパティ表示記述子を基に、プロパティ記述子を変更します。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="propertyDescriptor"></param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            // The as cast yields null for any other item type, and for a null value, instead of
            // throwing.
            LayoutItemBarcode barcode = value as LayoutItemBarcode;
            if (barcode == null)
            {
                // Non-barcode values get only the field converter's rules, and the early return
                // keeps the switch below from reading flags off a null barcode.
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            // バーコード固有の設定は、種類とプリンタの対応に応じて読み取り専用にする
            switch (propertyDescriptor.Name)
            {
                // Names are matched as exact, case-sensitive strings, so a renamed property that
                // is not updated here silently falls to the default branch. Each case negates its
                // flag: true leaves the descriptor editable and false locks it. For example, when
                // IsEnabledNarrowBar is false, the NarrowBar descriptor gets SetReadOnly(true).
                case "BarcodeType":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledBarcodeType);
                    break;
                case "CheckDigitBehavior":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledCheckDigitBehavior);
                    break;
                case "BarHeight":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledBarHeight);
                    break;
                case "BarWidth":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledBarWidth);
                    break;
                case "NarrowBar":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledNarrowBar);
                    break;
                case "WideBar":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledWideBar);
                    break;
                case "NarrowSpace":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledNarrowSpace);
                    break;
                case "WideSpace":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledWideSpace);
                    break;
                case "OCR":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledOCR);
                    break;
                case "OCRPrinterFontNo":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledOCRPrinterFontNo);
                    break;
                case "FontNameForGui":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledFontNameForGui);
                    break;
                case "FontHeightPt":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledFontHeightPt);
                    break;
                case "FontWidthPt":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledFontWidthPt);
                    break;
                case "StartStopChar":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledStartStopChar);
                    break;
                case "StartChar":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledStartChar);
                    break;
                case "StopChar":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledStopChar);
                    break;
                // The ForGui start and stop characters have flags of their own, separate from
                // StartChar and StopChar, so each of the two can be locked on its own.
                case "StartCharForGui":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledStartCharForGui);
                    break;
                case "StopCharForGui":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledStopCharForGui);
                    break;
                case "InputStart":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledInputStart);
                    break;
                case "InputLength":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledInputLength);
                    break;
                case "AllowScannerInput":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledAllowScannerInput);
                    break;
                case "LineFeedPitch":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledLineFeedPitch);
                    break;
                case "MAXI_PostCode":
                    propertyDescriptor.SetReadOnly(!barcode.IsEnabledMAXI_PostCode);
                    break;
                // Only names not listed above reach the base converter; for the listed barcode
                // names the base rules are skipped entirely.
                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }
}
