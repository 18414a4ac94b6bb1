/*
 * Maps DataTypes values to localized DisplayString text and back for a property grid, and limits
 * the drop-down to the choices the edited LayoutItemField enables. ConvertTo and ConvertFrom
 * mirror each other, so a member added to one must be added to the other or its shown text will
 * not convert back. Values and strings that match nothing fall through to EnumConverter, which
 * works with the enum member names. GetStandardValues reads the field's IsEnabledDataType flags on
 * every call, so the list follows the field's current settings.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.Elements {
  /// <summary>
  /// LayoutItemFieldのDataTypeプロパティのファイル値と表示文字列を相互コンバートします。
  /// </summary>
  internal class DataTypesConverter : EnumConverter {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="type">対象の型</param>
    public DataTypesConverter(System.Type type) : base(type) { }

    /// <summary>
    /// 型から表示文字列へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">型</param>
    /// <param name="destinationType">表示文字列の型</param>
    /// <returns>表示文字列</returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
      // Only a DataTypes value bound for string is localized; a value outside the six cases leaves
      // the switch and reaches the base conversion.
      if ((destinationType == typeof(string)) && (value is DataTypes)) {
        switch ((DataTypes)value) {
          case DataTypes.Input:         {return DisplayString.DataTypesInput;}
          case DataTypes.Text:          {return DisplayString.DataTypesText;}
          case DataTypes.BinaryData:    {return DisplayString.DataTypesBinaryData;}
          case DataTypes.ExChar:        {return DisplayString.DataTypesExChar;}
          case DataTypes.Joined:        {return DisplayString.DataTypesJoined;}
          case DataTypes.Reference:     {return DisplayString.DataTypesReference;}
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// 表示文字列から型へ変換
    /// </summary>
    /// <param name="context">コンテキスト</param>
    /// <param name="culture">カルチャー／書式情報</param>
    /// <param name="value">表示文字列</param>
    /// <returns>型</returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
      // A non-string value gives null here and goes straight to the base conversion.
      string displayString = value as string;
      if (displayString != null) {
        // Comparison is exact and case-sensitive, so only the current DisplayString text matches;
        // the first equal string in this order wins.
        if (displayString == DisplayString.DataTypesInput)          {return DataTypes.Input;}
        if (displayString == DisplayString.DataTypesText)           {return DataTypes.Text;}
        if (displayString == DisplayString.DataTypesBinaryData)     {return DataTypes.BinaryData;}
        if (displayString == DisplayString.DataTypesExChar)         {return DataTypes.ExChar;}
        if (displayString == DisplayString.DataTypesJoined)         {return DataTypes.Joined;}
        if (displayString == DisplayString.DataTypesReference)      {return DataTypes.Reference;}
      }
      // Text that matches no display string, such as a member name, is parsed by EnumConverter,
      // which throws when it cannot convert it.
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// 選択可能な値を作成して返す。
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      // With no context, or an instance that is not a LayoutItemField, the base list of every enum
      // value is used.
      LayoutItemField field = context?.Instance as LayoutItemField;
      if (field != null) {
        List<DataTypes> valueList = new List<DataTypes>();
        // These checks set the drop-down order, Text first and ExChar last; if every flag is false
        // the collection is empty.
        if (field.IsEnabledDataTypeText) {valueList.Add(DataTypes.Text);}
        if (field.IsEnabledDataTypeBinaryData) {valueList.Add(DataTypes.BinaryData);}
        if (field.IsEnabledDataTypeInput) { valueList.Add(DataTypes.Input); }
        if (field.IsEnabledDataTypeJoined) {valueList.Add(DataTypes.Joined);}
        if (field.IsEnabledDataTypeReference) {valueList.Add(DataTypes.Reference);}
        if (field.IsEnabledDataTypeExChar) {valueList.Add(DataTypes.ExChar);}
        return new TypeConverter.StandardValuesCollection(valueList);
      }
      return base.GetStandardValues(context);
    }    
  }
}
