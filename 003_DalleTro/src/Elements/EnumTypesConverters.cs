/*
 * Declares enum type converters for layout item properties, each handing its type to EnumConverter
 * for parsing, formatting and listing standard values. All of them except
 * DataCompareTypesConverter add nothing to EnumConverter's behavior. DataCompareTypesConverter
 * formats DataCompareTypes values as their member names whatever type it was constructed with.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Files;

namespace DalleTro.Elements
{
    /// <summary>
    /// 条件テーブルの動作(ConditionTableActionTypes)のコンバータ
    /// </summary>
    internal class JudgmentConditionActionTypesConverter : EnumConverter
    {
        /// <summary>
        /// The type given here is what EnumConverter parses text into and whose members it lists as
        /// standard values.
        /// </summary>
        public JudgmentConditionActionTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 条件テーブルの動作の値の指定方法(固定/参照)のコンバータ
    /// </summary>
    internal class JudgmentTypesConverter : EnumConverter
    {
        public JudgmentTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 条件テーブルの判定値の表示形式のコンバータ
    /// </summary>
    internal class JudgmentFormatTypesConverter : EnumConverter
    {
        public JudgmentFormatTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 条件テーブルの判定値の種類のコンバータ
    /// </summary>
    internal class JudgmentValueTypesConverter : EnumConverter
    {
        public JudgmentValueTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 印字方向のコンバータ
    /// </summary>
    internal class PrintDirectionsConverter : EnumConverter
    {
        /// <summary>
        /// Like the others in this file, this converter has no overrides, so its display text is
        /// the enum member name as EnumConverter produces it.
        /// </summary>
        public PrintDirectionsConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 率の種類(税率/割引率)のコンバータ
    /// </summary>
    internal class RateTypesConverter : EnumConverter
    {
        public RateTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 使用する税率(共通/レイアウト)のコンバータ
    /// </summary>
    internal class UsedRateTypesConverter : EnumConverter
    {
        public UsedRateTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 個別印字のオン・オフのコンバータ
    /// </summary>
    internal class SeparatelyPrintingTypesConverter : EnumConverter
    {
        public SeparatelyPrintingTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// フィールド複写の比較方法(数値/日付)のコンバータ。
    /// 連結の表示文字列を作るときは、列挙型でない型を渡して生成されるので、
    /// DataCompareTypes の値はここで文字列にする。
    /// </summary>
    internal class DataCompareTypesConverter : EnumConverter
    {
        /// <summary>
        /// The type given here is used only on the base-class path, because DataCompareTypes values
        /// converted to string never reach EnumConverter.
        /// </summary>
        public DataCompareTypesConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The test is on the value's runtime type, not on the type passed to the constructor,
            // so it still applies when that type is not DataCompareTypes.
            if (destinationType == typeof(string) && value is DataCompareTypes)
            {
                // Enum.ToString gives the member name, or the number as text for a value that
                // names no member.
                return ((DataCompareTypes)value).ToString();
            }
            // Any other value or destination type is handled by EnumConverter using the
            // constructor's type.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// 画像の精度優先(PrecisionPriorityTypes)のコンバータ
    /// </summary>
    internal class PrecisionPriorityTypesConverter : EnumConverter
    {
        public PrecisionPriorityTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 連番の加算・減算(SequenceDirectionTypes)のコンバータ
    /// </summary>
    internal class SequenceDirectionTypesConverter : EnumConverter
    {
        public SequenceDirectionTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// メディアの表示形式(MediaDisplayFormats)のコンバータ
    /// </summary>
    internal class MediaDisplayFormatsConverter : EnumConverter
    {
        public MediaDisplayFormatsConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// MaxiCodeのモード(MAXI_ModeTypes)のコンバータ
    /// </summary>
    internal class MAXI_ModeTypesConverter : EnumConverter
    {
        public MAXI_ModeTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// 付与属性のバーコード検索(GrantAttributeBarcodeSearchTypes)のコンバータ
    /// </summary>
    internal class GrantAttributeBarcodeSearchTypesConverter : EnumConverter
    {
        public GrantAttributeBarcodeSearchTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// グラフィックの種類(GraphicTypes)のコンバータ
    /// </summary>
    internal class GraphicTypesConverter : EnumConverter
    {
        public GraphicTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// QRコードの誤り訂正レベル(QR_ErrorCollectionTypes)のコンバータ
    /// </summary>
    internal class QR_ErrorCollectionTypesConverter : EnumConverter
    {
        public QR_ErrorCollectionTypesConverter(Type type)
            : base(type)
        {
        }
    }

    /// <summary>
    /// グラフィックの2値化方法(GraphicBinarizationMethodTypes)のコンバータ
    /// </summary>
    internal class GraphicBinarizationMethodTypesConverter : EnumConverter
    {
        public GraphicBinarizationMethodTypesConverter(Type type)
            : base(type)
        {
        }
    }
}
