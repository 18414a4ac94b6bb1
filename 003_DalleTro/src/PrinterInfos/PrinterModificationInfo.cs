/*
 * Holds printer limits and feature flags read from a Modification XML element. Read positions the
 * reader on that element if it is not already there and fills in whichever known child elements
 * appear. Absent or unknown children leave the defaults, 0 for numbers and false for flags. Read
 * leaves the reader just past the Modification element.
 */
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// プリンタ修正情報
    /// </summary>
    public class PrinterModificationInfo
    {
        /// <summary>
        /// 修正タグ
        /// </summary>
        public const string TAG_Modification = "Modification";

        /// <summary>
        /// These names must match the child element names inside Modification.
        /// </summary>
        private const string TAG_CharacterPitchMin        = "CharacterPitchMin";         // CharacterPitchの最小値
        private const string TAG_CharacterPitchMax        = "CharacterPitchMax";         // CharacterPitchの最大値
        private const string TAG_LineFeedPitchMax         = "LineFeedPitchMax";          // LineFeedPitchの最大値
        private const string TAG_VerticalZoomMax          = "VerticalZoomMax";           // 垂直方向のZoomFactorの最大値
        private const string TAG_HorizontalZoomMax        = "HorizontalZoomMax";         // 水平方向のZoomFactorの最大値
        private const string TAG_IsAvailableAreaDefinition = "IsAvailableAreaDefinition"; // 拡張領域定義パラメータ対応フラグ
        private const string TAG_IsAvailableBoldMode      = "IsAvailableBoldMode";       // 文字スタイル（太字）対応フラグ

        private int mCharacterPitchMin;
        private int mCharacterPitchMax;
        private int mLineFeedPitchMax;
        private int mVerticalZoomMax;
        private int mHorizontalZoomMax;
        private bool mIsAvailableAreaDefinition;
        private bool mIsAvailableBoldMode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrinterModificationInfo()
        {
        }

        /// <summary>
        /// CharacterPitchの最小値
        /// </summary>
        public int CharacterPitchMin
        {
            get { return mCharacterPitchMin; }
        }

        /// <summary>
        /// CharacterPitchの最大値
        /// </summary>
        public int CharacterPitchMax
        {
            get { return mCharacterPitchMax; }
        }

        /// <summary>
        /// LineFeedPitchの最大値
        /// </summary>
        public int LineFeedPitchMax
        {
            get { return mLineFeedPitchMax; }
        }

        /// <summary>
        /// 垂直方向のZoomFactorの最大値
        /// </summary>
        public int VerticalZoomMax
        {
            get { return mVerticalZoomMax; }
        }

        /// <summary>
        /// 水平方向のZoomFactorの最大値
        /// </summary>
        public int HorizontalZoomMax
        {
            get { return mHorizontalZoomMax; }
        }

        /// <summary>
        /// 拡張領域定義パラメータ対応フラグ
        /// </summary>
        public bool IsAvailableAreaDefinition
        {
            get { return mIsAvailableAreaDefinition; }
        }

        /// <summary>
        /// 文字スタイル（太字）対応フラグ
        /// </summary>
        public bool IsAvailableBoldMode
        {
            get { return mIsAvailableBoldMode; }
        }

        /// <summary>
        /// プリンタ修正情報を読み込む
        /// </summary>
        /// <param name="reader">Xmlリーダ</param>
        /// <returns>プリンタ修正情報</returns>
        public static PrinterModificationInfo Read(XmlReader reader)
        {
            PrinterModificationInfo modification = new PrinterModificationInfo();

            // If the reader is not on Modification, its descendants are searched. If none is
            // found, ReadStartElement below throws XmlException.
            if (reader.IsStartElement(TAG_Modification) == false)
            {
                reader.ReadToDescendant(TAG_Modification);
            }
            // IsEmptyElement must be read before ReadStartElement moves on. An empty
            // <Modification/> has no end tag, so the method returns the defaults without calling
            // ReadEndElement.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement(TAG_Modification);
            if (isEmptyElement)
            {
                return modification;
            }

            // Loops until the Modification end tag or EOF. Non-element nodes and unknown elements
            // are passed one node at a time.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Modification) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                    case TAG_CharacterPitchMin:
                        // ReadElementContentAsInt consumes the element through its end tag, e.g.
                        // <CharacterPitchMin>2</CharacterPitchMin> gives 2. Non-integer content
                        // throws.
                        modification.mCharacterPitchMin = reader.ReadElementContentAsInt();
                        break;
                    case TAG_CharacterPitchMax:
                        modification.mCharacterPitchMax = reader.ReadElementContentAsInt();
                        break;
                    case TAG_LineFeedPitchMax:
                        modification.mLineFeedPitchMax = reader.ReadElementContentAsInt();
                        break;
                    case TAG_VerticalZoomMax:
                        modification.mVerticalZoomMax = reader.ReadElementContentAsInt();
                        break;
                    case TAG_HorizontalZoomMax:
                        modification.mHorizontalZoomMax = reader.ReadElementContentAsInt();
                        break;
                    case TAG_IsAvailableAreaDefinition:
                        // xsd:boolean parsing accepts "true", "false", "1" and "0".
                        modification.mIsAvailableAreaDefinition = reader.ReadElementContentAsBoolean();
                        break;
                    case TAG_IsAvailableBoldMode:
                        modification.mIsAvailableBoldMode = reader.ReadElementContentAsBoolean();
                        break;
                    default:
                        reader.Read();
                        break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes the Modification end tag, leaving the reader positioned for the caller.
            reader.ReadEndElement();

            return modification;
        }
    }
}
