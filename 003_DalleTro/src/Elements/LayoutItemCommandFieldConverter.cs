/*
 * Supplies the property grid rules for command field items and the text conversion for their send
 * timing. LayoutItemCommandFieldConverter hides two properties and makes AddPosition, EscapeString
 * and SendTiming read-only from the item's matching IsEnabled properties. Every other object or
 * property is passed on to LayoutItemFieldConverter. CommandFieldSendTimingsConverter maps each
 * CommandFieldSendTimings value to its localized display string and back.
 */
using System;
using System.ComponentModel;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PropertyDisplay;
using System.Globalization;

namespace DalleTro.Elements
{
    /// <summary>
    /// 任意記号のコンバーター
    /// </summary>
    public class LayoutItemCommandFieldConverter : LayoutItemFieldConverter
    {
        /// <summary>
        /// 表示するプロパティかどうかを判定する
        /// </summary>
        /// <param name="value">解析対象</param>
        /// <param name="propertyDescriptor">表示するかどうかを判定するプロパティ</param>
        /// <returns>trueなら表示する</returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            // Any value that is not a command field gets the base rules unchanged.
            LayoutItemCommandField layoutItemCommandField = value as LayoutItemCommandField;
            if (layoutItemCommandField == null)
            {
                return base.IsBrowsableProperty(value, propertyDescriptor);
            }

            // RelativeValue and UnderlyingObject are never shown for a command field; every other
            // property is decided by the base.
            switch (propertyDescriptor.Name)
            {
                // 解析対象外
                case "RelativeValue":
                case "UnderlyingObject":
                    {
                        return false;
                    }

                default:
                    {
                        return base.IsBrowsableProperty(value, propertyDescriptor);
                    }
            }
        }

        /// <summary>
        /// 値を解析して、対象プロパティがReadOnlyかどうかを再設定する
        /// </summary>
        /// <param name="value">解析対象</param>
        /// <param name="propertyDescriptor">ReadOnlyかどうかを特定するプロパティ</param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            LayoutItemCommandField layoutItemCommandField = value as LayoutItemCommandField;
            if (layoutItemCommandField == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }

            switch (propertyDescriptor.Name)
            {
                // 付加位置
                case "AddPosition":
                    {
                        // Read-only is the inverse of each IsEnabled flag. For example, with
                        // AddPosition on, IsEnabledSendTiming is false, so SendTiming becomes
                        // read-only. With a non-Text data type, EscapeString becomes read-only.
                        propertyDescriptor.SetReadOnly(!layoutItemCommandField.IsEnabledAddPosition);
                        break;
                    }

                // エスケープ
                case "EscapeString":
                    {
                        propertyDescriptor.SetReadOnly(!layoutItemCommandField.IsEnabledEscapeString);
                        break;
                    }

                // 送信タイミング
                case "SendTiming":
                    {
                        propertyDescriptor.SetReadOnly(!layoutItemCommandField.IsEnabledSendTiming);
                        break;
                    }

                default:
                    {
                        base.ChangePropertyDescription(value, propertyDescriptor);
                        break;
                    }
            }
        }
    }

    #region ↓コンバータクラス
    // コンバータ

    /// <summary>
    /// コマンド拡張アイテムの送信タイミングの型を文字列に変換して表示するためのコンバータ
    /// </summary>
    class CommandFieldSendTimingsConverter : EnumConverter
    {
        /// <summary>
        /// The enum type is handed to EnumConverter, which handles any value or text this class
        /// does not map.
        /// </summary>
        public CommandFieldSendTimingsConverter(Type type)
            : base(type)
        {
        }

        // 値からテキストへの変換要求。
        // このタイプの値からテキストへの変換を実装します。
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                                       object value, Type destinationType)
        {
            // Only conversions of a CommandFieldSendTimings value to string are mapped here. Data,
            // Before and After each get a display string; anything else falls through to
            // EnumConverter.
            if (destinationType == typeof(string) && value is CommandFieldSendTimings)
            {
                switch ((CommandFieldSendTimings)value)
                {
                    case CommandFieldSendTimings.Data:
                        {
                            return DisplayString.CommandFieldSendTimingsData;
                        }
                    case CommandFieldSendTimings.Before:
                        {
                            return DisplayString.CommandFieldSendTimingsBefore;
                        }
                    case CommandFieldSendTimings.After:
                        {
                            return DisplayString.CommandFieldSendTimingsAfter;
                        }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        // テキストから値への変換要求。
        // このタイプのテキストから値への変換を実装します。
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Text is matched exactly against the three display strings in the order Data, Before,
            // After, so the first equal string wins. Unmatched text and non-string values go to
            // EnumConverter.
            string strValue = value as string;
            if (strValue != null)
            {
                if (strValue == DisplayString.CommandFieldSendTimingsData)
                {
                    return CommandFieldSendTimings.Data;
                }
                if (strValue == DisplayString.CommandFieldSendTimingsBefore)
                {
                    return CommandFieldSendTimings.Before;
                }
                if (strValue == DisplayString.CommandFieldSendTimingsAfter)
                {
                    return CommandFieldSendTimings.After;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion
}
