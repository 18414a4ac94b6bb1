/*
 * Builds the drop-down of field names a LayoutItemField may join to. The list starts with the
 * field's allowed Join reference fields, filtered by the project's printer-number setting and each
 * scan data set field's availability. It then adds the target of every enabled FieldCopy join
 * already on the field, if that name is not listed yet. GetStandardValuesExclusive is not
 * overridden, so free text is also accepted.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.PrinterInfos;

using JoinCond = DalleTro.Elements.LayoutItemField.FieldReferenceTypes;

namespace DalleTro.Elements {
  /// <summary>
  /// LayoutItemFieldの結合時に参照するフィールド名のコンバータを構成するクラスです。
  /// 選択リストには、レイアウト内のLayoutItemFieldの名称を表示するようにします。
  /// </summary>
  internal class JoinFieldNameConverter : StringConverter {
    #region メソッド

    /// <summary>
    /// 選択可能な値を作成して返す。
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      LayoutItemField field = context?.Instance as LayoutItemField;
      List<string> values = new List<string>();
      if (field != null) {
        // With no project finder, printer-number fields are left out.
        bool isAllowReferPrinterNo = field.ProjectFinder?.UserConfiguration.IsAllowToReferPrinterNo ?? false;

        // リファレンスできるリストの追加
        IList<LayoutItemField> list = field.GetAllowedReferenceFields(JoinCond.Join);
        foreach (LayoutItemField item in list) {
          if (isAllowReferPrinterNo || !(item is LayoutItemPrinterNo)) {
            // Scan data set fields are listed only when IsAvailableReferre is true; other allowed
            // fields are listed without further checks.
            if (item is LayoutItemScanDataSetField) {
              if ((item as LayoutItemScanDataSetField).IsAvailableReferre) {
                values.Add(item.Name);
              }
            } else {
              values.Add(item.Name);
            }
          }
        }
        
        // 登録済みの、結合コピーを追加
        IList<LayoutItemField> joinFields = field.LayoutFinder?.AllFieldsForUserItemsSort ?? new List<LayoutItemField>();
        // joinCount comes from Join, and enabled, types and layoutFields are read with the same
        // index, so each must be at least that long.
        int joinCount = field.Join.Length;
        bool[] enabled = field.JoinEnabled;
        JoinTypes[] types = field.JoinType;
        LayoutItemField[] layoutFields = field.GetJoinField(joinFields);

        for (int index = 0; index < joinCount; index++) {
          if (enabled[index]                      // 有効
            && types[index] == JoinTypes.FieldCopy      // 項目コピー
            ) {
            if (layoutFields[index] != null) {
              string refName = layoutFields[index].Name;
              // Names already added are skipped, so a copy target that is also an allowed
              // reference appears once.
              if (!values.Contains(refName)) {
                values.Add(refName);
              }
            }
          }
        }
      }
      // An empty result still holds one empty string so the drop-down always has an entry.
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
    #endregion
  }
}
