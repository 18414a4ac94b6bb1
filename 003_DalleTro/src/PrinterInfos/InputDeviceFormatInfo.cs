/*
 * Holds size limits and capability flags read from a Format element of an XML document. Read
 * creates an instance, so the constructor's defaults are set first. It then walks the Format
 * element's children and overwrites one field for each recognised tag, so any tag absent from the
 * XML keeps its default. The values are exposed only through get-only properties.
 * IsAvailablePrintHistory, IsAvailableConditionTable and OutputFormat compute their result instead
 * of returning a field as stored.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
  public class InputDeviceFormatInfo
  {
    /// <summary>
    /// Name of the element that Read locates and consumes; it is the only tag constant that is
    /// public, so other code can refer to the same name.
    /// </summary>
    public const string TAG_Format = "Format";

    /// <summary>
    /// Child element names matched by Read's switch; XML names are case-sensitive, so the text must
    /// match the tag exactly for the value to be picked up.
    /// </summary>
    private const string TAG_TotalSizeMax = "TotalSizeMax";
    private const string TAG_PrintFormatEntryMax = "PrintFormatEntryMax";
    private const string TAG_PrintFormatNoMax = "PrintFormatNoMax";
    private const string TAG_PresetFormatEntryMax = "PresetFormatEntryMax";
    private const string TAG_PresetFormatNoMax = "PresetFormatNoMax";
    private const string TAG_FormatNameLengthMax = "FormatNameLengthMax";
    private const string TAG_FormatNameLengthOutputLimitation = "FormatNameLengthOutputLimitation";
    private const string TAG_TaxRateMin = "TaxRateMin";
    private const string TAG_TaxRateMax = "TaxRateMax";
    private const string TAG_IsMultiTax = "IsMultiTax";
    private const string TAG_FieldCountMax = "FieldCountMax";
    private const string TAG_FieldNameLengthMax = "FieldNameLengthMax";
    private const string TAG_FieldNameLengthOutputLimitation = "FieldNameLengthOutputLimitation";
    private const string TAG_FieldLengthMax = "FieldLengthMax";
    private const string TAG_PrintHistoryFieldLengthMax = "PrintHistoryFieldLengthMax";
    private const string TAG_PrintHistoryItemLengthMax = "PrintHistoryItemLengthMax";
    private const string TAG_ConditionTableFieldLengthMax = "ConditionTableFieldLengthMax";
    private const string TAG_ConditionTableValueLengthMax = "ConditionTableValueLengthMax";
    private const string TAG_ConditionTableCharacterStringLengthMax = "ConditionTableCharacterStringLengthMax";
    private const string TAG_ConnectionToPeripheralUse = "ConnectionToPeripheralUse";
    private const string TAG_BaseDateCangedRangeCheck = "BaseDateCangedRangeCheck";
    private const string TAG_MediaDisplaySupport = "MediaDisplaySupport";
    private const string TAG_JoinUserDefinitionSupport = "JoinUserDefinitionSupport";
    private const string TAG_EnableBarCodeunEnteredPermission = "EnableBarCodeunEnteredPermission";
    private const string TAG_IsAvailableGroupOutput = "IsAvailableGroupOutput";
    private const string TAG_EnableMasterEdit = "EnableMasterEdit";
    private const string TAG_EnableMasterEditOnthePrintingTerminal = "EnableMasterEditOnthePrintingTerminal";
    private const string TAG_EnablePrinterSelectedManu = "EnablePrinterSelectedMenu";
    private const string TAG_EnableDateTimeFieldDisplayOption = "EnableDateTimeFieldDisplayOption";
    private const string TAG_EnableLineFeedTypeCharacterWrap = "EnableLineFeedTypeCharacterWrap";
    private const string TAG_EnableReduceWidthText = "EnableReduceWidthText";
    private const string TAG_EnableSaveInputValue = "EnableSaveInputValue";
    private const string TAG_EnableSaveSelectedLayout = "EnableSaveSelectedLayout";
    private const string TAG_EnableCheckPass = "EnableCheckPass";
    private const string TAG_EnableSearchByMultipleKeywords = "EnableSearchByMultipleKeywords";
    private const string TAG_ExpandedParameterUse = "ExpandedParameterUse";
    private const string TAG_JoinUserDefinitionMinMaxSupport = "JoinUserDefinitionMinMaxSupport";
    private const string TAG_JoinUserDefinitionCalculationSupport = "JoinUserDefinitionCalculationSupport";
    private const string TAG_ScalableFontHeightMagnificationIsOne = "ScalableFontHeightMagnificationIsOne";
    private const string TAG_CharacterWrapLineFeedPitchEqualsPzLineFeedPitch = "CharacterWrapLineFeedPitchEqualsPzLineFeedPitch";
    private const string TAG_EnabledSetPrint = "EnabledSetPrint";
    private const string TAG_SetPrintMinCount = "SetPrintMinCount";
    private const string TAG_SetPrintMaxCount = "SetPrintMaxCount";
    private const string TAG_EnableHeedAndTailLabel = "EnableHeedAndTailLabel";
    private const string TAG_EnablePrintQuantityEditMenu = "EnablePrintQuantityEditMenu";
    private const string TAG_EnableSearchBarcodeSetReferField = "EnableSearchBarcodeSetReferField";
    private const string TAG_OutputFormat = "OutputFormat";

    /// <summary>
    /// Backing fields, assigned only in the constructor and in Read; mTotalSizeMax is 64-bit, the
    /// tax rates are float, and the rest are int, bool or string.
    /// </summary>
    private Int64 mTotalSizeMax;
    private int mPrintFormatEntryMax;
    private int mPrintFormatNoMax;
    private int mPresetFormatEntryMax;
    private int mPresetFormatNoMax;
    private int mFormatNameLengthMax;
    private bool mFormatNameLengthOutputLimitation;
    private float mTaxRateMin;
    private float mTaxRateMax;
    private bool mIsMultiTax;
    private int mFieldCountMax;
    private int mFieldNameLengthMax;
    private bool mFieldNameLengthOutputLimitation;
    private int mFieldLengthMax;
    private int mPrintHistoryFieldLengthMax;
    private int mPrintHistoryItemLengthMax;
    private int mConditionTableFieldLengthMax;
    private int mConditionTableValueLengthMax;
    private int mConditionTableCharacterStringLengthMax;
    private bool mConnectionToPeripheralUse;
    private bool mBaseDateCangedRangeCheck;
    private bool mMediaDisplaySupport;
    private bool mJoinUserDefinitionSupport;
    private bool mEnableBarCodeunEnteredPermission;
    private bool mIsAvailableGroupOutput;
    private bool mEnableMasterEdit;
    private bool mEnableMasterEditOnthePrintingTerminal;
    private bool mEnablePrinterSelectedMenu;
    private bool mEnableDateTimeFieldDisplayOption;
    private bool mEnableLineFeedTypeCharacterWrap;
    private bool mEnableReduceWidthText;
    private bool mEnableSaveInputValue;
    private bool mEnableSaveSelectedLayout;
    private bool mEnableCheckPass;
    private bool mEnableSearchByMultipleKeywords;
    private bool mExpandedParameterUse;
    private bool mJoinUserDefinitionMinMaxSupport;
    private bool mJoinUserDefinitionCalculationSupport;
    private bool mScalableFontHeightMagnificationIsOne;
    private bool mCharacterWrapLineFeedPitchEqualsPzLineFeedPitch;
    private bool mEnabledSetPrint;
    private int mSetPrintMinCount;
    private int mSetPrintMaxCount;
    private bool mEnableHeedAndTailLabel;
    private bool mEnablePrintQuantityEditMenu;
    private bool mEnableSearchBarcodeSetReferField;
    /// <summary>
    /// Raw text of the OutputFormat element, kept as a string and interpreted only when the
    /// OutputFormat property is read.
    /// </summary>
    private string mOutputFormat;

    /// <summary>
    /// Defaults that remain when the XML omits a tag: three flags start true and every other flag
    /// false, the set-print counts start at 2 and 4, and numeric fields not assigned here stay at
    /// 0.
    /// </summary>
    public InputDeviceFormatInfo()
    {
      mFormatNameLengthOutputLimitation = true;
      mIsMultiTax = true;
      mFieldNameLengthOutputLimitation = true;
      mConnectionToPeripheralUse = false;
      mBaseDateCangedRangeCheck = false;
      mMediaDisplaySupport = false;
      mJoinUserDefinitionSupport = false;
      mEnableBarCodeunEnteredPermission = false;
      mIsAvailableGroupOutput = false;
      mEnableMasterEdit = false;
      mEnableMasterEditOnthePrintingTerminal = false;
      mEnablePrinterSelectedMenu = false;
      mEnableDateTimeFieldDisplayOption = false;
      mEnableLineFeedTypeCharacterWrap = false;
      mEnableReduceWidthText = false;
      mEnableSaveInputValue = false;
      mEnableSaveSelectedLayout = false;
      mEnableCheckPass = false;
      mEnableSearchByMultipleKeywords = false;
      mExpandedParameterUse = false;
      mJoinUserDefinitionMinMaxSupport = false;
      mJoinUserDefinitionCalculationSupport = false;
      mScalableFontHeightMagnificationIsOne = false;
      mCharacterWrapLineFeedPitchEqualsPzLineFeedPitch = false;
      mEnabledSetPrint = false;
      mSetPrintMinCount = 2;
      mSetPrintMaxCount = 4;
      mEnableHeedAndTailLabel = false;
      mEnablePrintQuantityEditMenu = false;
      mEnableSearchBarcodeSetReferField = false;
      // An empty string matches no enum member name, so OutputFormat reports Binary until Read
      // stores other text.
      mOutputFormat = string.Empty;
    }

    /// <summary>
    /// The only limit kept as Int64, so it can hold values beyond int range; it is 0 when the XML
    /// has no TotalSizeMax tag.
    /// </summary>
    public Int64 TotalSizeMax
    {
      get
      {
        return mTotalSizeMax;
      }
    }

    public int PrintFormatEntryMax
    {
      get
      {
        return mPrintFormatEntryMax;
      }
    }

    public int PrintFormatNoMax
    {
      get
      {
        return mPrintFormatNoMax;
      }
    }

    public int PresetFormatEntryMax
    {
      get
      {
        return mPresetFormatEntryMax;
      }
    }

    public int PresetFormatNoMax
    {
      get
      {
        return mPresetFormatNoMax;
      }
    }

    public int FormatNameLengthMax
    {
      get
      {
        return mFormatNameLengthMax;
      }
    }

    /// <summary>
    /// Defaults to true, so an XML without this tag behaves as though the limitation were set.
    /// </summary>
    public bool FormatNameLengthOutputLimitation
    {
      get
      {
        return mFormatNameLengthOutputLimitation;
      }
    }

    /// <summary>
    /// Parsed as a float; when both tax tags are missing, TaxRateMin and TaxRateMax are each 0.
    /// </summary>
    public float TaxRateMin
    {
      get
      {
        return mTaxRateMin;
      }
    }

    public float TaxRateMax
    {
      get
      {
        return mTaxRateMax;
      }
    }

    public bool IsMultiTax
    {
      get
      {
        return mIsMultiTax;
      }
    }

    public int FieldCountMax
    {
      get
      {
        return mFieldCountMax;
      }
    }

    public int FieldNameLengthMax
    {
      get
      {
        return mFieldNameLengthMax;
      }
    }

    /// <summary>
    /// Like FormatNameLengthOutputLimitation, this starts true rather than false when the tag is
    /// absent.
    /// </summary>
    public bool FieldNameLengthOutputLimitation
    {
      get
      {
        return mFieldNameLengthOutputLimitation;
      }
    }

    public int FieldLengthMax
    {
      get
      {
        return mFieldLengthMax;
      }
    }

    public int PrintHistoryFieldLengthMax
    {
      get
      {
        return mPrintHistoryFieldLengthMax;
      }
    }

    public int PrintHistoryItemLengthMax
    {
      get
      {
        return mPrintHistoryItemLengthMax;
      }
    }

    /// <summary>
    /// True only when PrintHistoryFieldLengthMax is positive. For example, 40 gives true, while 0
    /// (the default when the tag is missing) or a negative number gives false.
    /// PrintHistoryItemLengthMax plays no part.
    /// </summary>
    public bool IsAvailablePrintHistory
    {
      get{
        return (0 < mPrintHistoryFieldLengthMax);
      }
    }

    public int ConditionTableFieldLengthMax
    {
      get
      {
        return mConditionTableFieldLengthMax;
      }
    }

    /// <summary>
    /// Same positive test as IsAvailablePrintHistory, applied to ConditionTableFieldLengthMax; the
    /// value and character-string limits do not affect it.
    /// </summary>
    public bool IsAvailableConditionTable
    {
      get
      {
        return (0 < mConditionTableFieldLengthMax);
      }
    }

    public int ConditionTableValueLengthMax
    {
      get
      {
        return mConditionTableValueLengthMax;
      }
    }

    public int ConditionTableCharacterStringLengthMax
    {
      get
      {
        return mConditionTableCharacterStringLengthMax;
      }
    }

    public bool ConnectionToPeripheralUse
    {
      get
      {
        return mConnectionToPeripheralUse;
      }
    }

    //外部入力機器対応 フォーマット基準日付別足し単位 範囲チェック対象.
    public bool BaseDateCangedRangeCheck
    {
      get
      {
        return mBaseDateCangedRangeCheck;
      }
    }

    //プレビュー：メディア表示対応..
    public bool MediaDisplaySupport
    {
      get
      {
        return mMediaDisplaySupport;
      }
    }

    public bool EnableBarCodeunEnteredPermission
    {
      get
      {
        return mEnableBarCodeunEnteredPermission;
      }
    }

    public bool IsAvailableGroupOutput
    {
      get
      {
        return mIsAvailableGroupOutput;
      }
    }

    public bool JoinUserDefinitionSupport
    {
      get
      {
        return mJoinUserDefinitionSupport;
      }
    }

    /// <summary>
    /// マスター編集機能設定の有効/無効
    /// </summary>
    public bool EnableMasterEdit
    {
      get
      {
        return mEnableMasterEdit;
      }
    }

    /// <summary>
    /// 印字端末上でのマスター編集機能の有効/無効
    /// </summary>
    public bool EnableMasterEditOnthePrintingTerminal
    {
      get
      {
        return mEnableMasterEditOnthePrintingTerminal;
      }
    }

    /// <summary>
    /// プリンタセレクトメニューのアイテム
    /// </summary>
    public bool EnablePrinterSelectedMenu
    {
      get
      {
        return mEnablePrinterSelectedMenu;
      }
    }

    /// <summary>
    /// 日付／時刻項目の表示形式の変更　対応の有無.
    /// </summary>
    public bool EnableDateTimeFieldDisplayOption
    {
      get
      {
        return mEnableDateTimeFieldDisplayOption;
      }
    }

    /// <summary>
    /// 改行コードの動作変更　対応の有無.
    /// </summary>
    public bool EnableLineFeedTypeCharacterWrap
    {
      get
      {
        return mEnableLineFeedTypeCharacterWrap;
      }
    }

    /// <summary>
    /// 文字縮小フラグ対応の有無.
    /// </summary>
    public bool EnableReduceWidthText
    {
      get
      {
        return mEnableReduceWidthText;
      }
    }

    /// <summary>
    /// 入力した値の保存対応の有無.
    /// </summary>
    public bool EnableSaveInputValue
    {
      get
      {
        return mEnableSaveInputValue;
      }
    }

    /// <summary>
    /// 選択したレイアウトの保存対応の有無..
    /// </summary>
    public bool EnableSaveSelectedLayout
    {
      get
      {
        return mEnableSaveSelectedLayout;
      }
    }

    /// <summary>
    /// 印字成功 失敗応答対応の有無.
    /// </summary>
    public bool EnableCheckPass
    {
      get
      {
        return mEnableCheckPass;
      }
    }

    /// <summary>
    /// AND検索対応有無.
    /// </summary>
    public bool EnableSearchByMultipleKeywords
    {
      get
      {
        return mEnableSearchByMultipleKeywords;
      }
    }

    /// <summary>
    /// 拡張パラメータ利用可否.
    /// </summary>
    public bool ExpandedParameterUse
    {
      get
      {
        return mExpandedParameterUse;
      }
    }

    /// <summary>
    /// 差し込みユーザ定義 上限下限チェック利用可否.
    /// </summary>
    public bool JoinUserDefinitionMinMaxSupport
    {
      get
      {
        return mJoinUserDefinitionMinMaxSupport;
      }
    }

    /// <summary>
    /// 差し込みユーザ定義 計算利用可否.
    /// </summary>
    public bool JoinUserDefinitionCalculationSupport
    {
      get
      {
        return mJoinUserDefinitionCalculationSupport;
      }
    }

    /// <summary>
    /// 文字列項目スケーラブルフォント高さ倍率が1であるか.
    /// </summary>
    public bool ScalableFontHeightMagnificationIsOne
    {
      get
      {
        return mScalableFontHeightMagnificationIsOne;
      }
    }

    /// <summary>
    /// 文字送り方式が「改行入力文字送り」のときの改行ピッチがPz改行ピッチと連動しているか.
    /// </summary>
    public bool CharacterWrapLineFeedPitchEqualsPzLineFeedPitch
    {
      get
      {
        return mCharacterWrapLineFeedPitchEqualsPzLineFeedPitch;
      }
    }

    /// <summary>
    /// セット印字機能対応の有無.
    /// </summary>
    public bool EnabledSetPrint
    {
      // Read independently of SetPrintMinCount and SetPrintMaxCount; those two keep their own
      // values whatever this flag holds.
      get
      {
        return mEnabledSetPrint;
      }
    }

    /// <summary>
    /// セット印字指定枚数最小値.
    /// </summary>
    public int SetPrintMinCount
    {
      // 2 when the XML has no SetPrintMinCount tag, paired with a default maximum of 4.
      get
      {
        return mSetPrintMinCount;
      }
    }

    /// <summary>
    /// セット印字指定枚数最大値.
    /// </summary>
    public int SetPrintMaxCount
    {
      get
      {
        return mSetPrintMaxCount;
      }
    }

    /// <summary>
    /// 前後ラベルの編集機能対応の有無.
    /// </summary>
    public bool EnableHeedAndTailLabel
    {
      get
      {
        return mEnableHeedAndTailLabel;
      }
    }

    /// <summary>
    /// 印字枚数編集機能対応の有無.
    /// </summary>
    public bool EnablePrintQuantityEditMenu
    {
      get
      {
        return mEnablePrintQuantityEditMenu;
      }
    }

    /// <summary>
    /// バーコードセット検索参照フィールド対応の有無.
    /// </summary>
    public bool EnableSearchBarcodeSetReferField
    {
      get
      {
        return mEnableSearchBarcodeSetReferField;
      }
    }

    /// <summary>
    /// 本体から指定できる読取りフォーマット.
    /// </summary>
    public CommandOutputFormatTypes OutputFormat
    {
      // Compares the stored text with the enum member names using case-sensitive string equality.
      // "Xml" gives Xml, while "xml", "XML", an empty string or any other text falls through to
      // Binary, as does "Binary" itself.
      get
      {
        if (mOutputFormat == CommandOutputFormatTypes.Binary.ToString())
        {
          return CommandOutputFormatTypes.Binary;
        }

        if (mOutputFormat == CommandOutputFormatTypes.Xml.ToString())
        {
          return CommandOutputFormatTypes.Xml;
        }

        // 解析不能なら Binaryを返す
        return CommandOutputFormatTypes.Binary;
      }
    }

    /// <summary>
    /// Expects the reader at or above a Format element and leaves it just past the matching end
    /// tag; a missing Format element or an unconvertible value surfaces as an XmlException from the
    /// reader calls.
    /// </summary>
    public static InputDeviceFormatInfo Read(XmlReader reader)
    {
      InputDeviceFormatInfo ret = new InputDeviceFormatInfo();

      // Searches only below the current node for the first Format start tag, so a Format that is a
      // sibling or ancestor of the current node is not found.
      if (!reader.IsStartElement(TAG_Format))
      {
        reader.ReadToDescendant(TAG_Format);
      }

      // Throws XmlException unless the reader is now on a Format start tag; otherwise consumes
      // that tag so the loop starts at its first child node.
      reader.ReadStartElement(TAG_Format);
      // Runs until the matching </Format> or end of input; every branch below moves the reader
      // forward, which is what keeps the loop from spinning on one node.
      while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_Format) && !reader.EOF)
      {
        // Whitespace, comments, text and end tags of entered elements are stepped over one node at
        // a time.
        if (reader.NodeType != XmlNodeType.Element)
        {
          reader.Read();
          continue;
        }

        // Each ReadElementContentAs call reads the element's text, converts it with XML Schema
        // rules and moves past its end tag, so no extra Read follows. Booleans accept only true,
        // false, 1 or 0, so a capitalised True is rejected. Floats use '.' as the decimal
        // separator under any culture. Text that fails to convert throws XmlException, and a tag
        // repeated in the XML overwrites the earlier value.
        switch (reader.Name)
        {
          // Read as a long to match the Int64 field, so a value above int range is accepted here.
          case TAG_TotalSizeMax:
            ret.mTotalSizeMax = reader.ReadElementContentAsLong();
            break;
          case TAG_PrintFormatEntryMax:
            ret.mPrintFormatEntryMax = reader.ReadElementContentAsInt();
            break;
          case TAG_PrintFormatNoMax:
            ret.mPrintFormatNoMax = reader.ReadElementContentAsInt();
            break;
          case TAG_PresetFormatEntryMax:
            ret.mPresetFormatEntryMax = reader.ReadElementContentAsInt();
            break;
          case TAG_PresetFormatNoMax:
            ret.mPresetFormatNoMax = reader.ReadElementContentAsInt();
            break;
          case TAG_FormatNameLengthMax:
            ret.mFormatNameLengthMax = reader.ReadElementContentAsInt();
            break;
          case TAG_FormatNameLengthOutputLimitation:
            ret.mFormatNameLengthOutputLimitation = reader.ReadElementContentAsBoolean();
            break;
          // For example, <TaxRateMin>8.5</TaxRateMin> gives 8.5f regardless of the machine's
          // culture.
          case TAG_TaxRateMin:
            ret.mTaxRateMin = reader.ReadElementContentAsFloat();
            break;
          case TAG_TaxRateMax:
            ret.mTaxRateMax = reader.ReadElementContentAsFloat();
            break;
          case TAG_IsMultiTax:
            ret.mIsMultiTax = reader.ReadElementContentAsBoolean();
            break;
          case TAG_FieldCountMax:
            ret.mFieldCountMax = reader.ReadElementContentAsInt();
            break;
          case TAG_FieldNameLengthMax:
            ret.mFieldNameLengthMax = reader.ReadElementContentAsInt();
            break;
          case TAG_FieldNameLengthOutputLimitation:
            ret.mFieldNameLengthOutputLimitation = reader.ReadElementContentAsBoolean();
            break;
          case TAG_FieldLengthMax:
            ret.mFieldLengthMax = reader.ReadElementContentAsInt();
            break;
          case TAG_PrintHistoryFieldLengthMax:
            ret.mPrintHistoryFieldLengthMax = reader.ReadElementContentAsInt();
            break;
          case TAG_PrintHistoryItemLengthMax:
            ret.mPrintHistoryItemLengthMax = reader.ReadElementContentAsInt();
            break;
          case TAG_ConditionTableFieldLengthMax:
            ret.mConditionTableFieldLengthMax = reader.ReadElementContentAsInt();
            break;
          case TAG_ConditionTableValueLengthMax:
            ret.mConditionTableValueLengthMax = reader.ReadElementContentAsInt();
            break;
          case TAG_ConditionTableCharacterStringLengthMax:
            ret.mConditionTableCharacterStringLengthMax = reader.ReadElementContentAsInt();
            break;
          case TAG_ConnectionToPeripheralUse:
            ret.mConnectionToPeripheralUse = reader.ReadElementContentAsBoolean();
            break;
          case TAG_BaseDateCangedRangeCheck:
            ret.mBaseDateCangedRangeCheck = reader.ReadElementContentAsBoolean();
            break;
          case TAG_MediaDisplaySupport:
            ret.mMediaDisplaySupport = reader.ReadElementContentAsBoolean();
            break;
          case TAG_JoinUserDefinitionSupport:
            ret.mJoinUserDefinitionSupport = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableBarCodeunEnteredPermission:
            ret.mEnableBarCodeunEnteredPermission = reader.ReadElementContentAsBoolean();
            break;
          case TAG_IsAvailableGroupOutput:
            ret.mIsAvailableGroupOutput = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableMasterEdit:
            ret.mEnableMasterEdit = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableMasterEditOnthePrintingTerminal:
            ret.mEnableMasterEditOnthePrintingTerminal = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnablePrinterSelectedManu:
            ret.mEnablePrinterSelectedMenu = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableDateTimeFieldDisplayOption:
            ret.mEnableDateTimeFieldDisplayOption = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableLineFeedTypeCharacterWrap:
            ret.mEnableLineFeedTypeCharacterWrap = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableReduceWidthText:
            ret.mEnableReduceWidthText = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableSaveInputValue:
            ret.mEnableSaveInputValue = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableSaveSelectedLayout:
            ret.mEnableSaveSelectedLayout = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableCheckPass:
            ret.mEnableCheckPass = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableSearchByMultipleKeywords:
            ret.mEnableSearchByMultipleKeywords = reader.ReadElementContentAsBoolean();
            break;
          case TAG_ExpandedParameterUse:
            ret.mExpandedParameterUse = reader.ReadElementContentAsBoolean();
            break;
          case TAG_JoinUserDefinitionMinMaxSupport:
            ret.mJoinUserDefinitionMinMaxSupport = reader.ReadElementContentAsBoolean();
            break;
          case TAG_JoinUserDefinitionCalculationSupport:
            ret.mJoinUserDefinitionCalculationSupport = reader.ReadElementContentAsBoolean();
            break;
          case TAG_ScalableFontHeightMagnificationIsOne:
            ret.mScalableFontHeightMagnificationIsOne = reader.ReadElementContentAsBoolean();
            break;
          case TAG_CharacterWrapLineFeedPitchEqualsPzLineFeedPitch:
            ret.mCharacterWrapLineFeedPitchEqualsPzLineFeedPitch = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnabledSetPrint:
            ret.mEnabledSetPrint = reader.ReadElementContentAsBoolean();
            break;
          case TAG_SetPrintMinCount:
            ret.mSetPrintMinCount = reader.ReadElementContentAsInt();
            break;
          case TAG_SetPrintMaxCount:
            ret.mSetPrintMaxCount = reader.ReadElementContentAsInt();
            break;
          case TAG_EnableHeedAndTailLabel:
            ret.mEnableHeedAndTailLabel = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnablePrintQuantityEditMenu:
            ret.mEnablePrintQuantityEditMenu = reader.ReadElementContentAsBoolean();
            break;
          case TAG_EnableSearchBarcodeSetReferField:
            ret.mEnableSearchBarcodeSetReferField = reader.ReadElementContentAsBoolean();
            break;
          // Stored as raw text without checking it against the enum, so an unknown value is
          // accepted here and later reported as Binary by the property.
          case TAG_OutputFormat:
            ret.mOutputFormat = reader.ReadElementContentAsString();
            break;
          // An unrecognised element is entered rather than skipped. Read moves to its first child,
          // or past it when it is empty, so its children pass through this same switch. A known
          // tag nested inside it would still be assigned.
          default:
            reader.Read();
            break;
        }
      }
      // Consumes </Format>; if the loop stopped at end of input instead, the reader is not on an
      // end tag and this throws XmlException.
      reader.ReadEndElement();

      return ret;
    }
  }
}
