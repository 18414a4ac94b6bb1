/*
 * Reads one sheet block of a printer definition from XML and exposes it as read-only values: the
 * allowed sheet and label kinds, the sensor and behaviour command strings for each kind, a list of
 * regular sheets, and default sheet dimensions. The static Read method is the only place the
 * private fields are filled; it creates a fresh instance, walks the child elements of the Sheet
 * element, and stores each recognised value. Most getters return the stored value as is, but
 * several label flags are combined with the Imark or gap label flag, and two summary properties
 * derive their answer from those combined flags. The default sheet and label subtype are kept as
 * raw strings and turned into enum values through ToSheetType and ToLabelSubType each time they
 * are read.
 */
using System.Collections.Generic;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// プリンタ紙情報：プリンタ定義情報のプリンタ紙情報
    /// </summary>
    public class PrinterSheetInfo
    {
        /// <summary>タグ → 用紙情報</summary>
        public const string TAG_Sheet = "Sheet";

        /// <summary>タグ → Imarkラベル可否</summary>
        private const string TAG_IsAvailableImarkLabel = "IsAvailableImarkLabel";
        /// <summary>タグ → Imarkラベルセンサーコマンド</summary>
        private const string TAG_ImarkLabelSensorCommand = "ImarkLabelSensorCommand";
        /// <summary>タグ → Imarkラベル動作コマンド</summary>
        private const string TAG_ImarkLabelBehaviorCommand = "ImarkLabelBehaviorCommand";
        /// <summary>タグ → セパレータラベル可否</summary>
        private const string TAG_IsAvailableGapLabel = "IsAvailableGapLabel";
        /// <summary>タグ → セパレータラベルセンサーコマンド</summary>
        private const string TAG_GapLabelSensorCommand = "GapLabelSensorCommand";
        /// <summary>タグ → 中穴タグ可否</summary>
        private const string TAG_IsAvailableCenterHoleTag = "IsAvailableCenterHoleTag";
        /// <summary>タグ → 中穴タグセンサーコマンド</summary>
        private const string TAG_CenterHoleTagSensorCommand = "CenterHoleTagSensorCommand";
        /// <summary>タグ → サイド穴タグ可否</summary>
        private const string TAG_IsAvailableSideHoleTag = "IsAvailableSideHoleTag";
        /// <summary>タグ → サイド穴タグセンサーコマンド</summary>
        private const string TAG_SideHoleTagSensorCommand = "SideHoleTagSensorCommand";
        /// <summary>タグ → 角丸タグ可否</summary>
        private const string TAG_IsAvailableCornerRoundTag = "IsAvailableCornerRoundTag";
        /// <summary>タグ → 角丸タグセンサーコマンド</summary>
        private const string TAG_CornerRoundTagSensorCommand = "CornerRoundTagSensorCommand";
        /// <summary>タグ → Imarkタグ可否</summary>
        private const string TAG_IsAvailableImarkTag = "IsAvailableImarkTag";
        /// <summary>タグ → Imarkタグセンサーコマンド</summary>
        private const string TAG_ImarkTagSensorCommand = "ImarkTagSensorCommand";
        /// <summary>タグ → Imarkタグ動作コマンド</summary>
        private const string TAG_ImarkTagBehaviorCommand = "ImarkTagBehaviorCommand";
        /// <summary>タグ → 単一スレッドタグ可否</summary>
        private const string TAG_IsAvailableSingleThreadTag = "IsAvailableSingleThreadTag";
        /// <summary>タグ → 単一スレッドタグセンサーコマンド</summary>
        private const string TAG_SingleThreadTagSensorCommand = "SingleThreadTagSensorCommand";
        /// <summary>タグ → 単発アンテナタグ可否</summary>
        private const string TAG_IsAvailableSingleTag = "IsAvailableSingleTag";
        /// <summary>タグ → 単発アンテナタグセンサーコマンド</summary>
        private const string TAG_SingleTagSensorCommand = "SingleTagSensorCommand";
        /// <summary>タグ → タグ種別未定義可否</summary>
        private const string TAG_IsAvailableTagNotSpecified = "IsAvailableTagNotSpecified";
        /// <summary>タグ → タグ種別未定義センサーコマンド</summary>
        private const string TAG_TagNotSpecifiedSensorCommand = "TagNotSpecifiedSensorCommand";
        /// <summary>タグ → サイズ確定ジャーナル用紙可否</summary>
        private const string TAG_IsAvailableJournalFeedBySize = "IsAvailableJournalFeedBySize";
        /// <summary>タグ → サイズ確定ジャーナル用紙センサーコマンド</summary>
        private const string TAG_JournalFeedBySizeSensorCommand = "JournalFeedBySizeSensorCommand";

        /// <summary>タグ → ジャーナル用紙（サイズ不定）可否</summary>
        private const string TAG_IsAvailableJournalNoFeed = "IsAvailableJournalNoFeed";
        /// <summary>タグ → ジャーナル用紙（サイズ不定）センサーコマンド</summary>
        private const string TAG_JournalNoFeedSensorCommand = "JournalNoFeedSensorCommand";
        /// <summary>タグ → 可変長ジャーナル用紙可否</summary>
        private const string TAG_IsAvailableJournalVariableSize = "IsAvailableJournalVariableSize";
        /// <summary>タグ → 可変長ジャーナル用紙センサーコマンド</summary>
        private const string TAG_JournalVariableSizeSensorCommand = "JournalVariableSizeSensorCommand";
        /// <summary>タグ → 可変長サイズ確定ジャーナル用紙可否</summary>
        private const string TAG_IsAvailableVariableSizeJournalFeedBySize = "IsAvailableVariableSizeJournalFeedBySize";
        /// <summary>タグ → 可変長サイズ確定ジャーナル用紙センサーコマンド</summary>
        private const string TAG_VariableSizeJournalFeedBySizeSensorCommand = "VariableSizeJournalFeedBySizeSensorCommand";
        /// <summary>タグ → ジャーナル用紙種別未定義可否</summary>
        private const string TAG_IsAvailableJournalNotSpecified = "IsAvailableJournalNotSpecified";
        /// <summary>タグ → ジャーナル用紙種別未定義センサーコマンド</summary>
        private const string TAG_JournalNotSpecifiedSensorCommand = "JournalNotSpecifiedSensorCommand";

        /// <summary>タグ → 途中印刷２分割（サイド上下）可否</summary>
        private const string TAG_IsAvailableIntermediateImarkDivided2 = "IsAvailableIntermediateImarkDivided2";
        /// <summary>タグ → 途中印刷３分割（サイド3等分）可否</summary>
        private const string TAG_IsAvailableIntermediateImarkDivided3 = "IsAvailableIntermediateImarkDivided3";
        /// <summary>タグ → 途中印刷４分割（センター上下左右）可否</summary>
        private const string TAG_IsAvailableIntermediateImarkDivided4 = "IsAvailableIntermediateImarkDivided4";
        /// <summary>タグ → 途中印刷センサーコマンド</summary>
        private const string TAG_IntermediateImarkSensorCommand = "IntermediateImarkSensorCommand";
        /// <summary>タグ → 途中印刷動作コマンド</summary>
        private const string TAG_IntermediateImarkBehaviorCommand = "IntermediateImarkBehaviorCommand";

        /// <summary>タグ → ラベル種別未定義可否</summary>
        private const string TAG_IsAvailableNotSpecifiedLabel = "IsAvailableNotSpecifiedLabel";
        /// <summary>タグ → ラベル種別未定義センサーコマンド</summary>
        private const string TAG_NotSpecifiedLabelSensorCommand = "NotSpecifiedLabelSensorCommand";
        /// <summary>タグ → バーレー固定ラベル可否</summary>
        private const string TAG_IsAvailableBarlabeFixedLabel = "IsAvailableBarlabeFixedLabel";
        /// <summary>タグ → バーレー固定ラベルセンサーコマンド</summary>
        private const string TAG_BarlabeFixedLabelSensorCommand = "BarlabeFixedLabelSensorCommand";
        /// <summary>タグ → バーレーフリーラベル可否</summary>
        private const string TAG_IsAvailableBarlabeFreeLabel = "IsAvailableBarlabeFreeLabel";
        /// <summary>タグ → バーレーフリーラベルセンサーコマンド</summary>
        private const string TAG_BarlabeFreeLabelSensorCommand = "BarlabeFreeLabelSensorCommand";
        /// <summary>タグ → プチラパンラベル可否</summary>
        private const string TAG_IsAvailablePetitLapinLabel = "IsAvailablePetitLapinLabel";
        /// <summary>タグ → プチラパンラベルセンサーコマンド</summary>
        private const string TAG_PetitLapinLabelSensorCommand = "PetitLapinLabelSensorCommand";
        /// <summary>タグ → サイズ検出なしラベル可否</summary>
        private const string TAG_IsAvailableNotSensorSizeLabel = "IsAvailableNotSensorSizeLabel";
        /// <summary>タグ → サイズ検出なしラベルセンサーコマンド</summary>
        private const string TAG_NotSensorSizeLabelSensorCommand = "NotSensorSizeLabelSensorCommand";
        /// <summary>タグ → 位置検出なしラベル可否</summary>
        private const string TAG_IsAvailableNotSensorPosLabel = "IsAvailableNotSensorPosLabel";
        /// <summary>タグ → 位置検出なしラベルセンサーコマンド</summary>
        private const string TAG_NotSensorPosLabelSensorCommand = "NotSensorPosLabelSensorCommand";
        /// <summary>タグ → サイズ検出なし可変長ラベル可否</summary>
        private const string TAG_IsAvailableVariableSizeNotSensorSizeLabel = "IsAvailableVariableSizeNotSensorSizeLabel";
        /// <summary>タグ → サイズ検出なし可変長ラベルセンサーコマンド</summary>
        private const string TAG_VariableSizeNotSensorSizeLabelSensorCommand = "VariableSizeNotSensorSizeLabelSensorCommand";
        /// <summary>タグ → セパレータラベルレスラベル可否</summary>
        private const string TAG_IsAvailableNonSeparatorLabel = "IsAvailableNonSeparatorLabel";
        /// <summary>タグ → セット単位で入力するラベル可否</summary>
        private const string TAG_IsAvailableEtkD = "IsAvailableEtkD";

        /// <summary>タグ 規定用紙のラベル種別</summary>
        private const string TAG_TypeDefault = "TypeDefault";
        /// <summary>タグ 規定用紙のラベルサブラベル種別</summary>
        private const string TAG_LabelSubTypeDefault = "LabelSubTypeDefault";
        /// <summary>タグ 規定用紙のラベル高さ</summary>
        private const string TAG_HeightDefault = "HeightDefault";
        /// <summary>タグ 規定用紙のセクション高さ</summary>
        private const string TAG_SectionHeightDefault = "SectionHeightDefault";
        /// <summary>タグ 規定用紙のラベル幅</summary>
        private const string TAG_WidthDefault = "WidthDefault";
        /// <summary>タグ 規定用紙の縦ギャップ長</summary>
        private const string TAG_VerticalLabelGapDefault = "VerticalLabelGapDefault";
        /// <summary>タグ 規定用紙の左ギャップ長</summary>
        private const string TAG_LeftLabelGapDefault = "LeftLabelGapDefault";
        /// <summary>タグ 規定用紙の右ギャップ長</summary>
        private const string TAG_RightLabelGapDefault = "RightLabelGapDefault";

        /// <summary>Imarkラベル可否</summary>
        private bool mIsAvailableImarkLabel;
        /// <summary>Imarkラベルセンサーコマンド</summary>
        private string mImarkLabelSensorCommand;
        /// <summary>Imarkラベル動作コマンド</summary>
        private string mImarkLabelBehaviorCommand;
        /// <summary>セパレータラベル可否</summary>
        private bool mIsAvailableGapLabel;
        /// <summary>セパレータラベルセンサーコマンド</summary>
        private string mGapLabelSensorCommand;
        /// <summary>中穴タグ可否</summary>
        private bool mIsAvailableCenterHoleTag;
        /// <summary>中穴タグセンサーコマンド</summary>
        private string mCenterHoleTagSensorCommand;
        /// <summary>サイド穴タグ可否</summary>
        private bool mIsAvailableSideHoleTag;
        /// <summary>サイド穴タグセンサーコマンド</summary>
        private string mSideHoleTagSensorCommand;
        /// <summary>角丸タグ可否</summary>
        private bool mIsAvailableCornerRoundTag;
        /// <summary>角丸タグセンサーコマンド</summary>
        private string mCornerRoundTagSensorCommand;
        /// <summary>Imarkタグ可否</summary>
        private bool mIsAvailableImarkTag;
        /// <summary>Imarkタグセンサーコマンド</summary>
        private string mImarkTagSensorCommand;
        /// <summary>Imarkタグ動作コマンド</summary>
        private string mImarkTagBehaviorCommand;
        /// <summary>単一スレッドタグ可否</summary>
        private bool mIsAvailableSingleThreadTag;
        /// <summary>単一スレッドタグセンサーコマンド</summary>
        private string mSingleThreadTagSensorCommand;
        /// <summary>単発アンテナタグ可否</summary>
        private bool mIsAvailableSingleTag;
        /// <summary>単発アンテナタグセンサーコマンド</summary>
        private string mSingleTagSensorCommand;
        /// <summary>タグ種別未定義可否</summary>
        private bool mIsAvailableTagNotSpecified;
        /// <summary>タグ種別未定義センサーコマンド</summary>
        private string mTagNotSpecifiedSensorCommand;
        /// <summary>サイズ確定ジャーナル用紙可否</summary>
        private bool mIsAvailableJournalFeedBySize;
        /// <summary>サイズ確定ジャーナル用紙センサーコマンド</summary>
        private string mJournalFeedBySizeSensorCommand;

        /// <summary>ジャーナル用紙（サイズ不定）可否</summary>
        private bool mIsAvailableJournalNoFeed;
        /// <summary>ジャーナル用紙（サイズ不定）センサーコマンド</summary>
        private string mJournalNoFeedSensorCommand;
        /// <summary>可変長ジャーナル用紙可否</summary>
        private bool mIsAvailableJournalVariableSize;
        /// <summary>可変長ジャーナル用紙センサーコマンド</summary>
        private string mJournalVariableSizeSensorCommand;
        /// <summary>可変長サイズ確定ジャーナル用紙可否</summary>
        public bool mIsAvailableVariableSizeJournalFeedBySize;
        /// <summary>可変長サイズ確定ジャーナル用紙センサーコマンド</summary>
        public string mVariableSizeJournalFeedBySizeSensorCommand;
        /// <summary>ジャーナル用紙種別未定義可否</summary>
        private bool mIsAvailableJournalNotSpecified;
        /// <summary>ジャーナル用紙種別未定義センサーコマンド</summary>
        private string mJournalNotSpecifiedSensorCommand;

        /// <summary>途中印刷２分割（サイド上下）可否</summary>
        private bool mIsAvailableIntermediateImarkDivided2;
        /// <summary>途中印刷３分割（サイド3等分）可否</summary>
        private bool mIsAvailableIntermediateImarkDivided3;
        /// <summary>途中印刷４分割（センター上下左右）可否</summary>
        private bool mIsAvailableIntermediateImarkDivided4;
        /// <summary>途中印刷センサーコマンド</summary>
        private string mIntermediateImarkSensorCommand;
        /// <summary>途中印刷動作コマンド</summary>
        private string mIntermediateImarkBehaviorCommand;

        /// <summary>ラベル種別未定義可否</summary>
        private bool mIsAvailableNotSpecifiedLabel;
        /// <summary>ラベル種別未定義センサーコマンド</summary>
        private string mNotSpecifiedLabelSensorCommand;
        /// <summary>バーレー固定ラベル可否</summary>
        private bool mIsAvailableBarlabeFixedLabel;
        /// <summary>バーレー固定ラベルセンサーコマンド</summary>
        private string mBarlabeFixedLabelSensorCommand;
        /// <summary>バーレーフリーラベル可否</summary>
        private bool mIsAvailableBarlabeFreeLabel;
        /// <summary>バーレーフリーラベルセンサーコマンド</summary>
        private string mBarlabeFreeLabelSensorCommand;
        /// <summary>プチラパンラベル可否</summary>
        private bool mIsAvailablePetitLapinLabel;
        /// <summary>プチラパンラベルセンサーコマンド</summary>
        private string mPetitLapinLabelSensorCommand;
        /// <summary>サイズ検出なしラベル可否</summary>
        private bool mIsAvailableNotSensorSizeLabel;
        /// <summary>サイズ検出なしラベルセンサーコマンド</summary>
        private string mNotSensorSizeLabelSensorCommand;
        /// <summary>位置検出なしラベル可否</summary>
        private bool mIsAvailableNotSensorPosLabel;
        /// <summary>位置検出なしラベルセンサーコマンド</summary>
        private string mNotSensorPosLabelSensorCommand;
        /// <summary>サイズ検出なし可変長ラベル可否</summary>
        private bool mIsAvailableVariableSizeNotSensorSizeLabel;
        /// <summary>サイズ検出なし可変長ラベルセンサーコマンド</summary>
        private string mVariableSizeNotSensorSizeLabelSensorCommand;
        /// <summary>セパレータラベルレスラベル可否</summary>
        private bool mIsAvailableNonSeparatorLabel;
        /// <summary>セット単位で入力するラベル可否</summary>
        private bool mIsAvailableEtkD;

        /// <summary>規定用紙一覧</summary>
        private List<PrinterRegularSheetInfo> mRegularSheets;

        /// <summary>規定用紙のラベル種別</summary>
        private string mTypeDefault;
        /// <summary>規定用紙のラベルサブラベル種別</summary>
        private string mLabelSubTypeDefault;
        /// <summary>規定用紙のラベル高さ</summary>
        private decimal mHeightDefault;
        /// <summary>規定用紙のセクション高さ</summary>
        private decimal mSectionHeightDefault;
        /// <summary>規定用紙のラベル幅</summary>
        private decimal mWidthDefault;
        /// <summary>規定用紙の縦ギャップ長</summary>
        private decimal mVerticalLabelGapDefault;
        /// <summary>規定用紙の左ギャップ長</summary>
        private decimal mLeftLabelGapDefault;
        /// <summary>規定用紙の右ギャップ長</summary>
        private decimal mRightLabelGapDefault;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrinterSheetInfo()
        {
            // Every string field starts as an empty string rather than null, so a command getter
            // whose element is missing from the XML returns "" and callers can test it with
            // string.IsNullOrEmpty or compare it without a null check. The bool fields are not set
            // here and keep the language default false, and the decimal fields keep 0m, so an
            // absent flag means "not available" and an absent dimension reads as zero.
            mImarkLabelSensorCommand = string.Empty;
            mImarkLabelBehaviorCommand = string.Empty;
            mGapLabelSensorCommand = string.Empty;
            mCenterHoleTagSensorCommand = string.Empty;
            mSideHoleTagSensorCommand = string.Empty;
            mCornerRoundTagSensorCommand = string.Empty;
            mImarkTagSensorCommand = string.Empty;
            mImarkTagBehaviorCommand = string.Empty;
            mSingleThreadTagSensorCommand = string.Empty;
            mSingleTagSensorCommand = string.Empty;
            mTagNotSpecifiedSensorCommand = string.Empty;
            mJournalFeedBySizeSensorCommand = string.Empty;
            mJournalNoFeedSensorCommand = string.Empty;
            mJournalVariableSizeSensorCommand = string.Empty;
            // This field and its flag are set by Read like the others; with no
            // VariableSizeJournalFeedBySizeSensorCommand element in the XML it stays "".
            mVariableSizeJournalFeedBySizeSensorCommand = string.Empty;
            mJournalNotSpecifiedSensorCommand = string.Empty;
            mIntermediateImarkSensorCommand = string.Empty;
            mIntermediateImarkBehaviorCommand = string.Empty;
            mNotSpecifiedLabelSensorCommand = string.Empty;
            mBarlabeFixedLabelSensorCommand = string.Empty;
            mBarlabeFreeLabelSensorCommand = string.Empty;
            mPetitLapinLabelSensorCommand = string.Empty;
            mNotSensorSizeLabelSensorCommand = string.Empty;
            mNotSensorPosLabelSensorCommand = string.Empty;
            mVariableSizeNotSensorSizeLabelSensorCommand = string.Empty;
            // The list is created here because Read only ever calls Add on it; a Sheet block with
            // no RegularSheet children leaves it empty, never null.
            mRegularSheets = new List<PrinterRegularSheetInfo>();
            // With these two strings left empty, TypeDefault falls through to
            // SheetTypes.ImarkLabel and LabelSubTypeDefault to LabelSubTypes.NotInUse, since
            // neither converter has a branch that matches "".
            mTypeDefault = string.Empty;
            mLabelSubTypeDefault = string.Empty;
        }

        /// <summary>
        /// Imarkラベル可否
        /// </summary>
        public bool IsAvailableImarkLabel { get { return mIsAvailableImarkLabel; } }

        /// <summary>
        /// Imarkラベルセンサーコマンド
        /// </summary>
        public string ImarkLabelSensorCommand { get { return mImarkLabelSensorCommand; } }

        /// <summary>
        /// Imarkラベル動作コマンド
        /// </summary>
        public string ImarkLabelBehaviorCommand { get { return mImarkLabelBehaviorCommand; } }

        /// <summary>
        /// セパレータラベル可否
        /// </summary>
        public bool IsAvailableGapLabel { get { return mIsAvailableGapLabel; } }

        /// <summary>
        /// セパレータラベルセンサーコマンド
        /// </summary>
        public string GapLabelSensorCommand { get { return mGapLabelSensorCommand; } }

        /// <summary>
        /// 中穴タグ可否
        /// </summary>
        public bool IsAvailableCenterHoleTag { get { return mIsAvailableCenterHoleTag; } }

        /// <summary>
        /// 中穴タグセンサーコマンド
        /// </summary>
        public string CenterHoleTagSensorCommand { get { return mCenterHoleTagSensorCommand; } }

        /// <summary>
        /// サイド穴タグ可否
        /// </summary>
        public bool IsAvailableSideHoleTag { get { return mIsAvailableSideHoleTag; } }

        /// <summary>
        /// サイド穴タグセンサーコマンド
        /// </summary>
        public string SideHoleTagSensorCommand { get { return mSideHoleTagSensorCommand; } }

        /// <summary>
        /// 角丸タグ可否
        /// </summary>
        public bool IsAvailableCornerRoundTag { get { return mIsAvailableCornerRoundTag; } }

        /// <summary>
        /// 角丸タグセンサーコマンド
        /// </summary>
        public string CornerRoundTagSensorCommand { get { return mCornerRoundTagSensorCommand; } }

        /// <summary>
        /// Imarkタグ可否
        /// </summary>
        public bool IsAvailableImarkTag { get { return mIsAvailableImarkTag; } }

        /// <summary>
        /// Imarkタグセンサーコマンド
        /// </summary>
        public string ImarkTagSensorCommand { get { return mImarkTagSensorCommand; } }

        /// <summary>
        /// Imarkタグ動作コマンド
        /// </summary>
        public string ImarkTagBehaviorCommand { get { return mImarkTagBehaviorCommand; } }

        /// <summary>
        /// 単一スレッドタグ可否
        /// </summary>
        public bool IsAvailableSingleThreadTag { get { return mIsAvailableSingleThreadTag; } }

        /// <summary>
        /// 単一スレッドタグセンサーコマンド
        /// </summary>
        public string SingleThreadTagSensorCommand { get { return mSingleThreadTagSensorCommand; } }

        /// <summary>
        /// 単発アンテナタグ可否
        /// </summary>
        public bool IsAvailableSingleTag { get { return mIsAvailableSingleTag; } }

        /// <summary>
        /// 単発アンテナタグセンサーコマンド
        /// </summary>
        public string SingleTagSensorCommand { get { return mSingleTagSensorCommand; } }

        /// <summary>
        /// タグ種別未定義可否
        /// </summary>
        public bool IsAvailableTagNotSpecified { get { return mIsAvailableTagNotSpecified; } }

        /// <summary>
        /// タグ種別未定義センサーコマンド
        /// </summary>
        public string TagNotSpecifiedSensorCommand { get { return mTagNotSpecifiedSensorCommand; } }

        /// <summary>
        /// サイズ確定ジャーナル用紙可否
        /// </summary>
        public bool IsAvailableJournalFeedBySize { get { return mIsAvailableJournalFeedBySize; } }

        /// <summary>
        /// サイズ確定ジャーナル用紙センサーコマンド
        /// </summary>
        public string JournalFeedBySizeSensorCommand { get { return mJournalFeedBySizeSensorCommand; } }

        /// <summary>
        /// ジャーナル用紙（サイズ不定）可否
        /// </summary>
        public bool IsAvailableJournalNoFeed { get { return mIsAvailableJournalNoFeed; } }

        /// <summary>
        /// ジャーナル用紙（サイズ不定）センサーコマンド
        /// </summary>
        public string JournalNoFeedSensorCommand { get { return mJournalNoFeedSensorCommand; } }

        /// <summary>
        /// 可変長ジャーナル用紙可否
        /// </summary>
        public bool IsAvailableJournalVariableSize { get { return mIsAvailableJournalVariableSize; } }

        /// <summary>
        /// 可変長ジャーナル用紙センサーコマンド
        /// </summary>
        public string JournalVariableSizeSensorCommand { get { return mJournalVariableSizeSensorCommand; } }

        /// <summary>
        /// 可変長サイズ確定ジャーナル用紙可否
        /// </summary>
        public bool IsAvailableVariableSizeJournalFeedBySize { get { return mIsAvailableVariableSizeJournalFeedBySize; } }

        /// <summary>
        /// 可変長サイズ確定ジャーナル用紙センサーコマンド
        /// </summary>
        public string VariableSizeJournalFeedBySizeSensorCommand { get { return mVariableSizeJournalFeedBySizeSensorCommand; } }

        /// <summary>
        /// ジャーナル用紙種別未定義可否
        /// </summary>
        public bool IsAvailableJournalNotSpecified { get { return mIsAvailableJournalNotSpecified; } }

        /// <summary>
        /// ジャーナル用紙種別未定義センサーコマンド
        /// </summary>
        public string JournalNotSpecifiedSensorCommand { get { return mJournalNotSpecifiedSensorCommand; } }

        /// <summary>
        /// 途中印刷２分割（サイド上下）可否
        /// </summary>
        public bool IsAvailableIntermediateImarkDivided2 { get { return mIsAvailableIntermediateImarkDivided2; } }

        /// <summary>
        /// 途中印刷３分割（サイド等分）可否
        /// </summary>
        public bool IsAvailableIntermediateImarkDivided3 { get { return mIsAvailableIntermediateImarkDivided3; } }

        /// <summary>
        /// 途中印刷４分割（センター上下左右）可否
        /// </summary>
        public bool IsAvailableIntermediateImarkDivided4 { get { return mIsAvailableIntermediateImarkDivided4; } }

        /// <summary>
        /// 途中印刷センサーコマンド
        /// </summary>
        public string IntermediateImarkSensorCommand { get { return mIntermediateImarkSensorCommand; } }

        /// <summary>
        /// 途中印刷動作コマンド
        /// </summary>
        public string IntermediateImarkBehaviorCommand { get { return mIntermediateImarkBehaviorCommand; } }

        /// <summary>
        /// ラベル種別未定義可否
        /// </summary>
        public bool IsAvailableNotSpecifiedLabel
        {
            // The getter combines the stored flag with the two base label flags instead of
            // returning it directly.
            get {
                // The undefined-label flag counts only when the sheet also allows Imark or gap
                // labels; for example stored true with Imark false and gap true gives true, but
                // stored true with both base flags false gives false. IsAvailableLabelSubTypeOnly
                // reads this combined value, not the raw field.
                return mIsAvailableNotSpecifiedLabel && (mIsAvailableImarkLabel || mIsAvailableGapLabel);
            }
        }

        /// <summary>
        /// ラベル種別未定義センサーコマンド
        /// </summary>
        public string NotSpecifiedLabelSensorCommand { get { return mNotSpecifiedLabelSensorCommand; } }

        /// <summary>
        /// バーレー固定ラベル可否
        /// </summary>
        public bool IsAvailableBarlabeFixedLabel
        {
            // Gated on the Imark label flag like the other label subtypes below.
            get 
            {
                // True only when both the stored flag and the Imark label flag are true, so a
                // definition that enables this subtype but not Imark labels reports it as
                // unavailable; the matching sensor command getter is not gated and still returns
                // whatever was read.
                return mIsAvailableBarlabeFixedLabel && mIsAvailableImarkLabel;
            }
        }

        /// <summary>
        /// バーレー固定ラベルセンサーコマンド
        /// </summary>
        public string BarlabeFixedLabelSensorCommand { get { return mBarlabeFixedLabelSensorCommand; } }

        /// <summary>
        /// バーレーフリーラベル可否
        /// </summary>
        public bool IsAvailableBarlabeFreeLabel
        {
            // Same gating as the fixed variant: the Imark label flag must also be true.
            get {
                // For example stored true and Imark false gives false; this combined value feeds
                // both summary properties below.
                return mIsAvailableBarlabeFreeLabel && mIsAvailableImarkLabel;
            }
        }

        /// <summary>
        /// バーレーフリーラベルセンサーコマンド
        /// </summary>
        public string BarlabeFreeLabelSensorCommand { get { return mBarlabeFreeLabelSensorCommand; } }

        /// <summary>
        /// プチラパンラベル可否
        /// </summary>
        public bool IsAvailablePetitLapinLabel
        {
            // Gated on the Imark label flag.
            get
            {
                // Returns true only if the stored flag and the Imark label flag are both true; a
                // gap-only sheet therefore never reports this subtype.
                return mIsAvailablePetitLapinLabel && mIsAvailableImarkLabel;
            }
        }

        /// <summary>
        /// プチラパンラベルセンサーコマンド
        /// </summary>
        public string PetitLapinLabelSensorCommand { get { return mPetitLapinLabelSensorCommand; } }

        /// <summary>
        /// サイズ検出なしラベル可否
        /// </summary>
        public bool IsAvailableNotSensorSizeLabel
        {
            // Gated on the Imark label flag.
            get 
            {
                // The stored flag alone is not enough; with Imark labels disabled the result is
                // false regardless of the XML value.
                return mIsAvailableNotSensorSizeLabel && mIsAvailableImarkLabel;
            }
        }

        /// <summary>
        /// サイズ検出なしラベルセンサーコマンド
        /// </summary>
        public string NotSensorSizeLabelSensorCommand { get { return mNotSensorSizeLabelSensorCommand; } }

        /// <summary>
        /// 位置検出なしラベル可否
        /// </summary>
        public bool IsAvailableNotSensorPosLabel
        {
            // Gated on the Imark label flag.
            get 
            {
                // Both the stored flag and the Imark label flag must be true.
                return mIsAvailableNotSensorPosLabel && mIsAvailableImarkLabel;
            }
        }

        /// <summary>
        /// 位置検出なしラベルセンサーコマンド
        /// </summary>
        public string NotSensorPosLabelSensorCommand { get { return mNotSensorPosLabelSensorCommand; } }

        /// <summary>
        /// サイズ検出なし可変長ラベル可否
        /// </summary>
        public bool IsAvailableVariableSizeNotSensorSize
        {
            // Gated on the Imark label flag.
            get 
            {
                // Reads the field filled from IsAvailableVariableSizeNotSensorSizeLabel and
                // requires the Imark label flag as well.
                return mIsAvailableVariableSizeNotSensorSizeLabel && mIsAvailableImarkLabel;
            }
        }

        /// <summary>
        /// サイズ検出なし可変長ラベルセンサーコマンド
        /// </summary>
        public string VariableSizeNotSensorSizeLabelSensorCommand { get { return mVariableSizeNotSensorSizeLabelSensorCommand; } }

        /// <summary>
        /// セット単位で入力するラベル可否
        /// </summary>
        public bool IsAvailableEtkD { get { return mIsAvailableEtkD; } }

        /// <summary>
        /// セパレータラベルレスラベル可否
        /// </summary>
        public bool IsAvailableNonSeparatorLabel
        {
            // Unlike the neighbouring label getters, this one applies no extra condition.
            get 
            {
                // Returns the raw XML value, so it can be true even when neither Imark nor gap
                // labels are allowed.
                return mIsAvailableNonSeparatorLabel;
            }
        }

        /// <summary>
        /// ラベルサブタイプのみを使用するか
        /// </summary>
        public bool IsAvailableLabelSubTypeOnly
        {
            // The result is true only when the sheet supports exactly one of the two base label
            // kinds, none of the tag, journal or intermediate kinds, and at least one label
            // subtype.
            get
            {
                // The tag group is true if any of these six tag flags is set; each one is read
                // through its plain getter.
                bool taglabelOK = false;
                taglabelOK |= IsAvailableCenterHoleTag;
                taglabelOK |= IsAvailableSideHoleTag;
                taglabelOK |= IsAvailableCornerRoundTag;
                taglabelOK |= IsAvailableImarkTag;
                taglabelOK |= IsAvailableSingleThreadTag;
                taglabelOK |= IsAvailableSingleTag;
                // The journal group is true if any of these four journal flags is set.
                bool journalLabelOK = false;
                journalLabelOK |= IsAvailableJournalFeedBySize;
                journalLabelOK |= IsAvailableJournalNoFeed;
                journalLabelOK |= IsAvailableJournalVariableSize;
                journalLabelOK |= IsAvailableJournalNotSpecified;
                // The intermediate group is true if any of the three divided-print flags is set.
                bool sheetImarkLabelOK = false;
                sheetImarkLabelOK |= IsAvailableIntermediateImarkDivided2;
                sheetImarkLabelOK |= IsAvailableIntermediateImarkDivided3;
                sheetImarkLabelOK |= IsAvailableIntermediateImarkDivided4;
                // Imarkラベルだけ
                bool imarkLabelOK = true;
                imarkLabelOK &= IsAvailableImarkLabel;
                imarkLabelOK &= !IsAvailableGapLabel;
                // Any tag, journal or intermediate kind disqualifies the Imark-only case.
                imarkLabelOK &= !taglabelOK && !journalLabelOK && !sheetImarkLabelOK;
                // ギャップラベルだけ
                bool gapLabelOK = true;
                gapLabelOK &= !IsAvailableImarkLabel;
                gapLabelOK &= IsAvailableGapLabel;
                // The same three groups also disqualify the gap-only case.
                gapLabelOK &= !taglabelOK && !journalLabelOK && !sheetImarkLabelOK;
                // Imarkラベルかギャップラベルを使用する場合
                // または、ラベルサブタイプを使用する場合
                bool labelOK = false;
                labelOK |= IsAvailableNotSpecifiedLabel;
                labelOK |= IsAvailableBarlabeFixedLabel;
                labelOK |= IsAvailableBarlabeFreeLabel;
                labelOK |= IsAvailablePetitLapinLabel;
                // Equivalent to (imarkLabelOK || gapLabelOK) && labelOK. Example: Imark true, gap
                // false, no other kinds, free subtype stored true gives true; set gap true as well
                // and both base cases fail, giving false; gap only with the fixed subtype stored
                // true also gives false, because that subtype needs Imark.
                return !(imarkLabelOK || gapLabelOK) ? false : labelOK;
            }
        }

        /// <summary>
        /// ラベル種別とImarkセンサーコマンドが使用可能か
        /// </summary>
        public bool IsAvailableSheetTypeAndImarkSensorCommand
        {
            // Answers whether an Imark label sheet with a usable sensor command also offers at
            // least one of the three named subtypes.
            get
            {
                // These three getters each already require the Imark label flag; the
                // undefined-label subtype is not part of this check.
                bool labelsubOK = false;
                labelsubOK |= IsAvailableBarlabeFixedLabel;
                labelsubOK |= IsAvailableBarlabeFreeLabel;
                labelsubOK |= IsAvailablePetitLapinLabel;
                // imarkOK becomes true only when Imark labels are allowed and then stays true only
                // if a sensor command was read.
                bool imarkOK = false;
                imarkOK |= IsAvailableImarkLabel;
                // An empty or absent ImarkLabelSensorCommand element clears imarkOK, because the
                // constructor default is "" and IsNullOrEmpty treats that as missing.
                imarkOK &= !string.IsNullOrEmpty(ImarkLabelSensorCommand);
                // Equivalent to imarkOK && labelsubOK. Example: Imark true, command "X",
                // PetitLapin stored true gives true; the same with an empty command gives false.
                return !imarkOK ? false : labelsubOK;
            }
        }

        /// <summary>
        /// 規定用紙一覧
        /// </summary>
        public IList<PrinterRegularSheetInfo> RegularSheets { get { return mRegularSheets.AsReadOnly(); } }

        /// <summary>
        /// 規定用紙のラベル種別
        /// </summary>
        public SheetTypes TypeDefault { get { return ToSheetType(mTypeDefault); } }

        /// <summary>
        /// 規定用紙のラベルサブラベル種別
        /// </summary>
        public LabelSubTypes LabelSubTypeDefault { get { return ToLabelSubType(mLabelSubTypeDefault); } }

        /// <summary>
        /// 規定用紙のラベル高さ
        /// </summary>
        public decimal HeightDefault { get { return mHeightDefault; } }

        /// <summary>
        /// 規定用紙のセクション高さ
        /// </summary>
        public decimal SectionHeightDefault { get { return mSectionHeightDefault; } }

        /// <summary>
        /// 規定用紙のラベル幅
        /// </summary>
        public decimal WidthDefault { get { return mWidthDefault; } }

        /// <summary>
        /// 規定用紙の縦ギャップ長
        /// </summary>
        public decimal VerticalLabelGapDefault { get { return mVerticalLabelGapDefault; } }

        /// <summary>
        /// 規定用紙の左ギャップ長
        /// </summary>
        public decimal LeftLabelGapDefault { get { return mLeftLabelGapDefault; } }

        /// <summary>
        /// 規定用紙の右ギャップ長
        /// </summary>
        public decimal RightLabelGapDefault { get { return mRightLabelGapDefault; } }

        /// <summary>
        /// XmlReaderを直接読み込む
        /// </summary>
        /// <param name="reader">XmlReader</param>
        /// <returns>プリンタ紙情報</returns>
        public static PrinterSheetInfo Read(XmlReader reader)
        {
            // A new instance is built for each call, so any value whose element is missing keeps
            // the constructor or language default.
            PrinterSheetInfo item = new PrinterSheetInfo();

            // If the reader is not already on a Sheet start element, it moves forward to the first
            // descendant named Sheet; when none exists the reader ends up past the current element
            // and the next call fails.
            if (!reader.IsStartElement(TAG_Sheet)) reader.ReadToDescendant(TAG_Sheet);

            // ReadStartElement throws XmlException unless the current node is a Sheet element,
            // then moves to its first child node.
            reader.ReadStartElement(TAG_Sheet);
            // Runs until the closing Sheet tag is reached or the input ends; nested end tags with
            // other names do not stop it.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_Sheet) && !reader.EOF)
            {
                // Whitespace, text, comments and end tags of other elements are stepped over one
                // node at a time so that only start elements reach the switch.
                if (!reader.IsStartElement()) { reader.Read(); continue; }

                // Dispatch is on reader.Name, the qualified name, so an element written with a
                // namespace prefix does not match any of these cases.
                switch (reader.Name)
                {
                    // Boolean elements are parsed as xs:boolean, which accepts "true", "false",
                    // "1" and "0"; any other text throws, and the call moves the reader past the
                    // element's end tag, so no extra Read is needed.
                    case TAG_IsAvailableImarkLabel:
                        item.mIsAvailableImarkLabel = reader.ReadElementContentAsBoolean();
                        break;

                    // String elements are read as their text content; an empty element stores "",
                    // the same as the constructor default.
                    case TAG_ImarkLabelSensorCommand:
                        item.mImarkLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    // A repeated element overwrites the earlier value, so the last occurrence
                    // inside the Sheet block wins.
                    case TAG_ImarkLabelBehaviorCommand:
                        item.mImarkLabelBehaviorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableGapLabel:
                        item.mIsAvailableGapLabel = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_GapLabelSensorCommand:
                        item.mGapLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    // The tag, journal and intermediate flags read below feed the three groups
                    // used by IsAvailableLabelSubTypeOnly.
                    case TAG_IsAvailableCenterHoleTag:
                        item.mIsAvailableCenterHoleTag = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_CenterHoleTagSensorCommand:
                        item.mCenterHoleTagSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableSideHoleTag:
                        item.mIsAvailableSideHoleTag = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_SideHoleTagSensorCommand:
                        item.mSideHoleTagSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableCornerRoundTag:
                        item.mIsAvailableCornerRoundTag = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_CornerRoundTagSensorCommand:
                        item.mCornerRoundTagSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableImarkTag:
                        item.mIsAvailableImarkTag = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_ImarkTagSensorCommand:
                        item.mImarkTagSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_ImarkTagBehaviorCommand:
                        item.mImarkTagBehaviorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableSingleThreadTag:
                        item.mIsAvailableSingleThreadTag = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_SingleThreadTagSensorCommand:
                        item.mSingleThreadTagSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableSingleTag:
                        item.mIsAvailableSingleTag = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_SingleTagSensorCommand:
                        item.mSingleTagSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableTagNotSpecified:
                        item.mIsAvailableTagNotSpecified = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_TagNotSpecifiedSensorCommand:
                        item.mTagNotSpecifiedSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableJournalFeedBySize:
                        item.mIsAvailableJournalFeedBySize = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_JournalFeedBySizeSensorCommand:
                        item.mJournalFeedBySizeSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableJournalNoFeed:
                        item.mIsAvailableJournalNoFeed = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_JournalNoFeedSensorCommand:
                        item.mJournalNoFeedSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableJournalVariableSize:
                        item.mIsAvailableJournalVariableSize = reader.ReadElementContentAsBoolean();
                        break;

                    // The order of cases is irrelevant; each case is selected by element name, so
                    // XML elements may appear in any order.
                    case TAG_JournalNotSpecifiedSensorCommand:
                        item.mJournalNotSpecifiedSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableJournalNotSpecified:
                        item.mIsAvailableJournalNotSpecified = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_JournalVariableSizeSensorCommand:
                        item.mJournalVariableSizeSensorCommand = reader.ReadElementContentAsString();
                        break;

                    // Stored like every other flag even though no summary property reads it.
                    case TAG_IsAvailableVariableSizeJournalFeedBySize:
                        item.mIsAvailableVariableSizeJournalFeedBySize = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_VariableSizeJournalFeedBySizeSensorCommand:
                        item.mVariableSizeJournalFeedBySizeSensorCommand = reader.ReadElementContentAsString();
                        break;

                    // The three divided-print flags are independent; any one of them set makes the
                    // intermediate group in IsAvailableLabelSubTypeOnly true.
                    case TAG_IsAvailableIntermediateImarkDivided2:
                        item.mIsAvailableIntermediateImarkDivided2 = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_IsAvailableIntermediateImarkDivided3:
                        item.mIsAvailableIntermediateImarkDivided3 = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_IsAvailableIntermediateImarkDivided4:
                        item.mIsAvailableIntermediateImarkDivided4 = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_IntermediateImarkSensorCommand:
                        item.mIntermediateImarkSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IntermediateImarkBehaviorCommand:
                        item.mIntermediateImarkBehaviorCommand = reader.ReadElementContentAsString();
                        break;

                    // Label subtype flags are stored raw here; the Imark and gap gating is applied
                    // only in the getters.
                    case TAG_IsAvailableNotSpecifiedLabel:
                        item.mIsAvailableNotSpecifiedLabel = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_NotSpecifiedLabelSensorCommand:
                        item.mNotSpecifiedLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableBarlabeFixedLabel:
                        item.mIsAvailableBarlabeFixedLabel = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_BarlabeFixedLabelSensorCommand:
                        item.mBarlabeFixedLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableBarlabeFreeLabel:
                        item.mIsAvailableBarlabeFreeLabel = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_BarlabeFreeLabelSensorCommand:
                        item.mBarlabeFreeLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailablePetitLapinLabel:
                        item.mIsAvailablePetitLapinLabel = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_PetitLapinLabelSensorCommand:
                        item.mPetitLapinLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableNotSensorSizeLabel:
                        item.mIsAvailableNotSensorSizeLabel = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_NotSensorSizeLabelSensorCommand:
                        item.mNotSensorSizeLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableNotSensorPosLabel:
                        item.mIsAvailableNotSensorPosLabel = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_NotSensorPosLabelSensorCommand:
                        item.mNotSensorPosLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    case TAG_IsAvailableVariableSizeNotSensorSizeLabel:
                        item.mIsAvailableVariableSizeNotSensorSizeLabel = reader.ReadElementContentAsBoolean();
                        break;

                    case TAG_VariableSizeNotSensorSizeLabelSensorCommand:
                        item.mVariableSizeNotSensorSizeLabelSensorCommand = reader.ReadElementContentAsString();
                        break;

                    // Stored raw and returned raw by its getter.
                    case TAG_IsAvailableNonSeparatorLabel:
                        item.mIsAvailableNonSeparatorLabel = reader.ReadElementContentAsBoolean();
                        break;

                    // Stored raw and returned raw by its getter.
                    case TAG_IsAvailableEtkD:
                        item.mIsAvailableEtkD = reader.ReadElementContentAsBoolean();
                        break;

                    // The regular sheet element is matched by this literal name rather than by one
                    // of the tag constants.
                    case "RegularSheet":

                        // 規定サイズ用紙
                        PrinterRegularSheetInfo regularSheetp = PrinterRegularSheetInfo.Read(reader);
                        // A null result is not added, so the list holds only parsed entries.
                        if (regularSheetp == null) break;
                        // Entries are kept in document order; repeated RegularSheet elements
                        // accumulate instead of overwriting each other.
                        item.mRegularSheets.Add(regularSheetp);

                        break;

                    // The default type is kept as text and converted only when TypeDefault is
                    // read, so an unrecognised value is not an error here and becomes
                    // SheetTypes.ImarkLabel at that point.
                    case TAG_TypeDefault:
                        item.mTypeDefault = reader.ReadElementContentAsString();
                        break;

                    // Likewise converted later by ToLabelSubType; an unrecognised value becomes
                    // LabelSubTypes.NotInUse.
                    case TAG_LabelSubTypeDefault:
                        item.mLabelSubTypeDefault = reader.ReadElementContentAsString();
                        break;

                    // Decimal elements use the xs:decimal format, which is culture-independent:
                    // "12.5" parses, while "12,5" or an empty element throws.
                    case TAG_HeightDefault:
                        item.mHeightDefault = reader.ReadElementContentAsDecimal();
                        break;

                    case TAG_SectionHeightDefault:
                        item.mSectionHeightDefault = reader.ReadElementContentAsDecimal();
                        break;

                    case TAG_WidthDefault:
                        item.mWidthDefault = reader.ReadElementContentAsDecimal();
                        break;

                    // The three gap defaults are read the same way and stay 0m when absent.
                    case TAG_VerticalLabelGapDefault:
                        item.mVerticalLabelGapDefault = reader.ReadElementContentAsDecimal();
                        break;

                    case TAG_LeftLabelGapDefault:
                        item.mLeftLabelGapDefault = reader.ReadElementContentAsDecimal();
                        break;

                    case TAG_RightLabelGapDefault:
                        item.mRightLabelGapDefault = reader.ReadElementContentAsDecimal();
                        break;

                    // An unknown element gets no special handling; Read moves to the next node
                    // only, so that element's children are visited by the loop in turn and any
                    // child with a known name is read as if it were a direct child.
                    default:
                        reader.Read();
                        break;
                }
            }
            // Consumes the closing Sheet tag so the caller's reader is left just after this block;
            // if the loop ended because the input ran out, no end tag is current and this call
            // throws XmlException.
            reader.ReadEndElement();

            // The returned instance is never modified again by this class, since every field
            // except the two public journal fields is private and has only a getter.
            return item;
        }

        /// <summary>
        /// 文字列をラベル種別に変換する。
        /// </summary>
        /// <param name="sheetTypeString">ラベル種別文字列</param>
        /// <returns>ラベル種別</returns>
        public static SheetTypes ToSheetType(string sheetTypeString)
        {
            // Maps a type name to its enum value by comparing it against each member's name in
            // turn; the first match wins.
            SheetTypes sheetType;
            // Enum ToString yields the member name, and string == compares ordinally and
            // case-sensitively, so "GapLabel" matches the next branch while "gaplabel" or a null
            // argument matches nothing and falls to the default.
            if (sheetTypeString == SheetTypes.ImarkLabel.ToString())
            {
                sheetType = SheetTypes.ImarkLabel;
            }
            else if (sheetTypeString == SheetTypes.GapLabel.ToString())
            {
                sheetType = SheetTypes.GapLabel;
            }
            else if (sheetTypeString == SheetTypes.CenterHoleTag.ToString())
            {
                sheetType = SheetTypes.CenterHoleTag;
            }
            else if (sheetTypeString == SheetTypes.SideHoleTag.ToString())
            {
                sheetType = SheetTypes.SideHoleTag;
            }
            else if (sheetTypeString == SheetTypes.RAngleTag.ToString())
            {
                sheetType = SheetTypes.RAngleTag;
            }
            else if (sheetTypeString == SheetTypes.ImarkTag.ToString())
            {
                sheetType = SheetTypes.ImarkTag;
            }
            else if (sheetTypeString == SheetTypes.SingleThreadTag.ToString())
            {
                sheetType = SheetTypes.SingleThreadTag;
            }
            else if (sheetTypeString == SheetTypes.SingleTag.ToString())
            {
                sheetType = SheetTypes.SingleTag;
            }
            else if (sheetTypeString == SheetTypes.TagNotSpecified.ToString())
            {
                sheetType = SheetTypes.TagNotSpecified;
            }
            else if (sheetTypeString == SheetTypes.JournalFeedBySize.ToString())
            {
                sheetType = SheetTypes.JournalFeedBySize;
            }
            else if (sheetTypeString == SheetTypes.JournalNoFeed.ToString())
            {
                sheetType = SheetTypes.JournalNoFeed;
            }
            else if (sheetTypeString == SheetTypes.JournalVariableSize.ToString())
            {
                sheetType = SheetTypes.JournalVariableSize;
            }
            else if (sheetTypeString == SheetTypes.VariableSizeJournalFeedBySize.ToString())
            {
                sheetType = SheetTypes.VariableSizeJournalFeedBySize;
            }
            else if (sheetTypeString == SheetTypes.JournalNotSpecified.ToString())
            {
                sheetType = SheetTypes.JournalNotSpecified;
            }
            else if (sheetTypeString == SheetTypes.IntermediateImarkDivided2.ToString())
            {
                sheetType = SheetTypes.IntermediateImarkDivided2;
            }
            else if (sheetTypeString == SheetTypes.IntermediateImarkDivided3.ToString())
            {
                sheetType = SheetTypes.IntermediateImarkDivided3;
            }
            else if (sheetTypeString == SheetTypes.IntermediateImarkDivided4.ToString())
            {
                sheetType = SheetTypes.IntermediateImarkDivided4;
            }
            else if (sheetTypeString == SheetTypes.NotSensorSize.ToString())
            {
                sheetType = SheetTypes.NotSensorSize;
            }
            else if (sheetTypeString == SheetTypes.NotSensorPos.ToString())
            {
                sheetType = SheetTypes.NotSensorPos;
            }
            else
            {
                // Because of this fallback the method never throws, and a caller cannot tell a
                // real "ImarkLabel" from a value that failed to match.
                sheetType = SheetTypes.ImarkLabel;
            }
            // Single exit point; sheetType is definitely assigned on every branch of the chain.
            return sheetType;
        }

        /// <summary>
        /// 文字列をラベルサブタイプに変換する。
        /// </summary>
        /// <param name="labelSubTypeString">ラベルサブタイプ文字列</param>
        /// <returns>ラベルサブタイプ</returns>
        public static LabelSubTypes ToLabelSubType(string labelSubTypeString)
        {
            // Same matching scheme as ToSheetType, applied to the label subtype names.
            LabelSubTypes labelSubType;
            // Ordinal, case-sensitive comparison with the enum member name; "NotInUse" maps to
            // itself here.
            if (labelSubTypeString == LabelSubTypes.NotInUse.ToString())
            {
                labelSubType = LabelSubTypes.NotInUse;
            }
            else if (labelSubTypeString == LabelSubTypes.NotSpecified.ToString())
            {
                labelSubType = LabelSubTypes.NotSpecified;
            }
            else if (labelSubTypeString == LabelSubTypes.BarlabeFixed.ToString())
            {
                labelSubType = LabelSubTypes.BarlabeFixed;
            }
            else if (labelSubTypeString == LabelSubTypes.BarlabeFree.ToString())
            {
                labelSubType = LabelSubTypes.BarlabeFree;
            }
            else if (labelSubTypeString == LabelSubTypes.PetitLapin.ToString())
            {
                labelSubType = LabelSubTypes.PetitLapin;
            }
            else
            {
                labelSubType = LabelSubTypes.NotInUse;
            }
            // Single exit point; the returned value is always one of the five members named above.
            return labelSubType;
        }
    }
}
