using System;
using System.ComponentModel;

namespace DalleTro.Elements
{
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
