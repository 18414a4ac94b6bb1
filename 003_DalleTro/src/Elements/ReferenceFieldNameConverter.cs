/*
 * Builds the fixed list of field names a LayoutItemField may reference, from the field's allowed
 * Reference targets. Printer-number fields are kept only when the project allows them, and scan
 * data set fields only when IsAvailableReferre is true. For a LayoutItemPrice the list is
 * narrower: price and price-calculation fields, any field when ExtendReferenceObject is on, and
 * the field referenced now. The list is exclusive, so only names in it can be entered.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.PrinterInfos;

using RefCond = DalleTro.Elements.LayoutItemField.FieldReferenceTypes;

namespace DalleTro.Elements {
  /// <summary>
  /// LayoutItemField.Reference時のReferenceFieldNameのコンバータを構成するクラスです。
  /// 選択リストには、レイアウト内のLayoutItemFieldの名称のリストを表示するようにします。
  /// </summary>
  internal class ReferenceFieldNameConverter : StringConverter {
    /// <summary>選択可能な値を作成して返す。</summary>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      LayoutItemField field = context?.Instance as LayoutItemField;
      bool existReferenceText = false;
      List<String> values = new List<String>();
      if (field != null) {
        // A missing project finder means printer-number fields are not offered.
        bool isAllowReferPrinterNo = field.ProjectFinder?.UserConfiguration.IsAllowToReferPrinterNo ?? false;

        InputDeviceInfo info = field.ProjectFinder?.InputDeviceInfo;
        if (info != null) {
          info.PriceItemInfo.IsAvailableReferenceTextAndBarcode.ToString();
        }

        // リファレンスできるリストの追加
        IList<LayoutItemField> list = field.GetAllowedReferenceFields(RefCond.Reference);
        foreach (LayoutItemField item in list) {
          if (isAllowReferPrinterNo || !(item is LayoutItemPrinterNo) ) {
            if (item is LayoutItemScanDataSetField) {
              if ((item as LayoutItemScanDataSetField).IsAvailableReferre) {
                values.Add(item.Name);
              }
            } else if (field is LayoutItemPrice) {
              LayoutItemPrice target = field as LayoutItemPrice;
              // Price-type targets are always allowed; other targets need ExtendReferenceObject or
              // must already be the current ReferenceField, so the existing setting stays
              // selectable.
              if (item is LayoutItemPrice || item is LayoutItemPriceCalcResult) {
                values.Add(item.Name);
              } else if (target.ExtendReferenceObject) {
                values.Add(item.Name);
              } else if (field.ReferenceField == item) {
                values.Add(item.Name);
              }

              if (!existReferenceText && (item is LayoutItemText || item is LayoutItemBarcode)) {
                existReferenceText = true;
              }
            } else {
              values.Add(item.Name);
            }
          }
        }
      }
      // With nothing allowed, a single empty string keeps the list non-empty; since the list is
      // exclusive, blank is then the only choice.
      if (values.Count <= 0) {
        values.Add(string.Empty);
      }
      return new TypeConverter.StandardValuesCollection(values);
    }

    /// <summary>標準値リストが使用可能か</summary>
    /// <param name="context">コンテキスト</param>
    /// <returns>標準値リスト使用可能：有効</returns>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }

    /// <summary>標準値リスト以外の入力を許容するか</summary>
    /// <param name="context">コンテキスト</param>
    /// <returns>標準値リストのみ許容：有効（リスト外の値は入力不可）</returns>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      // true limits input to the names GetStandardValues returns.
      return true;
    }
  }
}
