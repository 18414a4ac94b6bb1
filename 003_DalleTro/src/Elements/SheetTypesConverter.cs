/*
 * Two enum converters let a property grid show sheet types and label sub-types as localized text
 * and offer only the choices the selected printer supports. ConvertTo turns an enum value into its
 * Language.DisplayString text, and ConvertFrom turns that exact text back into the value. Anything
 * else in either direction is passed on to EnumConverter. GetStandardValues reads the
 * LayoutSettings object being edited from the context and filters the members by the printer's
 * sheet information; for sheet types it also uses the input device's extended command information.
 * Both converters then keep the setting's current value in the list, so an unsupported value that
 * is already set can still be displayed and selected.
 */
using System;
using System.Globalization;
using System.ComponentModel;

using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
  /// <summary>
  /// SheetTypes用のコンバータ
  /// </summary>
  internal class SheetTypesConverter : EnumConverter
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="type">対象となる列挙型を <see cref="System.Type"/> で指定します。</param>
    public SheetTypesConverter(Type type) : base(type)
    {
    }

    /// <summary>
    /// 指定の値を、指定型に変換します。
    /// </summary>
    /// <param name="context">型記述子を指定</param>
    /// <param name="culture">カルチャ情報を指定</param>
    /// <param name="value">変換する値</param>
    /// <param name="destinationType">変換先の型</param>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      // Example: value SheetTypes.GapLabel with destination string returns
      // Language.DisplayString.SheetTypesGapLabel; a different destination type or a
      // non-SheetTypes value skips the switch entirely.
      if ((destinationType == typeof(string)) && value is SheetTypes)
      {
        // The display text is read from Language.DisplayString on each call rather than cached in
        // the converter.
        switch((SheetTypes)value)
        {
          case SheetTypes.ImarkLabel:                 return Language.DisplayString.SheetTypesImarkLabel;
          case SheetTypes.GapLabel:                   return Language.DisplayString.SheetTypesGapLabel;
          case SheetTypes.CenterHoleTag:              return Language.DisplayString.SheetTypesCenterHoleTag;
          case SheetTypes.SideHoleTag:                return Language.DisplayString.SheetTypesSideHoleTag;
          case SheetTypes.RAngleTag:                  return Language.DisplayString.SheetTypesRAngleTag;
          case SheetTypes.ImarkTag:                   return Language.DisplayString.SheetTypesImarkTag;
          case SheetTypes.SingleThreadTag:            return Language.DisplayString.SheetTypesSingleThreadTag;
          case SheetTypes.SingleTag:                  return Language.DisplayString.SheetTypesSingleTag;
          case SheetTypes.TagNotSpecified:            return Language.DisplayString.SheetTypesTagNotSpecified;
          case SheetTypes.JournalFeedBySize:          return Language.DisplayString.SheetTypesJournalFeedBySize;
          case SheetTypes.JournalNoFeed:              return Language.DisplayString.SheetTypesJournalNoFeed;
          case SheetTypes.JournalVariableSize:        return Language.DisplayString.SheetTypesJournalVariableSize;
          case SheetTypes.VariableSizeJournalFeedBySize: return Language.DisplayString.SheetTypesVariableSizeJournalFeedBySize;
          case SheetTypes.JournalNotSpecified:        return Language.DisplayString.SheetTypesJournalNotSpecified;
          case SheetTypes.IntermediateImarkDivided2:  return Language.DisplayString.SheetTypesIntermediateImarkDivided2;
          case SheetTypes.IntermediateImarkDivided3:  return Language.DisplayString.SheetTypesIntermediateImarkDivided3;
          case SheetTypes.IntermediateImarkDivided4:  return Language.DisplayString.SheetTypesIntermediateImarkDivided4;
          case SheetTypes.NotSensorSize:              return Language.DisplayString.SheetTypesNotSensorSize;
          case SheetTypes.NotSensorPos:               return Language.DisplayString.SheetTypesNotSensorPos;
          case SheetTypes.VariableSizeNotSensorSize:  return Language.DisplayString.SheetTypesVariableSizeNotSensorSize;
        }//switch
      }//if
      // Members missing from the switch above, and every other conversion request, are handled by
      // EnumConverter's own formatting.
      return base.ConvertTo(context, culture, value, destinationType);
    }
    
    /// <summary>
    /// 指定の値を、指定型から変換します。
    /// </summary>
    /// <param name="context">型記述子を指定</param>
    /// <param name="culture">カルチャ情報を指定</param>
    /// <param name="value">変換する値</param>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      // Values that are not strings, including null, skip the text matching and go straight to the
      // base converter.
      string valueDisplayString = value as string;
      if (valueDisplayString != null)
      {
        // Matching is exact string equality against each display text in turn, so if two display
        // texts were equal the first check here would win.
        if (valueDisplayString == Language.DisplayString.SheetTypesImarkLabel) 
                                                    return SheetTypes.ImarkLabel;
        if (valueDisplayString == Language.DisplayString.SheetTypesGapLabel) 
                                                    return SheetTypes.GapLabel;
        if (valueDisplayString == Language.DisplayString.SheetTypesCenterHoleTag) 
                                                    return SheetTypes.CenterHoleTag;
        if (valueDisplayString == Language.DisplayString.SheetTypesSideHoleTag) 
                                                    return SheetTypes.SideHoleTag;
        if (valueDisplayString == Language.DisplayString.SheetTypesRAngleTag) 
                                                    return SheetTypes.RAngleTag;
        if (valueDisplayString == Language.DisplayString.SheetTypesImarkTag) 
                                                    return SheetTypes.ImarkTag;
        if (valueDisplayString == Language.DisplayString.SheetTypesSingleThreadTag) 
                                                    return SheetTypes.SingleThreadTag;
        if (valueDisplayString == Language.DisplayString.SheetTypesSingleTag) 
                                                    return SheetTypes.SingleTag;
        if (valueDisplayString == Language.DisplayString.SheetTypesTagNotSpecified) 
                                                    return SheetTypes.TagNotSpecified;
        if (valueDisplayString == Language.DisplayString.SheetTypesJournalFeedBySize) 
                                                    return SheetTypes.JournalFeedBySize;
        if (valueDisplayString == Language.DisplayString.SheetTypesJournalNoFeed) 
                                                    return SheetTypes.JournalNoFeed;
        if (valueDisplayString == Language.DisplayString.SheetTypesJournalVariableSize) 
                                                    return SheetTypes.JournalVariableSize;
        // These checks run in a slightly different order from the ConvertTo switch, which only
        // matters if two display texts are equal.
        if (valueDisplayString == Language.DisplayString.SheetTypesJournalNotSpecified) 
                                                    return SheetTypes.JournalNotSpecified;
        if (valueDisplayString == Language.DisplayString.SheetTypesVariableSizeJournalFeedBySize) 
                                                    return SheetTypes.VariableSizeJournalFeedBySize;
        if (valueDisplayString == Language.DisplayString.SheetTypesIntermediateImarkDivided2) 
                                                    return SheetTypes.IntermediateImarkDivided2;
        if (valueDisplayString == Language.DisplayString.SheetTypesIntermediateImarkDivided3) 
                                                    return SheetTypes.IntermediateImarkDivided3;
        if (valueDisplayString == Language.DisplayString.SheetTypesIntermediateImarkDivided4) 
                                                    return SheetTypes.IntermediateImarkDivided4;
        if (valueDisplayString == Language.DisplayString.SheetTypesNotSensorSize) 
                                                    return SheetTypes.NotSensorSize;
        if (valueDisplayString == Language.DisplayString.SheetTypesNotSensorPos) 
                                                    return SheetTypes.NotSensorPos;
        if (valueDisplayString == Language.DisplayString.SheetTypesVariableSizeNotSensorSize) 
                                                    return SheetTypes.VariableSizeNotSensorSize;
      }//if
      // Text that matches no display string, such as an enum member name, is left to EnumConverter
      // to parse or reject.
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// 標準の値セットを取得
    /// </summary>
    /// <param name="context">型記述子を指定</param>
    /// <returns>取り得る値の一覧を返します。</returns>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      // The property grid supplies the edited object as context.Instance; a null context or a
      // different object type leaves layoutSettings null and the list empty.
      LayoutSettings layoutSettings = context != null ? (context.Instance as LayoutSettings) : null;
      PrinterInfo printerInfo = layoutSettings != null ? layoutSettings.PrinterInfo : null;
      // Both the printer and the input device information are needed, because three of the entries
      // below also depend on the device's extended commands.
      InputDeviceInfo inputDeviceInfo = layoutSettings != null ? layoutSettings.InputDeviceInfo : null;

      // 取り得る値のリストを作成
      System.Collections.Generic.List<SheetTypes> list = new System.Collections.Generic.List<SheetTypes>();
      // If either source is missing, no supported types are added, and only the current value
      // added further down can appear.
      if (printerInfo != null && inputDeviceInfo != null)
      {
        // Each check below adds one member when the printer reports it available, and the order of
        // these checks is the order of the offered list.
        PrinterSheetInfo sheetInfo = printerInfo.SheetInfo;
        InputDeviceExtendedCommandInfo exCmdInfo = inputDeviceInfo.ExtendedCommandInfo;
        
        //Imarkレーベル
        if (sheetInfo.IsAvailableImarkLabel == true)
        {
          list.Add(SheetTypes.ImarkLabel);
        }

        //ギャップレーベル
        if (sheetInfo.IsAvailableGapLabel == true)
        {
          list.Add(SheetTypes.GapLabel);
        }

        //センタ穴付き荷札
        if (sheetInfo.IsAvailableCenterHoleTag == true)
        {
          list.Add(SheetTypes.CenterHoleTag);
        }

        //サイド穴付き荷札
        if (sheetInfo.IsAvailableSideHoleTag == true)
        {
          list.Add(SheetTypes.SideHoleTag);
        }

        //Ｒ角付き荷札
        if (sheetInfo.IsAvailableCornerRoundTag == true)
        {
          list.Add(SheetTypes.RAngleTag);
        }

        //Imark荷札
        if (sheetInfo.IsAvailableImarkTag == true)
        {
          list.Add(SheetTypes.ImarkTag);
        }

        //糸付き単片荷札
        if (sheetInfo.IsAvailableSingleThreadTag == true)
        {
          list.Add(SheetTypes.SingleThreadTag);
        }

        //単片荷札
        if (sheetInfo.IsAvailableSingleTag == true)
        {
          list.Add(SheetTypes.SingleTag);
        }

        //未定タグ
        if (sheetInfo.IsAvailableTagNotSpecified == true)
        {
          list.Add(SheetTypes.TagNotSpecified);
        }

        //送り機能付きジャーナル
        if (sheetInfo.IsAvailableJournalFeedBySize == true)
        {
          list.Add(SheetTypes.JournalFeedBySize);
        }

        //送りのないジャーナル
        if (sheetInfo.IsAvailableJournalNoFeed == true)
        {
          list.Add(SheetTypes.JournalNoFeed);
        }

        //可変長ジャーナル
        if (sheetInfo.IsAvailableJournalVariableSize == true
          && exCmdInfo.IsAvailableVariableSizeSheet == true)
        {
          list.Add(SheetTypes.JournalVariableSize);
        }

        //未定ジャーナル
        if (sheetInfo.IsAvailableJournalNotSpecified == true)
        {
          list.Add(SheetTypes.JournalNotSpecified);
        }

        //Imark50中間2分データ
        if (sheetInfo.IsAvailableIntermediateImarkDivided2 == true)
        {
          list.Add(SheetTypes.IntermediateImarkDivided2);
        }

        //Imark50中間3分データ
        if (sheetInfo.IsAvailableIntermediateImarkDivided3 == true)
        {
          list.Add(SheetTypes.IntermediateImarkDivided3);
        }

        //Imark50中間4分データ
        if (sheetInfo.IsAvailableIntermediateImarkDivided4 == true)
        {
          list.Add(SheetTypes.IntermediateImarkDivided4);
        }

        //SensorNashiサイズラベル(ギャップ 0シートのみ排紙)
        if (sheetInfo.IsAvailableNotSensorSizeLabel == true)
        {
          list.Add(SheetTypes.NotSensorSize);
        }

        //SensorNashiポジションラベル(ギャップ 1シートで排紙)
        if (sheetInfo.IsAvailableNotSensorPosLabel == true)
        {
          // Example: a printer reporting only GapLabel and NotSensorPos available yields the list
          // GapLabel, NotSensorPos before the current value is considered.
          list.Add(SheetTypes.NotSensorPos);
        }

        //可変長送りあり
        if (sheetInfo.IsAvailableVariableSizeJournalFeedBySize == true
          && exCmdInfo.IsELabeAvailableVariableSizeSheet == true)
        {
          list.Add(SheetTypes.VariableSizeJournalFeedBySize);
        }

        //可変長SensorNashiサイズラベル(ギャップ 0シートのみ排紙)
        if (sheetInfo.IsAvailableVariableSizeNotSensorSize == true
          && exCmdInfo.IsELabeAvailableVariableSizeSheet == true)
        {
          list.Add(SheetTypes.VariableSizeNotSensorSize);
        }
      }

      // The current sheet type is added even when both information sources are missing, so the
      // grid can always show what the layout already holds.
      if (layoutSettings != null)
      {
        SheetTypes current = layoutSettings.SheetType;
        // The current value is only added when it is missing, which avoids a duplicate entry; when
        // added, it goes at the end of the list.
        if (!list.Contains(current))
        {
          list.Add(current);
        }
      }
      // The collection is rebuilt on every call, so a change of printer or device shows up the
      // next time the list is opened.
      return new TypeConverter.StandardValuesCollection(list);
    }
  }//class

  /// <summary>
  /// LabelSubTypes用のコンバータ
  /// </summary>
  internal class LabelSubTypesConverter : EnumConverter
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="type">対象となる列挙型を <see cref="System.Type"/> で指定します。</param>
    public LabelSubTypesConverter(Type type) : base(type)
    {
    }

    /// <summary>
    /// 指定の値を、指定型に変換します。
    /// </summary>
    /// <param name="context">型記述子を指定</param>
    /// <param name="culture">カルチャ情報を指定</param>
    /// <param name="value">変換する値</param>
    /// <param name="destinationType">変換先の型</param>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      // The same pattern applies to LabelSubTypes: a LabelSubTypes value requested as a string is
      // mapped to its Language.DisplayString text.
      if ((destinationType == typeof(string)) && value is LabelSubTypes)
      {
        switch((LabelSubTypes)value)
        {
          case LabelSubTypes.NotSpecified:           return Language.DisplayString.LabelSubTypesNotSpecified;
          case LabelSubTypes.BarlabeFixed:           return Language.DisplayString.LabelSubTypesBarlabeFixed;
          case LabelSubTypes.BarlabeFree:            return Language.DisplayString.LabelSubTypesBarlabeFree;
          case LabelSubTypes.PetitLapin:             return Language.DisplayString.LabelSubTypesPetitLapin;
        }//switch
      }//if
      // Other destination types, other value types and unlisted members are handled by
      // EnumConverter.
      return base.ConvertTo(context, culture, value, destinationType);
    }
    
    /// <summary>
    /// 指定の値を、指定型から変換します。
    /// </summary>
    /// <param name="context">型記述子を指定</param>
    /// <param name="culture">カルチャ情報を指定</param>
    /// <param name="value">変換する値</param>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      // Non-string input, including null, bypasses the text comparisons below.
      string valueDisplayString = value as string;
      if (valueDisplayString != null)
      {
        // Example: the text equal to Language.DisplayString.LabelSubTypesPetitLapin returns
        // LabelSubTypes.PetitLapin; any unmatched text goes to the base converter.
        if (valueDisplayString == Language.DisplayString.LabelSubTypesNotSpecified) 
                                                    return LabelSubTypes.NotSpecified;
        if (valueDisplayString == Language.DisplayString.LabelSubTypesBarlabeFixed) 
                                                    return LabelSubTypes.BarlabeFixed;
        if (valueDisplayString == Language.DisplayString.LabelSubTypesBarlabeFree) 
                                                    return LabelSubTypes.BarlabeFree;
        if (valueDisplayString == Language.DisplayString.LabelSubTypesPetitLapin) 
                                                    return LabelSubTypes.PetitLapin;
      }//if
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// 標準の値セットを取得
    /// </summary>
    /// <param name="context">型記述子を指定</param>
    /// <returns>取り得る値の一覧を返します。</returns>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      // Only the printer information is consulted here; unlike sheet types, label sub-types do not
      // depend on the input device.
      LayoutSettings layoutSettings = context != null ? (context.Instance as LayoutSettings) : null;
      PrinterInfo printerInfo = layoutSettings != null ? (layoutSettings.PrinterInfo) : null;

      // 取り得る値のリストを作成
      System.Collections.Generic.List<LabelSubTypes> list = new System.Collections.Generic.List<LabelSubTypes>();
      // With no printer information the list starts empty, and at most the current value can be
      // offered.
      if (printerInfo != null)
      {
        PrinterSheetInfo sheetInfo = printerInfo.SheetInfo;
        
        //バーレーブル[固定長]
        if (sheetInfo.IsAvailableBarlabeFixedLabel == true)
        {
          list.Add(LabelSubTypes.BarlabeFixed);
        }

        //バーレーブル[可変長]
        if (sheetInfo.IsAvailableBarlabeFreeLabel == true)
        {
          list.Add(LabelSubTypes.BarlabeFree);
        }

        //プチラパン
        if (sheetInfo.IsAvailablePetitLapinLabel == true)
        {
          list.Add(LabelSubTypes.PetitLapin);
        }

        //未定
        if (sheetInfo.IsAvailableNotSpecifiedLabel == true)
        {
          // NotSpecified is checked last, so when it is available it appears after the specific
          // sub-types.
          list.Add(LabelSubTypes.NotSpecified);
        }
      }//if

      // The current sub-type is kept in the list so that a value the printer no longer supports
      // can still be shown.
      if (layoutSettings != null)
      {
        LabelSubTypes current = layoutSettings.LabelSubType;
        // Unlike the sheet-type converter, the enum's zero value is never added here; it appears
        // only when the printer reports it available.
        if (current != default(LabelSubTypes) && !list.Contains(current))
        {
          list.Add(current);
        }
      }
      // A fresh collection is built on every call, so the offered sub-types follow the printer
      // currently set in the layout.
      return new TypeConverter.StandardValuesCollection(list);
    }
  }//class
}//namespace
