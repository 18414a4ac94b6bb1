using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using DalleTro.Edit;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
  /// <summary>
  /// ラベルのフィールド情報の基本クラスを表します。
  /// </summary>
  [Serializable]
  [TypeConverter(typeof(LayoutItemDateTimeConverter))]
  public class LayoutItemDateTime : LayoutItemField
  {
    /// <summary>
    /// Lazily built cache of the fourteen date/time part sub-items. SubItemDateTimeParts creates it
    /// only while AllowToRefer holds. It is not serialized, and Clone sets it to null on the copy
    /// so the copy builds parts that point at itself and not at the original item.
    /// </summary>
    [NonSerialized]
    private LayoutItemDateTimePart[] mSubItemDateTimeParts;

    /// <summary>
    /// Cached additional-value sub-item. SubItemDateTimeAdditionalValue creates or discards it on
    /// every read, depending on DataType, AllowToAdd, AllowSeparatelyPrinting and AllowToRefer. Not
    /// serialized, and cleared on clones.
    /// </summary>
    [NonSerialized]
    private LayoutItemDateTimeAdditionalValue mSubItemDateTimeAdditionalValue = null;

    /// <summary>
    /// Becomes true, and clears the reference flag, whenever the DataSet getter sees an active data
    /// set on a non-Reference item. DataSetForGui reports it when both add-value sources are off,
    /// so the GUI keeps showing the source that was chosen last.
    /// </summary>
    private bool mPreviousDataSet;

    /// <summary>
    /// Counterpart of mPreviousDataSet for the field-reference source. The AddValueFieldReference
    /// getter writes it. AddValueReferenceForGui's setter reads it to decide which source to
    /// restore, and AddValueFieldReferenceForGui reports it while both sources are off.
    /// </summary>
    private bool mPreviousAddValueFieldReference;

    /// <summary>
    /// Separate-printing mode held on this object, not in the file record. SeparatelyPrinting
    /// reports it only while AllowSeparatelyPrinting is true, and writes it through SetFieldValue
    /// by the literal name "mSeparetelyPrinting", so that string must match this field's name.
    /// </summary>
    private SeparatelyPrintingTypes mSeparetelyPrinting;

    /// <summary>
    /// Records that RealTimeData was set explicitly on this instance. While
    /// ProjectFinder.SuspectedRealTimeDataOFF is true, the RealTimeData getter reports false and
    /// the setter treats the old value as false until this flag becomes true. Being non-serialized,
    /// it starts false again after deserialization.
    /// </summary>
    [NonSerialized]
    private bool mIsChangeRealTimeData = false;

    /// <summary>
    /// 指定したレイアウト情報に対するラベルのフィールド情報の新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="layoutFinder">フィールドが所属するレイアウト情報。</param>
    public LayoutItemDateTime(LayoutItemFinder layoutFinder)
      : base(layoutFinder)
    {
      // A new item starts with separate printing Off; the stored mode is only reported once
      // AllowSeparatelyPrinting is true.
      mSeparetelyPrinting = SeparatelyPrintingTypes.Off;

      PrinterInfo printerInfo = PrinterInfo;
      InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
      // On a device without date/time input support, the new item becomes a Text item. DataType is
      // assigned directly on the file record, not through SetFieldValue, so it is part of the
      // initial state before any transaction is opened here.
      if (inputDeviceInfo != null && !inputDeviceInfo.DateTimeItemInfo.IsAvailableDataTypeInput)
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)FileItem;
        fileItemDateTime.DataType = DataTypes.Text;
      }
      // Order matters. Fonts are set first. InitializeDateTimeFormat then picks the device's first
      // standard formats. InitializeAddValue then stores AddValueMin, which is read from the
      // interval already in the file record.
      InitPrinterFont(printerInfo.DefaultFontInfo, printerInfo.InitialSelectFontInfo, printerInfo.BasicInfo);
      InitializeDateTimeFormat();
      InitializeAddValue();
    }

    /// <summary>
    /// 指定したレイアウト情報に対するラベルのフィールド情報の新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="fileItemDateTime">インスタンスに表される日時項目のファイル情報。</param>
    /// <param name="layoutFinder">フィールドが配置されるレイアウト情報。</param>
    public LayoutItemDateTime(LayoutFileItemDateTime fileItemDateTime, LayoutItemFinder layoutFinder)
      : base(fileItemDateTime, layoutFinder)
    {
      // Building from an existing file record skips the device checks and format initialisation,
      // so the loaded settings stay as they are; only the separate-printing mode held on this
      // object is reset.
      mSeparetelyPrinting = SeparatelyPrintingTypes.Off;
    }

    /// <summary>
    /// 現在のインスタンスの複製を作成します。
    /// </summary>
    /// <returns>複製された LayoutItemDateTime オブジェクト。</returns>
    public override Object Clone()
    {
      // Whatever base.Clone leaves in the cached sub-item fields is cleared right after. The copy
      // then rebuilds its own parts and additional-value item on first access, and those are
      // constructed with a reference to the item that owns them.
      LayoutItemDateTime layoutItemDateTime = (LayoutItemDateTime)base.Clone();

      layoutItemDateTime.mSubItemDateTimeParts = null;
      layoutItemDateTime.mSubItemDateTimeAdditionalValue = null;

      return layoutItemDateTime;
    }

    /// <summary>
    /// 名称の初期値を取得します。
    /// </summary>
    public override string DefaultName
    {
      get
      {
        return DisplayString.DefaultDateTimeName;
      }
    }

    /// <summary>
    /// 入力項目かどうかを取得します。
    /// </summary>
    public override bool IsInputItem
    {
      get
      {
        // Only the Input data type can be an input item, and only when the value is shown before
        // printing or the add value is typed in. Text, Reference and every other type return
        // false.
        switch (DataType)
        {
          case DataTypes.Input:
            return DisplayBeforePrinting || InputAddValue;
          default:
            return false;
        }
      }
    }

    /// <summary>
    /// 可変長かどうかを取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override bool VariableLength
    {
      // Hidden from the property grid; reads and writes still go straight to the base property.
      get
      {
        return base.VariableLength;
      }
      set
      {
        base.VariableLength = value;
      }
    }

    /// <summary>
    /// データ設定の有効・無効を判定する値を取得します。
    /// </summary>
    public override bool IsEnabledVariableLength
    {
      get
      {
        // Variable length never applies to date/time items, whatever the stored flag says.
        return false;
      }
    }

    /// <summary>
    /// フィールド名称の全角および半角文字を含む論理長を取得します。
    /// </summary>
    public override int Length
    {
      get
      {
        // Byte length of the rendered text in the item's Encoding. Without a referenced field it
        // starts from Format. For a Text item with no defined area it renders the value once in
        // Design mode and measures that instead, keeping the format string when editing reports an
        // error. For example, a single-byte 10-character result gives 10. A referencing item
        // reports the referenced field's Length.
        LayoutItemField referenceField = ReferenceField;
        if (referenceField == null)
        {
          string editString = Format;

          if (DataType == DalleTro.Files.DataTypes.Text && !IsAreaDefined)
          {
            EditField editField = EditDateTime.GetEditResult(this, LayoutItem.EditMode.Design, 1);
            if (editField.Result != EditField.EditResultType.Error)
            {
              editString = editField.Text;
            }
          }
          return Encoding.GetByteCount(editString);
        }
        return referenceField.Length;
      }
      set
      {
        // Writes go to the base, but the getter above always computes the length, so a stored
        // length never changes what is read back.
        base.Length = value;
      }
    }

    /// <summary>
    /// データ設定されたときの文字列Nの最大論理長を取得します。
    /// </summary>
    public override int DataSetLength
    {
      get
      {
        // Number of digits in the largest allowed add value: AddValueMax of 9, 99 or 999 gives 1,
        // 2 or 3. It is 0 while adding is off, because no data-set value is used then.
        if (AllowToAdd)
        {
          string change = AddValueMax.ToString(CultureInfo.InvariantCulture);
          return change.Length;
        }
        return 0;
      }
    }

    /// <summary>
    /// 文字列長の有効・無効を判定する値を取得します。
    /// </summary>
    public override bool IsEnabledLength
    {
      get
      {
        // The length cannot be edited because it is always derived from the format; see Length.
        return false;
      }
    }

    /// <summary>
    /// Format2プロパティ値の文字列長を取得します。（Format2プロパティが設定されているときのみ利用可能）
    /// </summary>
    [Browsable(false)]
    public int Format2Length
    {
      get
      {
        // Counts bytes of Format2 in the item's encoding, so the era name, trimmed and padded to 4
        // bytes inside Format2, is included.
        int length = Encoding.GetByteCount(Format2);
        return length;
      }
    }

    /// <summary>
    /// 文字印字の方向を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override bool FontVertical
    {
      get
      {
        // Vertical printing is never reported for date/time items. The setter still forwards to
        // the base, so the stored flag can differ from the value read here.
        return false;
      }
      set
      {
        base.FontVertical = value;
      }
    }

    /// <summary>
    /// 文字印字方向の有効・無効を判定する値を取得します。
    /// </summary>
    public override bool IsEnabledFontVertical
    {
      get
      {
        // Locks the vertical-printing row in every case, matching the getter that always reports
        // false.
        return false;
      }
    }

    /// <summary>
    /// データ設定の有効・無効を判定値する値を取得します。
    /// </summary>
    public override bool IsEnabledDataSet
    {
      get
      {
        // A data set needs adding to be on. In a preset layout a Text item is refused; in every
        // other case the base class decides.
        if (AllowToAdd)
        {
          if (LayoutFinder?.IsPresetLayout == true)
          {
            if (DataType == DataTypes.Text)
            {
              return false;
            }
            else
            {
              return base.IsEnabledDataSet;
            }
          }
          else
          {
            return base.IsEnabledDataSet;
          }
        }
        return false;
      }
    }

    /// <summary>
    /// このラベル要素のデータ取得方法を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.DefaultValue(DalleTro.Files.DataTypes.Input)]
    public override DalleTro.Files.DataTypes DataType
    {
      get
      {
        // Passes through to the base; the DefaultValue attribute marks Input as the type the
        // property grid treats as default.
        return base.DataType;
      }
      set
      {
        base.DataType = value;
      }
    }

    /// <summary>
    /// データ取得方法「バイナリ」が有効かどうかをチェックします。
    /// </summary>
    /// <exception cref="System.InvalidOperationException">データ取得方法「バイナリ」が無効です。</exception>
    public override void CheckEnabledDataTypeBinaryData()
    {
      // Binary, special-character and joined data types are never valid for date/time items, so
      // these three checks throw unconditionally.
      throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
    }

    /// <summary>
    /// データ取得方法「特殊文字」が有効かどうかをチェックします。
    /// </summary>
    /// <exception cref="System.InvalidOperationException">データ取得方法「特殊文字」が無効です。</exception>
    public override void CheckEnabledDataTypeExChar()
    {
      // Refused unconditionally, like the binary type.
      throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
    }

    /// <summary>
    /// データ取得方法「入力」が有効かどうかをチェックします。
    /// </summary>
    /// <exception cref="System.InvalidOperationException">データ取得方法「入力」が無効です。</exception>
    public override void CheckEnabledDataTypeInput()
    {
      // Input is refused when the device reports no date/time input support. Otherwise the base
      // class applies its own checks. Without device info only the base checks run.
      InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
      if (inputDeviceInfo != null && !inputDeviceInfo.DateTimeItemInfo.IsAvailableDataTypeInput)
      {
        throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
      }
      base.CheckEnabledDataTypeInput();
    }

    /// <summary>
    /// データ取得方法「結合」が有効かどうかをチェックします。
    /// </summary>
    /// <exception cref="System.InvalidOperationException">データ取得方法「結合」が無効です。</exception>
    public override void CheckEnabledDataTypeJoined()
    {
      // Refused unconditionally; the Join1 to Join30 setters below ignore writes as well.
      throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
    }

    /// <summary>
    /// データ取得方法「参照」が有効かどうかをチェックします。
    /// </summary>
    /// <exception cref="System.InvalidOperationException">データ取得方法「参照」が無効です。</exception>
    public override void CheckEnabledDataTypeReference()
    {
      // The same device gate as for Input, this time using the device's reference-support flag for
      // date/time items.
      InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
      if (inputDeviceInfo != null && !inputDeviceInfo.DateTimeItemInfo.IsAvailableDataTypeReference)
      {
        throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
      }
      base.CheckEnabledDataTypeReference();
    }

    /// <summary>
    /// データ取得方法「テキスト」または「入力」に対するデフォルト値を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override string Text
    {
      get
      {
        // Text is derived, not stored: it is the Design-mode rendering from GetEditField.
        // Assignments through the setter have no effect.
        EditField editField = GetEditField(LayoutItem.EditMode.Design);
        return editField.Text;
      }
      set
      {
        ///何もしない
      }
    }

    /// <summary>
    /// データセット値を取得したり、設定したりします。
    /// </summary>
    [Browsable(false)]
    public override string DataSetText
    {
      get
      {
        // Reports the effective AddValue, which is already limited to AddValueMax, as an
        // invariant-culture integer string.
        return AddValue.ToString(CultureInfo.InvariantCulture);
      }
      set
      {
        // Parsing, range check and both writes share one transaction. The finally block commits
        // even when parsing or validation throws; in that case nothing has been written yet.
        LayoutUndoTransaction transaction = StartTransaction();
        try
        {
          int addValue = 0;
          try
          {
            // Non-numeric text is rewrapped as a FormatException naming this field. For example
            // "12a" fails here before any value changes. The invariant culture keeps the accepted
            // digits independent of the user's locale.
            addValue = int.Parse(value, CultureInfo.InvariantCulture);
          }
          catch (Exception e)
          {
            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNotNumericError, Name);
            throw new System.FormatException(message, e);
          }

          // Range check against this item's add-value limits. Out-of-range numbers stop here,
          // before AddValue is touched.
          PropertyInputCheck.CheckInputAddValue(addValue, this, Name);

          /// 値を更新するときの既存値属性値チェックは、データセットの元になる属性値が整数であるのでしなくてよい。

          SetFieldValue(transaction, mLayoutFileItem, "AddValue", addValue);
          // Storing a literal add value also turns off taking the add value from another field, so
          // the two sources do not stay on together.
          SetFieldValue(transaction, mLayoutFileItem, "AddValueFieldReference", false);
        }
        finally
        {
          CommitTransaction(transaction);
        }
      }
    }

    /// <summary>
    /// テキスト、入力の有効・無効を判定値する値を取得します。
    /// </summary>
    public override bool IsEnabledText
    {
      get
      {
        // The text and input default value cannot be edited, since Text is always computed from
        // the date/time format.
        return false;
      }
    }

    /// <summary>
    /// インポート時入力値のデフォルト値のチェックが有効かどうかを取得します。
    /// </summary>
    public override bool IsValidDumpInputDefaultValue
    {
      get
      {
        // Date/time items always take part in the default-value check on import.
        return true;
      }
    }

    /// <summary>
    /// テキストの使い方を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.TextUseageTypes TextUseage
    {
      get
      {
        // Text usage is fixed to Default, and writes are dropped.
        return TextUseageTypes.Default;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// TextUseageの有効・無効を判定する値を取得します。
    /// </summary>
    public override bool IsEnabledTextUseage
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// バイナリデータを取得したり、設定したりします。
    /// </summary>
    public override byte[] BinaryData
    {
      // Date/time items carry no binary payload. Each read returns a new empty array, and writes
      // are dropped.
      get
      {
        //何もしない
        return new byte[0];
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// バイナリデータを取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override string BinaryDataString
    {
      get
      {
        // Always empty and read-only in effect, consistent with BinaryData.
        return String.Empty;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// BinaryDataの有効・無効を判定する値を取得します。
    /// </summary>
    public override bool IsEnabledBinaryData
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// 入力文字種チェック方法を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override InputCharCheckTypes InputCharCheckType
    {
      get
      {
        // Typed input is always checked as numeric, which matches the integer that
        // SetInputValueWithCheck parses. The setting cannot be changed.
        return InputCharCheckTypes.Numeric;
      }

      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// InputCharCheckTypeが有効ならば、True。無効ならば、Falseを返します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override bool IsEnabledInputCharCheckType
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// 入力時の桁数チェック方法を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override InputLengthCheckTypes InputLengthCheck
    {
      get
      {
        // Input is always required to be complete; the setter ignores new values.
        return InputLengthCheckTypes.InputRequired;
      }

      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// InputLengthCheckが有効ならば、True。無効ならば、Falseを返します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override bool IsEnabledInputLengthCheck
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// 文字変換機能を使用するかどうかを取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override bool TableConversion
    {
      get
      {
        // Character-table conversion is never used for date/time items, and TableNo is fixed to 0
        // to match.
        return false;
      }

      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字変換可能最大文字数の有効・無効を判定値する値を取得します。
    /// </summary>
    public override bool IsEnabledTableConversion
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// 変換テーブル機能で使用する変換テーブル番号を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override int TableNo
    {
      get
      {
        // Fixed at 0 because TableConversion is always off.
        return 0;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 特殊文字の設定番号を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override int ExCharNo
    {
      get
      {
        // Hidden from the grid, but values still pass through to the base unchanged.
        return base.ExCharNo;
      }
      set
      {
        base.ExCharNo = value;
      }
    }

    #region Joinプロパティの群

    /// <summary>
    /// 文字列結合の最初に結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join1
    {
      // All thirty join slots read from the base and ignore writes, in line with
      // CheckEnabledDataTypeJoined always refusing the joined type.
      get
      {
        return base.Join1;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join2
    {
      get
      {
        return base.Join2;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join3
    {
      get
      {
        return base.Join3;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join4
    {
      get
      {
        return base.Join4;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join5
    {
      get
      {
        return base.Join5;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join6
    {
      get
      {
        return base.Join6;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join7
    {
      get
      {
        return base.Join7;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join8
    {
      get
      {
        return base.Join8;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join9
    {
      get
      {
        return base.Join9;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join10
    {
      get
      {
        return base.Join10;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join11
    {
      get
      {
        return base.Join11;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join12
    {
      get
      {
        return base.Join12;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join13
    {
      get
      {
        return base.Join13;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join14
    {
      get
      {
        return base.Join14;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join15
    {
      get
      {
        return base.Join15;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join16
    {
      get
      {
        return base.Join16;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join17
    {
      get
      {
        return base.Join17;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join18
    {
      get
      {
        return base.Join18;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join19
    {
      get
      {
        return base.Join19;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join20
    {
      get
      {
        return base.Join20;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join21
    {
      get
      {
        return base.Join21;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join22
    {
      get
      {
        return base.Join22;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join23
    {
      get
      {
        return base.Join23;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join24
    {
      get
      {
        return base.Join24;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join25
    {
      get
      {
        return base.Join25;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join26
    {
      get
      {
        return base.Join26;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join27
    {
      get
      {
        return base.Join27;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join28
    {
      get
      {
        return base.Join28;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join29
    {
      get
      {
        return base.Join29;
      }
      set
      {
        //何もしない
      }
    }

    /// <summary>
    /// 文字列結合で結合する項目を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DalleTro.Files.LayoutFileItemJoin Join30
    {
      get
      {
        return base.Join30;
      }
      set
      {
        //何もしない
      }
    }

    #endregion

    /// <summary>
    /// ファイルに記録される入力部品かどうかを返します。
    /// </summary>
    public override bool IsInputFieldItem
    {
      get
      {
        // For a Text item, a data set makes it a stored input field. Empty text never does.
        // Non-empty text does when a Windows font is embedded or another item refers to this one.
        // Other data types use the base rule.
        if (DataType == DataTypes.Text)
        {
          if (DataSet)
          {
            return true; ;
          }
          else
          {
            // With no rendered text there is nothing to store, so embedding and references do not
            // matter.
            if (String.IsNullOrEmpty(Text))
            {
              return false;
            }
            else
            {
              LayoutSettings settings = Settings;
              // The settings object may be null, in which case only IsReferredTo can make this
              // true.
              return ((settings?.FontEmbedding == true && FontType == FontTypes.WindowsFont) || IsReferredTo);
            }
          }
        }
        // For non-Text types the inherited rule applies.
        return base.IsInputFieldItem;
      }
    }

    /// <summary>
    /// ファイルに記録される参照部品かどうかを返します。
    /// </summary>
    public override bool IsReferenceFieldItem
    {
      get
      {
        // Same shape as IsInputFieldItem for Text items, except that being referred to does not
        // count here. Only a data set, or non-empty text with an embedded Windows font, makes it a
        // reference field item.
        if (DataType == DataTypes.Text)
        {
          if (DataSet)
          {
            return true;
          }
          else
          {
            if (String.IsNullOrEmpty(Text))
            {
              return false;
            }
            else
            {
              LayoutSettings settings = Settings;
              // Font embedding needs both the settings flag and a Windows font; a printer font
              // never qualifies.
              return (settings?.FontEmbedding == true && FontType == FontTypes.WindowsFont);
            }
          }
        }
        return base.IsReferenceFieldItem;
      }
    }

    /// <summary>
    /// 表示の有効、無効を判定します。
    /// </summary>
    public override bool IsAllowDisplay
    {
      get
      {
        // A Text item is displayable only while its rendered Text is non-empty. Other types defer
        // to the base.
        if (DataType == DataTypes.Text)
        {
          return !String.IsNullOrEmpty(Text);
        }
        return base.IsAllowDisplay;
      }
    }

    /// <summary>
    /// 印字履歴の有効、無効を判定します。
    /// </summary>
    public override bool IsAllowPrintHistory
    {
      get
      {
        // Text items qualify for print history when Format, the combined date, delimiter and time
        // codes, is non-empty.
        if (DataType == DataTypes.Text)
        {
          return !String.IsNullOrEmpty(Format);
        }
        return base.IsAllowPrintHistory;
      }
    }

    /// <summary>
    /// 印字条件テーブルの有効、無効を判定します。
    /// </summary>
    public override bool IsAllowConditionTable
    {
      get
      {
        bool allowed;
        // The Text rule checks the format. After that, real-time items are always excluded,
        // whatever the type rule decided.
        if (DataType == DataTypes.Text)
        {
          allowed = !String.IsNullOrEmpty(Format);
        }
        else
        {
          allowed = base.IsAllowConditionTable;
        }
        if (allowed)
        {
          // Runs last, so RealTimeData can veto an otherwise allowed condition table.
          allowed = !RealTimeData;
        }
        return allowed;
      }
    }

    /// <summary>
    /// 参照先の状態によらず、このラベル要素に設定されているデータ取得属性の合計の数を取得します。
    /// </summary>
    public override int FieldCount
    {
      get
      {
        // Non-stored items report 0. A stored item starts at 1 for itself, adds 1 when its add
        // value comes from part of another field, and 1 when other date/time items may refer to
        // it. For example, an input field with a Part reference and AllowToRefer counts at least
        // 3.
        if (IsInputFieldItem)
        {
          int count = 1;
          if (AddValueFieldReference && AddValueReferenceType == DateTimeAddValueReferenceTypes.Part)
          {
            count++;
          }
          if (AllowToRefer)
          {
            count++;
          }
          if (SubItemDateTimeAdditionalValue == null)
          {
            count++;
          }
          return count;
        }
        return 0;
      }
    }

    /// <summary>
    /// このラベル要素が特定のデータ取得属性を0個、1個、または複数保持するかどうかを返します。
    /// </summary>
    public override FieldTypes FieldType
    {
      get
      {
        // Stored Input items are the date/time kind. Other stored types are Standard. A non-stored
        // item is a Reference when the field it refers to is itself stored, and None otherwise,
        // including when it refers to nothing.
        if (IsInputFieldItem)
        {
          if (DataType == DataTypes.Input)
          {
            return FieldTypes.DateTime;
          }
          else
          {
            return FieldTypes.Standard;
          }
        }
        else
        {
          LayoutItemField referenceField = ReferenceField;
          if (referenceField == null)
          {
            return FieldTypes.None;
          }
          else if (referenceField.IsInputFieldItem)
          {
            return FieldTypes.Reference;
          }
          else
          {
            return FieldTypes.None;
          }
        }
      }
    }

    /// <summary>
    /// 指定されたフィールドの一覧に含まれているかどうかを返します。
    /// </summary>
    /// <param name="allFields">参照フィールドに指定可能なフィールド一覧。</param>
    public override bool CheckRealTimeItemIncluded(IList<LayoutItemField> allFields)
    {
      // The field list is not consulted; the answer depends only on whether this item is real-time
      // data.
      if (RealTimeData)
      {
        return true;
      }

      return false;
    }

    #region 特殊属性の群

    /// <summary>
    /// 特殊属性のインスタンスの一覧を取得します。
    /// </summary>
    public override IList<LayoutItemSpecialField> SpecialFields
    {
      get
      {
        // Builds a new read-only list on every call: base special fields first, then the
        // additional-value sub-item if it exists, then the date/time parts.
        List<LayoutItemSpecialField> list = new List<LayoutItemSpecialField>(base.SpecialFields);

        LayoutItemDateTimeAdditionalValue itemAdditionalDay = SubItemDateTimeAdditionalValue;
        if (itemAdditionalDay != null)
        {
          list.Add(itemAdditionalDay);
        }

        // Adds nothing unless AllowToRefer holds, because the parts array is then empty.
        list.AddRange(SubItemDateTimeParts);
        return list.AsReadOnly();
      }
    }

    /// <summary>
    /// バーコードを読み取って検索など(DB検索)の有効・無効を判定する値を取得します。
    /// </summary>
    public override bool IsEnabledSearchBarcode
    {
      get
      {
        // Barcode search is never offered for date/time items.
        return false;
      }
    }

    /// <summary>
    /// 日時部分の特殊属性値のインスタンスの配列を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public LayoutItemDateTimePart[] SubItemDateTimeParts
    {
      get
      {
        // Parts exist only while AllowToRefer holds. Otherwise a new empty array is returned on
        // each call, and the cached array is kept for later.
        if (AllowToRefer)
        {
          if (mSubItemDateTimeParts == null)
          {
            // Built once and reused. The index order fixes the order in which parts appear in
            // SpecialFields, so inserting a type shifts every later index.
            mSubItemDateTimeParts = new LayoutItemDateTimePart[14];
            mSubItemDateTimeParts[0] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.Year4);
            mSubItemDateTimeParts[1] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.Year2);
            mSubItemDateTimeParts[2] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.YearEra);
            mSubItemDateTimeParts[3] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.EraName);
            mSubItemDateTimeParts[4] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.Month);
            mSubItemDateTimeParts[5] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.MonthEnglish);
            mSubItemDateTimeParts[6] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.Day);
            mSubItemDateTimeParts[7] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.Hour24);
            mSubItemDateTimeParts[8] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.Hour12);
            mSubItemDateTimeParts[9] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.Minute);
            mSubItemDateTimeParts[10] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.AmPmUpperCase);
            mSubItemDateTimeParts[11] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.AmPmLowerCase);
            mSubItemDateTimeParts[12] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.AmPmJapanese);
            mSubItemDateTimeParts[13] = new LayoutItemDateTimePart(this.LayoutFinder, this, LayoutItemDateTimePart.DateTimePartTypes.DayOfWeekInNumber);
          }
          return mSubItemDateTimeParts;
        }
        // Nothing is cached in this branch, so turning AllowToRefer back on returns the earlier
        // parts if they were built before.
        return new LayoutItemDateTimePart[0];
      }
    }

    /// <summary>
    /// 追加値の特殊属性値のインスタンスを取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public LayoutItemDateTimeAdditionalValue SubItemDateTimeAdditionalValue
    {
      get
      {
        // Evaluated on every read. A Reference item loses its cached sub-item. So does any item
        // where adding is off, separate printing is on, or referring is off. Turning the
        // conditions back on therefore creates a new instance.
        if (DataType == DataTypes.Reference)
        {
          mSubItemDateTimeAdditionalValue = null;
        }
        else if (AllowToAdd && !AllowSeparatelyPrinting && AllowToRefer)
        {
          // Created lazily and kept while the conditions hold, so repeated reads return the same
          // object.
          if (mSubItemDateTimeAdditionalValue == null)
          {
            mSubItemDateTimeAdditionalValue
              = new LayoutItemDateTimeAdditionalValue(this.LayoutFinder, this);
          }
        }
        else
        {
          mSubItemDateTimeAdditionalValue = null;
        }
        return mSubItemDateTimeAdditionalValue;
      }
    }

    #endregion

    /// <summary>
    /// データ取得方法「固定日時」に対する固定日時を取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeFixedDateTime")]
    [Category("Data")]
    public DateTime FixedDateTime
    {
      get
      {
        // A referencing item shows the referenced item's fixed date; otherwise the file record's
        // value is returned.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).FixedDateTime;
        }
        return referenceItemDateTime.FixedDateTime;
      }
      set
      {
        // The comparison uses this item's own stored value even when the getter shows a referenced
        // item's value, so a write always lands in this item's record.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTime oldValue = fileItemDateTime.FixedDateTime;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "FixedDateTime", value);
            //'EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// データ取得方法「固定日時」に対する固定日時の有効・無効を判定する値を取得します。
    /// </summary>
    [Browsable(false)]
    public bool IsEnabledFixedDateTime
    {
      get
      {
        // Only the Text data type uses a fixed date/time, so only it unlocks the value.
        return DataType == DataTypes.Text;
      }
    }

    /// <summary>
    /// データ取得方法「固定」に対する日時フォーマットコード列を取得したり、設定したりします。
    /// </summary>
    [Browsable(false)]
    public string Format
    {
      get
      {
        string format;

        // Builds the combined code string for this item, or copies the referenced item's combined
        // string.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        string dateFormat;
        string timeFormat;
        string delimiter;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          // The Use flags pick between user-defined and standard codes separately for the date
          // part and the time part.
          if (fileItemDateTime.UseUserDefinedDateFormat)
          {
            dateFormat = fileItemDateTime.UserDefinedDateFormat;
          }
          else
          {
            dateFormat = fileItemDateTime.DateFormat;
          }
          delimiter = fileItemDateTime.DateTimeDelimiter;
          if (fileItemDateTime.UseUserDefinedTimeFormat)
          {
            timeFormat = fileItemDateTime.UserDefinedTimeFormat;
          }
          else
          {
            timeFormat = fileItemDateTime.TimeFormat;
          }

          // Date codes, then the delimiter only when both parts are non-empty, then time codes.
          // With date "YYYY/MM/DD", delimiter " " and time "hh:mm" the result is "YYYY/MM/DD
          // hh:mm"; with an empty time format it is just "YYYY/MM/DD".
          format = String.Empty;
          format += dateFormat;
          if (!String.IsNullOrEmpty(dateFormat) && !String.IsNullOrEmpty(timeFormat))
          {
            format += delimiter;
          }
          format += timeFormat;
        }
        else
        {
          format = referenceItemDateTime.Format;
        }

        // The project's era name replaces the era-name code after the string is built, and also in
        // a format copied from a referenced item. Without a project the name starts empty.
        string eraName = String.Empty;
        ProjectItemFinder projectFinder = ProjectFinder;
        if (projectFinder != null)
        {
          eraName = projectFinder.UserConfiguration.EraName;
        }

        // Unless filling is left-aligned with spaces, the era name is cut to at most 4 bytes and
        // padded on the left to exactly 4 bytes. The replacement therefore has a fixed width: a
        // 2-byte name gains 2 padding bytes.
        PrinterInfo printerInfo = PrinterInfo;

        //'EraNameの印字位置FillingDirectionAlignType値が、「右詰め」、「そろえ」である場合（以外の場合、位置が確定しないので考慮しない）
        if (Filling != FillingTypes.AlignLeftWithSpace)
        {
          //'初期化
          eraName = printerInfo.TrimByte(eraName, 4, true);
          eraName = printerInfo.PadLeftByte(eraName, 4);
        }

        // Plain string replacement, so every occurrence of the era-name code in the format is
        // substituted.
        string eraNameFormat
          = LayoutItemDateTimePart.GetFormatString(LayoutItemDateTimePart.DateTimePartTypes.EraName);

        format = format.Replace(eraNameFormat, eraName);

        return format;
      }
    }

    /// <summary>
    /// データ取得方法「固定」に対する日時フォーマットコード列を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string Format2
    {
      get
      {
        // Fixed code literal, then the era name trimmed and right-padded to 4 bytes when printer
        // info exists, then a closing "a". Format2Length measures this whole string.
        string eraName = ProjectFinder.UserConfiguration.EraName;
        PrinterInfo printerInfo = PrinterInfo;
        if (printerInfo != null)
        {
          //'初期化
          eraName = printerInfo.TrimByte(eraName, 4, true);
          eraName = printerInfo.PadRightByte(eraName, 4);
        }
        return "YYYYWWMMDDMMMhhHHmmTTttTTTT" + eraName + "a";
      }
    }

    /// <summary>
    /// データ取得方法「固定」に対する年月日フォーマットコード列を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string DateFormat
    {
      get
      {
        // Active date codes: the user-defined list when UseUserDefinedDateFormat is set, else the
        // standard one. A referencing item reports the referenced item's codes.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          if (fileItemDateTime.UseUserDefinedDateFormat)
          {
            return fileItemDateTime.UserDefinedDateFormat;
          }
          else
          {
            return fileItemDateTime.DateFormat;
          }
        }
        return referenceItemDateTime.DateFormat;
      }
    }

    /// <summary>
    /// データ取得方法「固定」に対する時分秒フォーマットコード列を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string TimeFormat
    {
      get
      {
        // Same selection as DateFormat, using UseUserDefinedTimeFormat for the time part.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          if (fileItemDateTime.UseUserDefinedTimeFormat)
          {
            return fileItemDateTime.UserDefinedTimeFormat;
          }
          else
          {
            return fileItemDateTime.TimeFormat;
          }
        }
        return referenceItemDateTime.TimeFormat;
      }
    }

    /// <summary>
    /// 項目を印字する方法を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override FillingTypes Filling
    {
      get
      {
        // Date filling follows whichever date format is active, so flipping
        // UseUserDefinedDateFormat also switches between UserDefinedFilling and the standard
        // Filling. A referencing item takes the referenced filling.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          if (fileItemDateTime.UseUserDefinedDateFormat)
          {
            return fileItemDateTime.UserDefinedFilling;
          }
          else
          {
            return fileItemDateTime.Filling;
          }
        }
        return referenceItemDateTime.Filling;
      }
      set
      {
        base.Filling = value;
      }
    }

    /// <summary>
    /// 項目を印字する方法の有効・無効を判定する値を取得します。
    /// </summary>
    public override bool IsEnabledFillingAlignLeftWithSpace
    {
      get
      {
        // Left-aligned space filling is never offered in the grid for date/time items.
        return false;
      }
    }

    /// <summary>
    /// UI表示もしくは、Get関数用の項目中の文字列の水平方向の配置方法を取得したり、設定したりします。
    /// </summary>
    public override HorizontalAlignmentTypes HorizontalAlignmentForGui
    {
      get
      {
        // Starts from the stored alignment. If TextEditingForLorveVelCompatibility is on while
        // IsOutlineFont or IsEnabledTextEditingForLorveVelCompatibility holds, Left is returned
        // regardless. Otherwise a scalable font reports Even as Left. All other values pass
        // through unchanged.
        HorizontalAlignmentTypes horizontalAlignment
          = ((LayoutFileItemField)mLayoutFileItem).HorizontalAlignment;
        if (IsOutlineFont || IsEnabledTextEditingForLorveVelCompatibility)
        {
          if (TextEditingForLorveVelCompatibility)
          {
            horizontalAlignment = HorizontalAlignmentTypes.Left;
            return horizontalAlignment;
          }
        }
        // Only Even is remapped; Left, Center and Right stay as stored for scalable fonts.
        if (IsScalableFont && horizontalAlignment == HorizontalAlignmentTypes.Even)
        {
          horizontalAlignment = HorizontalAlignmentTypes.Left;
        }
        return horizontalAlignment;
      }
      set
      {
        // Compares against the adjusted GUI value, not the raw stored value. If Even is stored but
        // displayed as Left, choosing Left writes nothing and Even stays stored.
        HorizontalAlignmentTypes horizontalAlignment = HorizontalAlignmentForGui;
        if (horizontalAlignment != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Stored under the plain HorizontalAlignment name, so the GUI and the file share one
            // value.
            SetFieldValue(transaction, mLayoutFileItem, "HorizontalAlignment", value);

            //'装飾フォントを考慮するため、サイズを見積もる。
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// UI表示もしくは、Get関数用の項目中の文字列の水平方向のHorizontalAlignment.Left配置有効かを取得します。
    /// </summary>
    public override bool IsEnabledHorizontalAlignmentForGuiLeft
    {
      get
      {
        // && binds before ||, so this reads as IsEnabledHorizontalAlignment && ((not outline and
        // not compatibility case) || compatibility editing off). Alignment choices lock only while
        // compatibility editing would force Left anyway.
        return IsEnabledHorizontalAlignment && (!IsOutlineFont && !IsEnabledTextEditingForLorveVelCompatibility || !TextEditingForLorveVelCompatibility);
      }
    }

    /// <summary>
    /// UI表示もしくは、Get関数用の項目中の文字列の水平方向のHorizontalAlignment.Center配置有効かを取得します。
    /// </summary>
    public override bool IsEnabledHorizontalAlignmentForGuiCenter
    {
      get
      {
        // Same locking rule, applied on top of the base class's Center availability.
        return base.IsEnabledHorizontalAlignmentForGuiCenter && (!IsOutlineFont && !IsEnabledTextEditingForLorveVelCompatibility || !TextEditingForLorveVelCompatibility);
      }
    }

    /// <summary>
    /// UI表示もしくは、Get関数用の項目中の文字列の水平方向のHorizontalAlignmentRight配置有効かを取得します。
    /// </summary>
    public override bool IsEnabledHorizontalAlignmentForGuiRight
    {
      get
      {
        // Same expression as the Left case, so Left and Right lock and unlock together.
        return IsEnabledHorizontalAlignment && (!IsOutlineFont && !IsEnabledTextEditingForLorveVelCompatibility || !TextEditingForLorveVelCompatibility);
      }
    }

    /// <summary>
    /// UI表示もしくは、Get関数用の項目中の文字列の水平方向のHorizontalAlignmentEven配置有効かを取得します。
    /// </summary>
    public override bool IsEnabledHorizontalAlignmentForGuiEven
    {
      get
      {
        // Same locking rule on top of the base class's Even availability. For scalable fonts the
        // getter still shows Even as Left.
        return base.IsEnabledHorizontalAlignmentForGuiEven && (!IsOutlineFont && !IsEnabledTextEditingForLorveVelCompatibility || !TextEditingForLorveVelCompatibility);
      }
    }

    /// <summary>
    /// 時の印字する方法を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public FillingTypes HourFilling
    {
      get
      {
        // Like Filling but keyed on UseUserDefinedTimeFormat: the user-defined hour filling
        // applies while the custom time format is active.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          if (fileItemDateTime.UseUserDefinedTimeFormat)
          {
            return fileItemDateTime.UserDefinedHourFilling;
          }
          else
          {
            return fileItemDateTime.HourFilling;
          }
        }
        return referenceItemDateTime.HourFilling;
      }
      set
      {
        // Compares with the effective value, which may come from the user-defined or referenced
        // setting, but always writes the standard HourFilling field.
        FillingTypes oldValue = HourFilling;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "HourFilling", value);
            //'EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 分の印字する方法を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public FillingTypes MinuteFilling
    {
      get
      {
        // Minute counterpart of HourFilling, with the same user-defined and reference rules.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          if (fileItemDateTime.UseUserDefinedTimeFormat)
          {
            return fileItemDateTime.UserDefinedMinuteFilling;
          }
          else
          {
            return fileItemDateTime.MinuteFilling;
          }
        }
        return referenceItemDateTime.MinuteFilling;
      }
      set
      {
        // Like HourFilling's setter: compares the effective value and writes the standard
        // MinuteFilling field.
        FillingTypes oldValue = MinuteFilling;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "MinuteFilling", value);
            //'EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// システム日付の場合の年月日フォーマットコード列を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryFormat")]
    [LocalizedDisplayName("DisplayNameDateTimeUserDefinedDateFormat")]
    [DefaultValue("YYYY/MM/DD")]
    public string UserDefinedDateFormat
    {
      get
      {
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).UserDefinedDateFormat;
        }
        return referenceItemDateTime.UserDefinedDateFormat;
      }
      set
      {
        // Validation and write share one transaction. A CharNotInRangePrinterFontException still
        // stores the value and resizes, then is thrown on to the caller. A WarningException from
        // the check is shown in a warning box, and the value is not stored.
        string oldValue = UserDefinedDateFormat;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            try
            {
              #region アプリケーションの制約に従っているかチェック

              // The descriptor for this property is passed to the checker together with the new
              // value.
              PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "UserDefinedDateFormat", false);
              PropertyInputCheck.CheckInputDateFormat(value, this, descriptor);

              #endregion

              SetFieldValue(transaction, mLayoutFileItem, "UserDefinedDateFormat", value);

              ///EastAsianWidth変更に備え、サイズ見積り
              SetSize();
            }
            catch (CharNotInRangePrinterFontException ex)
            {
              // Characters outside the printer font's range do not block the change: the value is
              // kept and the size re-estimated before the exception continues.
              SetFieldValue(transaction, mLayoutFileItem, "UserDefinedDateFormat", value);
              SetSize();
              throw ex;
            }
          }
          catch (WarningException ex)
          {
            // Warnings are handled here rather than passed on, so the caller sees a normal return;
            // the finally block still commits.
            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// システム日付の場合の年月日フォーマットコード列の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledUserDefinedDateFormat
    {
      get
      {
        // Editable only while this item's own record uses the user-defined date format and the
        // type is not Reference. The referenced item's flag is never consulted.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return ((LayoutFileItemDateTime)mLayoutFileItem).UseUserDefinedDateFormat;
      }
    }

    /// <summary>
    /// システム時刻の場合の時分秒フォーマットコード列を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryFormat")]
    [LocalizedDisplayName("DisplayNameDateTimeUserDefinedTimeFormat")]
    [DefaultValue("hh:mm")]
    public string UserDefinedTimeFormat
    {
      get
      {
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).UserDefinedTimeFormat;
        }
        return referenceItemDateTime.UserDefinedTimeFormat;
      }
      set
      {
        // Same validate, write and exception handling as UserDefinedDateFormat, using the
        // time-format check.
        string oldValue = UserDefinedTimeFormat;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            try
            {
              #region アプリケーションの制約に従っているかチェック

              PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "UserDefinedTimeFormat", false);
              PropertyInputCheck.CheckInputTimeFormat(value, this, descriptor);

              #endregion

              SetFieldValue(transaction, mLayoutFileItem, "UserDefinedTimeFormat", value);

              ///EastAsianWidth変更に備え、サイズ見積り
              SetSize();
            }
            catch (CharNotInRangePrinterFontException ex)
            {
              SetFieldValue(transaction, mLayoutFileItem, "UserDefinedTimeFormat", value);
              SetSize();
              throw ex;
            }
          }
          catch (WarningException ex)
          {
            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// システム時刻の場合の時分秒フォーマットコード列の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledUserDefinedTimeFormat
    {
      get
      {
        // Unlocked by this item's own UseUserDefinedTimeFormat flag, except for Reference items.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return ((LayoutFileItemDateTime)mLayoutFileItem).UseUserDefinedTimeFormat;
      }
    }

    /// <summary>
    /// システム日付の場合の印字する方法を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryFormat")]
    [LocalizedDisplayName("DisplayNameDateTimeUserDefinedFilling")]
    [DefaultValue(FillingTypes.AlignRightWithZero)]
    public FillingTypes UserDefinedFilling
    {
      get
      {
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).UserDefinedFilling;
        }
        return referenceItemDateTime.UserDefinedFilling;
      }
      set
      {
        // Comparison uses the effective value, which may come from a referenced item; the write
        // always goes to this item's record.
        FillingTypes oldValue = UserDefinedFilling;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "UserDefinedFilling", value);
            //'EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// システム日付の場合の印字する方法の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledUserDefinedFilling
    {
      get
      {
        // Tied to the date-format flag, because the date filling belongs to the date format.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return ((LayoutFileItemDateTime)mLayoutFileItem).UseUserDefinedDateFormat;
      }
    }

    /// <summary>
    /// システム時刻の場合の時の印字する方法を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryFormat")]
    [LocalizedDisplayName("DisplayNameDateTimeUserDefinedHourFilling")]
    [DefaultValue(FillingTypes.AlignRightWithZero)]
    public FillingTypes UserDefinedHourFilling
    {
      get
      {
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).UserDefinedHourFilling;
        }
        return referenceItemDateTime.UserDefinedHourFilling;
      }
      set
      {
        // Hour filling for the custom time format; the same compare, write and resize pattern as
        // UserDefinedFilling.
        FillingTypes oldValue = UserDefinedHourFilling;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "UserDefinedHourFilling", value);
            //'EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// システム時刻の場合の時の印字する方法の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledUserDefinedHourFilling
    {
      get
      {
        // Tied to the time-format flag, like the other time settings.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return ((LayoutFileItemDateTime)mLayoutFileItem).UseUserDefinedTimeFormat;
      }
    }

    /// <summary>
    /// システム時刻の場合の分の印字する方法を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryFormat")]
    [LocalizedDisplayName("DisplayNameDateTimeUserDefinedMinuteFilling")]
    [DefaultValue(FillingTypes.AlignRightWithZero)]
    public FillingTypes UserDefinedMinuteFilling
    {
      get
      {
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).UserDefinedMinuteFilling;
        }
        return referenceItemDateTime.UserDefinedMinuteFilling;
      }
      set
      {
        // Minute filling for the custom time format; same pattern as the hour filling.
        FillingTypes oldValue = UserDefinedMinuteFilling;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "UserDefinedMinuteFilling", value);
            //'EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// システム時刻の場合の分の印字する方法の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledUserDefinedMinuteFilling
    {
      get
      {
        // Also follows UseUserDefinedTimeFormat, so hour and minute filling lock and unlock
        // together.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return ((LayoutFileItemDateTime)mLayoutFileItem).UseUserDefinedTimeFormat;
      }
    }

    /// <summary>
    /// データ取得方法「固定」に対する年月日フォーマットコードリストを取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeDateFormat")]
    [LocalizedCategory("DisplayNameDateTimeCategoryFormat")]
    [TypeConverter(typeof(DateFormatForGuiConverter))]
    public DateTimeFormatItem DateFormatForGui
    {
      get
      {
        // A referencing item shows the referenced item's entry. Otherwise the entry is built from
        // this item's record.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          if (fileItemDateTime.UseUserDefinedDateFormat)
          {
            // An empty DateTimeFormatItem stands for the user-defined format. The setter
            // recognises it by its null Format, and GetStandardValues in the converter lists it
            // last.
            return new DateTimeFormatItem();
          }
          else
          {
            string eraName;
            int eraNumber;
            ProjectItemFinder projectFinder = ProjectFinder;
            if (projectFinder == null)
            {
              eraName = String.Empty;
              eraNumber = 0;
            }
            else
            {
              Projects.Project.UserConfigurations userConfiguration
                = projectFinder.UserConfiguration;
              eraName = userConfiguration.EraName;
              eraNumber = userConfiguration.EraAdditionalValue;
            }
            // A standard entry combines the stored code and filling with the project's era name
            // and offset, and DeviceInfo. Without a project they are empty and 0.
            return new DateTimeFormatItem(fileItemDateTime.DateFormat, fileItemDateTime.Filling, eraName, eraNumber, DeviceInfo);
          }
        }
        else
        {
          return referenceItemDateTime.DateFormatForGui;
        }
      }
      set
      {
        // No transaction is opened when the chosen entry equals the current one.
        DateTimeFormatItem oldValue = DateFormatForGui;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // A non-null Format means a standard entry was picked. The empty entry, with null
            // Format, switches to the user-defined format instead.
            if (value.Format != null)
            {
              #region アプリケーションの制約に従っているかチェック

              // The writes sit in finally, so they happen even when validation fails. A font-range
              // error is thrown again after the write. Any other error becomes a WarningException,
              // which the outer catch shows. Either way the choice is stored.
              try
              {
                PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "DateFormatForGui", false);
                PropertyInputCheck.CheckInputDateFormat(value.Format, this, descriptor);
              }
              catch (CharNotInRangePrinterFontException ex)
              {
                throw ex;
              }
              catch (Exception ex)
              {
                throw new WarningException(ex.Message, ex);
              }
              finally
              {
                // Picking a standard format clears the user-defined flag and copies both the code
                // and its filling, so the pair always comes from the same standard entry.
                SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedDateFormat", false);
                SetFieldValue(transaction, mLayoutFileItem, "DateFormat", value.Format);
                SetFieldValue(transaction, mLayoutFileItem, "Filling", value.Filling);
                //'EastAsianWidth変更に備え、サイズ見積り
                SetSize();
              }

              #endregion
            }
            else
            {
              #region アプリケーションの制約に従っているかチェック

              // For the user-defined choice, the existing UserDefinedDateFormat is checked again
              // against the current device, and the flag is set in finally whatever the outcome.
              try
              {
                PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "UserDefinedDateFormat", false);
                PropertyInputCheck.CheckInputDateFormat(UserDefinedDateFormat, this, descriptor);
              }
              catch (CharNotInRangePrinterFontException ex)
              {
                throw ex;
              }
              catch (Exception ex)
              {
                throw new WarningException(ex.Message, ex);
              }
              finally
              {
                SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedDateFormat", true);
                //'EastAsianWidth変更に備え、サイズ見積り
                SetSize();
              }

              #endregion
            }
          }
          catch (WarningException ex)
          {
            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// データ取得方法「固定」に対する年月日フォーマットコードリストの有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledDateFormatForGui
    {
      get
      {
        // Reference items take their format from the referenced item, so only they lock this
        // choice.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return true;
      }
    }

    /// <summary>
    /// データ取得方法「固定」に対する時分秒形式コードリストを取得したり、設定したりします。
    /// </summary>
    [TypeConverter(typeof(TimeFormatForGuiConverter))]
    [LocalizedCategory("DisplayNameDateTimeCategoryFormat")]
    [LocalizedDisplayName("DisplayNameDateTimeTimeFormat")]
    public DateTimeFormatItem TimeFormatForGui
    {
      get
      {
        // Time counterpart of DateFormatForGui, carrying hour and minute filling instead of a
        // single filling.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          if (fileItemDateTime.UseUserDefinedTimeFormat)
          {
            return new DateTimeFormatItem();
          }
          else
          {
            string eraName;
            int eraNumber;
            ProjectItemFinder projectFinder = ProjectFinder;
            if (projectFinder == null)
            {
              eraName = String.Empty;
              eraNumber = 0;
            }
            else
            {
              Projects.Project.UserConfigurations userConfiguration
                = projectFinder.UserConfiguration;
              eraName = userConfiguration.EraName;
              eraNumber = userConfiguration.EraAdditionalValue;
            }
            // Hour and minute filling travel with the standard time code, both when shown here and
            // when written by the setter.
            return new DateTimeFormatItem(fileItemDateTime.TimeFormat, fileItemDateTime.HourFilling, fileItemDateTime.MinuteFilling, eraName, eraNumber, DeviceInfo);
          }
        }
        else
        {
          return referenceItemDateTime.TimeFormatForGui;
        }
      }
      set
      {
        DateTimeFormatItem oldValue = TimeFormatForGui;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Same split as the date setter: a non-null Format selects a standard time entry, a
            // null Format selects the user-defined time format.
            if (value.Format != null)
            {
              #region アプリケーションの制約に従っているかチェック

              try
              {
                PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "TimeFormatForGui", false);
                PropertyInputCheck.CheckInputTimeFormat(value.Format, this, descriptor);
              }
              catch (CharNotInRangePrinterFontException ex)
              {
                throw ex;
              }
              catch (Exception ex)
              {
                throw new WarningException(ex.Message, ex);
              }
              finally
              {
                // The user-defined flag is cleared and all three standard time values are copied
                // together.
                SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedTimeFormat", false);
                SetFieldValue(transaction, mLayoutFileItem, "TimeFormat", value.Format);
                SetFieldValue(transaction, mLayoutFileItem, "HourFilling", value.HourFilling);
                SetFieldValue(transaction, mLayoutFileItem, "MinuteFilling", value.MinuteFilling);
                //'EastAsianWidth変更に備え、サイズ見積り
                SetSize();
              }

              #endregion
            }
            else
            {
              #region アプリケーションの制約に従っているかチェック

              try
              {
                PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "UserDefinedTimeFormat", false);
                PropertyInputCheck.CheckInputTimeFormat(UserDefinedTimeFormat, this, descriptor);
              }
              catch (CharNotInRangePrinterFontException ex)
              {
                throw ex;
              }
              catch (Exception ex)
              {
                throw new WarningException(ex.Message, ex);
              }
              finally
              {
                // Set in finally, so switching to the user-defined time format happens even if
                // checking its codes failed.
                SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedTimeFormat", true);
                //'EastAsianWidth変更に備え、サイズ見積り
                SetSize();
              }

              #endregion
            }
          }
          catch (WarningException ex)
          {
            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// データ取得方法「固定」に対する時分秒形式コードリストの有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledTimeFormatForGui
    {
      // Locked only for Reference items, like the date choice.
      get
      {
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return true;
      }
    }

    /// <summary>
    /// 年月日と時分秒の区切り文字列を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryFormat")]
    [LocalizedDisplayName("DisplayNameDateTimeDelimiter")]
    [DefaultValue(" ")]
    public string DateTimeDelimiter
    {
      get
      {
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).DateTimeDelimiter;
        }
        return referenceItemDateTime.DateTimeDelimiter;
      }
      set
      {
        // Same validate, write and warning pattern as UserDefinedDateFormat, using the delimiter
        // check.
        string oldValue = DateTimeDelimiter;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            try
            {
              #region アプリケーションの制約に従っているかチェック

              PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "DateTimeDelimiter", false);
              // The check receives the new delimiter and this property's descriptor before
              // anything is stored.
              PropertyInputCheck.CheckInputDateTimeDelimiter(value, this, descriptor);

              #endregion

              SetFieldValue(transaction, mLayoutFileItem, "DateTimeDelimiter", value);

              ///EastAsianWidth変更に備え、サイズ見積り
              SetSize();
            }
            catch (CharNotInRangePrinterFontException ex)
            {
              SetFieldValue(transaction, mLayoutFileItem, "DateTimeDelimiter", value);
              SetSize();
              throw ex;
            }
          }
          catch (WarningException ex)
          {
            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 年月日と時分秒の区切り文字列の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledDateTimeDelimiter
    {
      get
      {
        // The delimiter appears in Format only when both date and time codes are present, so a
        // date-only or time-only item locks it. Reference items lock it too.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return !String.IsNullOrEmpty(DateFormat) && !String.IsNullOrEmpty(TimeFormat);
      }
    }

    /// <summary>
    /// 日付や時刻に対して追加を行うかどうかを取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [TypeConverter(typeof(BoolTypeConverter))]
    [LocalizedDisplayName("DisplayNameDateTimeAllowToAdd")]
    [DefaultValue(false)]
    public bool AllowToAdd
    {
      get
      {
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).AllowToAdd;
        }
        return referenceItemDateTime.AllowToAdd;
      }
      set
      {
        // Only a change from false to true raises the preset-table warnings about input length
        // check, character check and length. The write comes first, so those warnings see adding
        // already enabled.
        bool oldValue = AllowToAdd;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "AllowToAdd", value);

            if (oldValue == false)
            {
              if (value == true)
              {
                // Without a preset table no warnings are raised.
                PresetTableDefinition presetTableDefinition = PresetTableDefinition;
                if (presetTableDefinition != null)
                {
                  this.ShowWarningForDifferenceOfInputLengthCheck(presetTableDefinition);
                  this.ShowWarningForDifferenceOfInputCharCheck(presetTableDefinition);
                  this.ShowWarningForDifferenceOfLength(presetTableDefinition);
                }
              }
            }

            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 日付や時刻に対して追加を行うかの有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledAllowToAdd
    {
      get
      {
        // Reference items inherit adding from the referenced item, so only they lock it.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        return true;
      }
    }

    /// <summary>
    /// 追加値を取得したり、設定したりします。
    /// </summary>
    [Browsable(false)]
    public bool AddValueReferenceForGui
    {
      get
      {
        // True when the add value comes from a data set or from another field, rather than from
        // the literal AddValue.
        bool addValueReference = DataSet || AddValueFieldReference;
        return addValueReference;
      }
      set
      {
        bool oldValue = AddValueReferenceForGui;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Turning it on restores a source. Field reference is chosen when it was used last or
            // when a data set is unavailable; otherwise the data set is chosen. The other source
            // is cleared first, so both are never on together.
            if (value == true)
            {
              if (mPreviousAddValueFieldReference || IsEnabledDataSet == false)
              {
                DataSet = false;
                AddValueFieldReference = true;
              }
              else
              {
                AddValueFieldReference = false;
                DataSet = true;
              }
            }
            else
            {
              // Turning it off clears both sources. The remembered choice is left untouched, so
              // the next enable restores the same source.
              DataSet = false;
              AddValueFieldReference = false;
            }
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// データセットを利用するかを取得したり、設定したりします。
    /// </summary>
    public override bool DataSet
    {
      get
      {
        // The getter has a side effect: an active data set on a non-Reference item is recorded as
        // the last-used add-value source.
        bool dataSet = base.DataSet;
        if (dataSet && DataType != DataTypes.Reference)
        {
          mPreviousDataSet = true;
          mPreviousAddValueFieldReference = false;
        }
        return dataSet;
      }
      set
      {
        base.DataSet = value;
      }
    }

    /// <summary>
    /// 追加元の取得方法を取得したり、設定したりします。
    /// </summary>
    [Browsable(false)]
    public bool DataSetForGui
    {
      get
      {
        // While neither source is active it reports the remembered choice, so the GUI keeps
        // showing the last selection.
        bool dataSet;
        bool dataSetField = DataSet;
        bool addValueFieldReference = AddValueFieldReference;
        if (dataSetField == false && addValueFieldReference == false)
        {
          dataSet = mPreviousDataSet;
        }
        else
        {
          dataSet = dataSetField;
        }
        return dataSet;
      }
      set
      {
        // Compares against the real DataSet, not the displayed value. Selecting it clears the
        // field reference before enabling the data set.
        bool oldValue = DataSet;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            if (value == true)
            {
              AddValueFieldReference = false;
              DataSet = true;
            }
            else
            {
              DataSet = false;
              AddValueFieldReference = false;
            }
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加元が他のフィールドの値を取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeAddValueFieldReference")]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [TypeConverter(typeof(BoolTypeConverter))]
    [DefaultValue(false)]
    public bool AddValueFieldReference
    {
      get
      {
        bool isReference;
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        // A stored true counts only while IsEnabledAddValueFieldReference holds. The flag
        // therefore reads false after, for example, adding is turned off or a data set is enabled.
        // Referencing items copy the referenced value.
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          isReference = fileItemDateTime.AddValueFieldReference;
          if (isReference == true)
          {
            isReference = isReference && IsEnabledAddValueFieldReference;
          }
        }
        else
        {
          isReference = referenceItemDateTime.AddValueFieldReference;
        }
        // Same side effect as the DataSet getter: records field reference as the last-used source.
        if (isReference && DataType != DataTypes.Reference)
        {
          mPreviousDataSet = false;
          mPreviousAddValueFieldReference = true;
        }
        return isReference;
      }
      set
      {
        // Compares against the raw stored flag, so it can write even when the getter currently
        // reports false because the feature is disabled.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool oldValue = fileItemDateTime.AddValueFieldReference;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "AddValueFieldReference", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加元が他のフィールドの値を取得したり、設定したりします。
    /// </summary>
    [Browsable(false)]
    public bool AddValueFieldReferenceForGui
    {
      get
      {
        // While both sources are off, reports the remembered field-reference choice.
        bool addValueFieldReference;
        bool dataSet = DataSet;
        bool addValueFieldReferenceField = AddValueFieldReference;
        if (dataSet == false && addValueFieldReferenceField == false)
        {
          addValueFieldReference = mPreviousAddValueFieldReference;
        }
        else
        {
          addValueFieldReference = addValueFieldReferenceField;
        }
        return addValueFieldReference;
      }
      set
      {
        // DataSet is cleared in both branches, so choosing or clearing field reference never
        // leaves a data set on.
        bool oldValue = AddValueFieldReference;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            if (value == true)
            {
              DataSet = false;
              AddValueFieldReference = true;
            }
            else
            {
              DataSet = false;
              AddValueFieldReference = false;
            }
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 他のフィールドの値を追加元とすることの有効・無効を判定する値を取得します。
    /// </summary>
    [Browsable(false)]
    public bool IsEnabledAddValueFieldReference
    {
      get
      {
        bool value;

        // Requires the Input type, adding on, and no data set.
        value = true;
        value = value && DataType == DataTypes.Input;
        value = value && AllowToAdd;
        value = value && DataSet == false;

        if (value)
        {
          bool isReferenceAsAdditionalValue;
          InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
          if (inputDeviceInfo == null)
          {
            isReferenceAsAdditionalValue = false;
          }
          else
          {
            // Without device info, referencing another field is treated as unsupported.
            isReferenceAsAdditionalValue = inputDeviceInfo.DateTimeItemInfo.IsAvailableReferenceAsAdditionalValue;
          }
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          // Without device support it stays enabled only if this item's record already has the
          // flag set, so a layout that already uses it keeps the setting.
          if (isReferenceAsAdditionalValue == false && fileItemDateTime.AddValueFieldReference == false)
          {
            value = false;
          }
        }
        return value;
      }
    }

    /// <summary>
    /// 他のフィールドの値を追加元とすることの有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledAddValueFieldReferenceForGui
    {
      get
      {
        bool value;

        // Stricter GUI variant: device support is required, and a stored flag does not keep it
        // enabled. A data set is not considered here.
        value = true;

        {
          bool isReferenceAsAdditionalValue;
          InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
          if (inputDeviceInfo == null)
          {
            isReferenceAsAdditionalValue = false;
          }
          else
          {
            isReferenceAsAdditionalValue = inputDeviceInfo.DateTimeItemInfo.IsAvailableReferenceAsAdditionalValue;
          }
          value = value && isReferenceAsAdditionalValue;
        }

        value = value && DataType == DataTypes.Input;
        value = value && AllowToAdd;
        return value;
      }
    }

    /// <summary>
    /// 追加間隔を取得したり、設定したりします。
    /// </summary>
    [Browsable(false)]
    public DateTimeAddIntervalTypes AddInterval
    {
      get
      {
        // Effective interval. It is NotAdd while adding is off. A referencing item takes the
        // referenced item's effective interval.
        DateTimeAddIntervalTypes addInterval;

        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          if (AllowToAdd)
          {
            // Day and OrdinalDay are interchangeable in storage. The project's
            // DateTimeAdditionalDayAsOrdinal setting decides which one is reported, and Day when
            // there is no project. Stored Day with the project flag on reads as OrdinalDay.
            addInterval = ((LayoutFileItemDateTime)mLayoutFileItem).AddInterval;
            switch (addInterval)
            {
              case DateTimeAddIntervalTypes.Day:
              case DateTimeAddIntervalTypes.OrdinalDay:
                {
                  bool isOrdinal;
                  ProjectItemFinder projectFinder = ProjectFinder;
                  if (projectFinder == null)
                  {
                    isOrdinal = false;
                  }
                  else
                  {
                    isOrdinal = projectFinder.DateTimeAdditionalDayAsOrdinal;
                  }
                  if (isOrdinal)
                  {
                    addInterval = DateTimeAddIntervalTypes.OrdinalDay;
                  }
                  else
                  {
                    addInterval = DateTimeAddIntervalTypes.Day;
                  }
                }
                break;
              default:
                break;
            }
          }
          else
          {
            addInterval = DateTimeAddIntervalTypes.NotAdd;
          }
        }
        else
        {
          addInterval = referenceItemDateTime.AddInterval;
        }
        return addInterval;
      }
    }

    /// <summary>
    /// 追加間隔を取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeAddInterval")]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [TypeConverter(typeof(DateTimeAddIntervalForGuiConverter))]
    public DateTimeAddIntervalTypes AddIntervalForGui
    {
      get
      {
        // Same Day and OrdinalDay mapping, but without the AllowToAdd check, so the GUI keeps
        // showing the chosen interval while adding is off.
        DateTimeAddIntervalTypes addInterval;

        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          addInterval = ((LayoutFileItemDateTime)mLayoutFileItem).AddInterval;
          switch (addInterval)
          {
            case DateTimeAddIntervalTypes.Day:
            case DateTimeAddIntervalTypes.OrdinalDay:
              {
                bool isOrdinal;

                ProjectItemFinder projectFinder = ProjectFinder;
                if (projectFinder == null)
                {
                  isOrdinal = false;
                }
                else
                {
                  isOrdinal = projectFinder.DateTimeAdditionalDayAsOrdinal;
                }
                if (isOrdinal)
                {
                  addInterval = DateTimeAddIntervalTypes.OrdinalDay;
                }
                else
                {
                  addInterval = DateTimeAddIntervalTypes.Day;
                }
              }
              break;
            default:
              break;
          }
        }
        else
        {
          addInterval = referenceItemDateTime.AddIntervalForGui;
        }
        return addInterval;
      }
      set
      {
        // OrdinalDay is always stored as Day, and the project setting decides on read. Choosing
        // OrdinalDay while Day is stored therefore writes nothing.
        if (value == DateTimeAddIntervalTypes.OrdinalDay)
        {
          value = DateTimeAddIntervalTypes.Day;
        }
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddIntervalTypes oldValue = fileItemDateTime.AddInterval;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "AddInterval", value);

            // Only the length warning is raised: the interval changes AddValueMax, and so the
            // digit count in DataSetLength.
            PresetTableDefinition presetTableDefinition = PresetTableDefinition;
            if (presetTableDefinition != null)
            {
              this.ShowWarningForDifferenceOfLength(presetTableDefinition);
            }

            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加間隔の有効・無効を判定する値を取得します。
    /// </summary>
    [Browsable(false)]
    public bool IsEnabledAddIntervalForGui
    {
      get
      {
        bool enabled;
        // Reference items are locked. Otherwise the interval can be chosen only while adding is
        // on.
        if (DataType == DataTypes.Reference)
        {
          enabled = false;
        }
        else
        {
          enabled = AllowToAdd;
        }
        return enabled;
      }
    }

    /// <summary>
    /// 個々に加算、減算する値を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [DefaultValue(0)]
    [LocalizedDisplayName("DisplayNameDateTimeAddValue")]
    public int AddValue
    {
      get
      {
        // Effective add value for this item or a referenced one. AddValueMin passes through
        // untouched; other values depend on whether a literal value applies.
        int addValue;
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          addValue = fileItemDateTime.AddValue;
          int addValueMin = AddValueMin;
          // When a literal value does not apply (IsEnabledAddValue false), any stored value other
          // than the minimum reads as AddValueMin. With a data set active the value reads 0, or 1
          // for OrdinalDay.
          if (addValue != addValueMin)
          {
            if (IsEnabledAddValue == false)
            {
              addValue = addValueMin;
            }
          }
        }
        else
        {
          addValue = referenceItemDateTime.AddValue;
        }
        // Capped by interval last. Stored 150 with interval Month reads as 99.
        addValue = Math.Min(addValue, AddValueMax);
        return addValue;
      }
      set
      {
        // Compares with the raw stored value and validates against this item's limits, via the
        // property descriptor, before writing.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int oldValue = fileItemDateTime.AddValue;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            #region アプリケーションの制約に従っているかチェック

            PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "AddValue", false);
            PropertyInputCheck.CheckInputAddValue(value, this, descriptor);

            #endregion

            SetFieldValue(transaction, mLayoutFileItem, "AddValue", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 個々に加算、減算する値を取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public int RawAddValue
    {
      get
      {
        // Like AddValue, but it only forces 0 when adding is off. A data-set or field-reference
        // setting keeps the stored number. InputValue reports this value.
        int addValue;
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          addValue = fileItemDateTime.AddValue;
          if (addValue != 0)
          {
            if (AllowToAdd == false)
            {
              addValue = 0;
            }
          }
        }
        else
        {
          addValue = referenceItemDateTime.RawAddValue;
        }
        // The same AddValueMax cap as AddValue, so an out-of-range stored value is never reported
        // as is.
        addValue = Math.Min(addValue, AddValueMax);
        return addValue;
      }
    }

    /// <summary>
    /// 日時に加算、減算する値の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledAddValue
    {
      get
      {
        // A literal add value applies only while an interval is active and neither a data set nor
        // another field supplies the value. Reference items never use one.
        if (DataType == DataTypes.Reference)
        {
          return false;
        }
        bool enabled = true;
        enabled = enabled && !(AddInterval == DateTimeAddIntervalTypes.NotAdd);
        enabled = enabled && DataSet == false;
        enabled = enabled && AddValueFieldReference == false;
        return enabled;
      }
    }

    /// <summary>
    /// 日時に加算、減算する値の最小値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public int AddValueMin
    {
      get
      {
        // OrdinalDay has minimum 1; every other interval, and NotAdd, allows 0. Reads
        // AddIntervalForGui, so the minimum follows the chosen interval even while adding is off.
        switch (AddIntervalForGui)
        {
          case DateTimeAddIntervalTypes.Year:
          case DateTimeAddIntervalTypes.Month:
          case DateTimeAddIntervalTypes.Day:
          case DateTimeAddIntervalTypes.Hour:
            return 0;
          case DateTimeAddIntervalTypes.OrdinalDay:
            return 1;
          default:
            return 0;
        }
      }
    }

    /// <summary>
    /// 日時に加算、減算する値の個々の値の有効な最大値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public int AddValueMax
    {
      get
      {
        int max;
        // Limits by effective interval: Year 9, Month 99, Day and OrdinalDay 999. Hour and NotAdd
        // fall through to 999 as well. These give 1, 2 or 3 digits for DataSetLength and the
        // reference-length maxima.
        switch (AddInterval)
        {
          case DateTimeAddIntervalTypes.Year:
            max = 9;
            break;
          case DateTimeAddIntervalTypes.Month:
            max = 99;
            break;
          case DateTimeAddIntervalTypes.Day:
          case DateTimeAddIntervalTypes.OrdinalDay:
            max = 999;
            break;
          default:
            max = 999;
            break;
        }
        return max;
      }
    }

    /// <summary>
    /// EmulatorParameter1クラスに指定する入力値を返します。
    /// </summary>
    public override string InputValue
    {
      get
      {
        // Uses RawAddValue, so with adding off the input value is "0" rather than the interval
        // minimum.
        return RawAddValue.ToString(CultureInfo.InvariantCulture);
      }
    }

    /// <summary>
    /// 追加元属性が他のフィールド（参照フィールド）を参照するフィールドの名称を取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeAddValueReferenceFieldName")]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [TypeConverter(typeof(AddValueReferenceFieldNameConverter))]
    public string AddValueReferenceFieldName
    {
      get
      {
        // Stored names are in file form. They are converted to display form through the layout's
        // field list.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string fieldName = fileItemDateTime.AddValueReferenceFieldName;
        LayoutItemFinder finder = LayoutFinder;
        IList<LayoutItemField> allFields = finder?.AllFields;
        if (String.IsNullOrEmpty(fieldName) == false)
        {
          if (finder != null)
          {
            if (allFields != null)
            {
              fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, finder, allFields);
            }
          }
        }

        // A name that matches no current field reads as empty, while the stored name stays
        // unchanged. Without a finder or field list the stored text is returned as is.
        if (String.IsNullOrEmpty(fieldName) == false)
        {
          if (allFields != null)
          {
            bool originalFieldExists = false;
            foreach (LayoutItemField existingField in allFields)
            {
              if (fieldName == existingField.Name)
              {
                originalFieldExists = true;
                break;
              }
            }
            if (!originalFieldExists)
            {
              fieldName = String.Empty;
            }
          }
        }
        return fieldName;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string oldValue = fileItemDateTime.AddValueReferenceFieldName;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // The display name is converted back to file form before it is stored.
            string addValueReferenceFieldName = ConvertReferenceFieldNameFromDisplayToFile(value, LayoutFinder);
            SetFieldValue(transaction, mLayoutFileItem, "AddValueReferenceFieldName", addValueReferenceFieldName);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加元属性が他のフィールド（参照フィールド）を参照するフィールドの名称の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledAddValueReferenceFieldName
    {
      get
      {
        // The field name matters only while the add value is effectively taken from another field.
        bool enabled = AddValueFieldReference;
        return enabled;
      }
    }

    /// <summary>
    /// 追加元属性が他のフィールド（参照フィールド）を参照するフィールドを取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public LayoutItemField AddValueReferenceField
    {
      get
      {
        // Resolves the named field only while AddValueFieldReference is effectively on. Returns
        // null otherwise, and when the name matches nothing.
        LayoutItemField dateTimePartField;
        if (AddValueFieldReference)
        {
          dateTimePartField = GetAddValueReferenceField(LayoutFinder?.AllFields);
        }
        else
        {
          dateTimePartField = null;
        }
        return dateTimePartField;
      }
    }

    /// <summary>
    /// Shared lookup for AddValueReferenceField and GetDataSourceDirectFields. It converts the
    /// stored file-form name to display form and returns the first field in allFields with that
    /// Name. It returns null when the flag is off, the name is empty, allFields is null, or nothing
    /// matches. The list parameter lets the dependency query search the list it was given.
    /// </summary>
    private LayoutItemField GetAddValueReferenceField(IList<LayoutItemField> allFields)
    {
      LayoutItemField dateTimePartField;
      if (AddValueFieldReference)
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string fieldName = fileItemDateTime.AddValueReferenceFieldName;
        LayoutItemFinder finder = LayoutFinder;
        // Conversion needs a finder and a field list; without them the raw stored name is
        // compared.
        if (finder != null && String.IsNullOrEmpty(fieldName) == false)
        {
          if (allFields != null)
          {
            fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, finder, allFields);
          }
        }

        dateTimePartField = null;
        if (String.IsNullOrEmpty(fieldName) == false)
        {
          if (allFields != null)
          {
            foreach (LayoutItemField existingField in allFields)
            {
              if (fieldName == existingField.Name)
              {
                dateTimePartField = existingField;
                break;
              }
            }
          }
        }
      }
      else
      {
        dateTimePartField = null;
      }
      return dateTimePartField;
    }

    /// <summary>
    /// 追加元属性が他のフィールド（参照フィールド）を参照するフィールドの置き換え方式を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueReferenceType")]
    public DateTimeAddValueReferenceTypes AddValueReferenceType
    {
      get
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddValueReferenceTypes addValueReferenceType = fileItemDateTime.AddValueReferenceType;
        return addValueReferenceType;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddValueReferenceTypes oldValue = fileItemDateTime.AddValueReferenceType;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Switching between All and Part changes which start and length values apply, so the
            // size is re-estimated.
            SetFieldValue(transaction, mLayoutFileItem, "AddValueReferenceType", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加元属性が他のフィールド（参照フィールド）を参照するフィールドの置き換え方式の有効・無効を判定する値を取得します。
    /// </summary>
    [Browsable(false)]
    public bool IsEnabledAddValueReferenceType
    {
      get
      {
        // The replacement kind matters only once a referenced field actually resolves.
        bool enabled = AddValueReferenceField != null;
        return enabled;
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照開始文字桁位置を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [DefaultValue(1)]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueReferenceStart")]
    public int AddValueReferenceStart
    {
      get
      {
        // With whole-field replacement (All) the start is always 1, whatever is stored. Only Part
        // uses the stored position.
        if (AddValueReferenceType == DateTimeAddValueReferenceTypes.All)
        {
          return 1;
        }
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int addValueReferenceStart = fileItemDateTime.AddValueReferenceStart;
        return addValueReferenceStart;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int oldValue = fileItemDateTime.AddValueReferenceStart;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            #region アプリケーションの制約に従っているかチェック

            // The new start is range-checked through PropertyInputCheck before anything is stored.
            PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "AddValueReferenceStart", false);
            PropertyInputCheck.CheckInputAddValueReferenceStart(value, this, descriptor);

            #endregion

            SetFieldValue(transaction, mLayoutFileItem, "AddValueReferenceStart", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照開始文字桁位置を取得したり、設定したりします。
    /// </summary>
    [Browsable(false)]
    public int AddValueReferenceStartForGui
    {
      get
      {
        // Raw stored start, so the GUI shows the user's value even while All forces an effective
        // start of 1. The setter goes through the validated AddValueReferenceStart.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int addValueReferenceStart = fileItemDateTime.AddValueReferenceStart;
        return addValueReferenceStart;
      }
      set
      {
        this.AddValueReferenceStart = value;
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照開始文字桁位置の最小値を取得します。
    /// </summary>
    [Browsable(false)]
    public int AddValueReferenceStartMin
    {
      get
      {
        return 1;
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照開始文字桁位置の最大値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public int AddValueReferenceStartMax
    {
      get
      {
        // The referenced field's ReferenceFieldLength is used only when
        // IsEnabledJoinFieldCopyStart accepts position 1; otherwise, and with no resolved field,
        // the maximum is 1.
        int fieldLengthMax;
        LayoutItemField referenceField = AddValueReferenceField;
        if (referenceField == null)
        {
          fieldLengthMax = 1;
        }
        else
        {
          bool enabled
            = LayoutItemField.IsEnabledJoinFieldCopyStart(referenceField, 1);
          if (enabled)
          {
            fieldLengthMax = referenceField.ReferenceFieldLength;
          }
          else
          {
            fieldLengthMax = 1;
          }
        }
        // The device's FieldLengthMax caps the result, and AddValueReferenceStartMin raises it to
        // at least 1. A 20-long field on a device allowing 16 gives 16.
        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
        if (inputDeviceInfo != null)
        {
          int maxByte = inputDeviceInfo.FormatInfo.FieldLengthMax;
          fieldLengthMax = Math.Min(fieldLengthMax, maxByte);
        }

        fieldLengthMax = Math.Max(fieldLengthMax, AddValueReferenceStartMin);

        return fieldLengthMax;
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照開始文字桁位置の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledAddValueReferenceStart
    {
      get
      {
        // Only Part replacement uses a start position, and it needs a resolved field.
        bool enabled = true;
        enabled = enabled && AddValueReferenceType == DateTimeAddValueReferenceTypes.Part;
        if (enabled)
        {
          LayoutItemField referenceField = AddValueReferenceField;
          if (referenceField == null)
          {
            enabled = false;
          }
          else
          {
            LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
            // Stays enabled only while the stored start is a valid copy start within the
            // referenced field.
            enabled
              = LayoutItemField.IsEnabledJoinFieldCopyStart(referenceField, fileItemDateTime.AddValueReferenceStart);
          }
        }
        return enabled;
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照文字列長を取得したり、設定したりします。
    /// </summary>
    [DefaultValue(1)]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueReferenceLength")]
    public int AddValueReferenceLength
    {
      get
      {
        LayoutItemField referenceField;
        // For All, the length is the referenced field's ReferenceFieldLength. For Part, or when no
        // field resolves, the stored length is used.
        if (AddValueReferenceType == DateTimeAddValueReferenceTypes.All)
        {
          referenceField = AddValueReferenceField;
        }
        else
        {
          referenceField = null;
        }
        if (referenceField == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          return fileItemDateTime.AddValueReferenceLength;
        }
        else
        {
          return referenceField.ReferenceFieldLength;
        }
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int oldValue = fileItemDateTime.AddValueReferenceLength;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            #region アプリケーションの制約に従っているかチェック

            PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "AddValueReferenceLength", false);
            // The new length is range-checked before storing; AddValueReferenceLengthMin and Max
            // define the allowed span.
            PropertyInputCheck.CheckInputAddValueReferenceLength(value, this, descriptor);

            #endregion

            SetFieldValue(transaction, mLayoutFileItem, "AddValueReferenceLength", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照文字列長を取得したり、設定したりします。
    /// </summary>
    [Browsable(false)]
    public int AddValueReferenceLengthForGui
    {
      get
      {
        // Raw stored length for the GUI; the setter goes through the validated
        // AddValueReferenceLength.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int addValueReferenceLength = fileItemDateTime.AddValueReferenceLength;
        return addValueReferenceLength;
      }
      set
      {
        this.AddValueReferenceLength = value;
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照文字列長の最小値を取得します。
    /// </summary>
    [Browsable(false)]
    public int AddValueReferenceLengthMin
    {
      get
      {
        int fieldLengthMin;

        // For a sequence field the minimum is set equal to the maximum, so exactly one length is
        // allowed. Other fields allow 1 and up.
        LayoutItemField referenceField = AddValueReferenceField;
        if (referenceField is LayoutItemSequence)
        {
          fieldLengthMin = AddValueReferenceLengthMax;
        }
        else
        {
          fieldLengthMin = 1;
        }
        return fieldLengthMin;
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照文字列長の最大値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public int AddValueReferenceLengthMax
    {
      get
      {
        int fieldLengthMax;

        // Sequence fields are capped at their own Length, others at LengthMax.
        LayoutItemField referenceField = AddValueReferenceField;
        if (referenceField is LayoutItemSequence)
        {
          fieldLengthMax = referenceField.Length;
        }
        else
        {
          fieldLengthMax = LengthMax;
        }
        // Then capped at the digit count of AddValueMax. With interval Month (max 99) and a 5-long
        // sequence the result is min(5, 2) = 2.
        string change = AddValueMax.ToString(CultureInfo.InvariantCulture);
        fieldLengthMax = Math.Min(fieldLengthMax, change.Length);

        return fieldLengthMax;
      }
    }

    /// <summary>
    /// 追加元参照部分置換方式の参照文字列長の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledAddValueReferenceLength
    {
      get
      {
        // Length applies only to Part replacement with a resolved field; All always takes the
        // whole field length.
        bool enabled = true;
        enabled = enabled && AddValueReferenceType == DateTimeAddValueReferenceTypes.Part;
        enabled = enabled && AddValueReferenceField != null;
        return enabled;
      }
    }

    /// <summary>
    /// 追加値を入力するかどうかを取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeInputAddValue")]
    [TypeConverter(typeof(BoolTypeConverter))]
    [DefaultValue(false)]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    public bool InputAddValue
    {
      get
      {
        bool inputAddValue;

        // Only an Input item with adding on can report a typed add value. Other types and disabled
        // adding read false even when the flag is stored. Referencing items copy the referenced
        // value.
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          if (DataType == DataTypes.Input)
          {
            if (AllowToAdd)
            {
              inputAddValue = ((LayoutFileItemDateTime)mLayoutFileItem).InputAddValue;
            }
            else
            {
              inputAddValue = false;
            }
          }
          else
          {
            inputAddValue = false;
          }
        }
        else
        {
          inputAddValue = referenceItemDateTime.InputAddValue;
        }
        return inputAddValue;
      }
      set
      {
        // Writes the raw flag even when the getter currently reports false, so the setting takes
        // effect once Input and adding apply.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool oldValue = fileItemDateTime.InputAddValue;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "InputAddValue", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値を入力するかどうかの有効・無効を判定する値を取得します。
    /// </summary>
    [Browsable(false)]
    public bool IsEnabledInputAddValue
    {
      get
      {
        bool enabled;
        // Unlocked only for Input items with adding on, the same conditions the getter applies.
        if (DataType == DataTypes.Input)
        {
          enabled = AllowToAdd;
        }
        else
        {
          enabled = false;
        }
        return enabled;
      }
    }
    /// <summary>
    /// 追加値入力時の値範囲チェックが有効かどうかを取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsAvailableAdditionalValueInputRangeCheck
    {
      get
      {
        bool available;
        // Without device info, range checks are treated as unavailable.
        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
        if (inputDeviceInfo == null)
        {
          available = false;
        }
        else
        {
          available = inputDeviceInfo.DateTimeItemInfo.IsAvailableAdditionalValueInputRangeCheck;
        }
        return available;
      }
    }

    /// <summary>
    /// 追加値に入力可能最大値が設定されているかどうかを取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [TypeConverter(typeof(BoolTypeConverter))]
    [DefaultValue(false)]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueInputRangeUpperLimit")]
    public bool AddValueInputRangeUpperLimit
    {
      get
      {
        // The stored flag counts only while the device supports range checks and the add value is
        // typed in. Unlike the lower limit, it always reads this item's own record, even when
        // referencing another item.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool addValueInputRangeUpperLimit = fileItemDateTime.AddValueInputRangeUpperLimit;
        return addValueInputRangeUpperLimit && IsAvailableAdditionalValueInputRangeCheck && InputAddValue;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool oldValue = fileItemDateTime.AddValueInputRangeUpperLimit;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeUpperLimit", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          catch (Exception ex)
          {
            // Any exception from the write or resize is caught. The value is written again, the
            // size re-estimated and the message shown as a warning.
            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeUpperLimit", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();

            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値入力時に入力可能最大値を指定する方式を取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeAddValueInputRangeUpperLimitType")]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    public DateTimeAddValueInputRangeTypes AddValueInputRangeUpperLimitType
    {
      get
      {
        // Raw stored kind; whether it matters depends on AddValueInputRangeUpperLimit.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddValueInputRangeTypes addValueInputRangeUpperLimitType
          = fileItemDateTime.AddValueInputRangeUpperLimitType;
        return addValueInputRangeUpperLimitType;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddValueInputRangeTypes oldValue
          = fileItemDateTime.AddValueInputRangeUpperLimitType;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeUpperLimitType", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値に入力可能最大値を取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeAddValueInputRangeUpperLimitValue")]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    public int AddValueInputRangeUpperLimitValue
    {
      get
      {
        // Raw stored limit; it is only used when the upper limit is on and its kind is Fixed.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int value = fileItemDateTime.AddValueInputRangeUpperLimitValue;

        return value;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int oldValue = fileItemDateTime.AddValueInputRangeUpperLimitValue;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            #region アプリケーションの制約に従っているかチェック

            PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "AddValueInputRangeUpperLimitValue", false);
            // Validated before storing. Unlike most setters here, no SetSize follows the write.
            PropertyInputCheck.CheckInputAddValueUpperLimit(value, this, descriptor);

            #endregion

            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeUpperLimitValue", value);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値に入力可能最大値を指定したフィールドの名称を取得したり、設定したりします。
    /// </summary>
    [LocalizedDisplayName("DisplayNameDateTimeAddValueUpperLimitReferenceFieldName")]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [TypeConverter(typeof(AddValueUpperLimitReferenceFieldNameConverter))]
    public string AddValueUpperLimitReferenceFieldName
    {
      get
      {
        // Same file-to-display conversion and existence filter as AddValueReferenceFieldName, for
        // the upper-limit field.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string fieldName = fileItemDateTime.AddValueUpperLimitReferenceFieldName;
        LayoutItemFinder finder = LayoutFinder;
        IList<LayoutItemField> allFields = finder?.AllFields;
        if (String.IsNullOrEmpty(fieldName) == false)
        {
          if (finder != null)
          {
            if (allFields != null)
            {
              fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, finder, allFields);
            }
          }
        }
        if (String.IsNullOrEmpty(fieldName) == false)
        {
          if (allFields != null)
          {
            bool originalFieldExists = false;
            foreach (LayoutItemField existingField in allFields)
            {
              if (fieldName == existingField.Name)
              {
                originalFieldExists = true;
                break;
              }
            }
            if (!originalFieldExists)
            {
              fieldName = String.Empty;
            }
          }
        }
        return fieldName;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string oldValue = fileItemDateTime.AddValueUpperLimitReferenceFieldName;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Converted back to file form before storing, as for the other field-name settings.
            string addValueUpperLimitReferenceFieldName
              = ConvertReferenceFieldNameFromDisplayToFile(value, LayoutFinder);
            SetFieldValue(transaction, mLayoutFileItem, "AddValueUpperLimitReferenceFieldName",
              addValueUpperLimitReferenceFieldName);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値に入力可能最大値を指定したフィールドを取得します。
    /// </summary>
    [Browsable(false)]
    public LayoutItemField AddValueUpperLimitReferenceField
    {
      get
      {
        // Resolved whether or not the upper limit or its Reference kind is active. The consistency
        // checks test those conditions themselves.
        LayoutItemField dateTimePartField;

        LayoutItemFinder finder = LayoutFinder;
        IList<LayoutItemField> allFields = null;
        if (finder != null)
        {
          allFields = finder.AllFields;
        }

        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string fieldName = fileItemDateTime.AddValueUpperLimitReferenceFieldName;
        dateTimePartField = GetAddValueInputRangeReferenceField(allFields, fieldName);

        return dateTimePartField;
      }
    }

    /// <summary>
    /// 追加値に入力可能最大値欄に入力された値がデータセットの文字列長の合計より大きい場合でも追加値規定値を利用できる文字列長の最大値を取得します。
    /// </summary>
    [Browsable(false)]
    public int UpperLimitAddValueReferenceLengthMax
    {
      get
      {
        // Same formula as AddValueReferenceLengthMax, applied to the upper-limit field: the
        // sequence Length or LengthMax, capped at AddValueMax's digit count.
        int fieldLengthMax;

        LayoutItemField referenceField = AddValueUpperLimitReferenceField;
        if (referenceField is LayoutItemSequence)
        {
          fieldLengthMax = referenceField.Length;
        }
        else
        {
          fieldLengthMax = LengthMax;
        }
        string change = AddValueMax.ToString(CultureInfo.InvariantCulture);
        fieldLengthMax = Math.Min(fieldLengthMax, change.Length);

        return fieldLengthMax;
      }
    }

    /// <summary>
    /// Unlike GetAddValueReferenceField it ignores all flags: it converts and looks up whichever
    /// name it is given. Returns null for an empty name, a missing field list, or no match.
    /// </summary>
    private LayoutItemField GetAddValueInputRangeReferenceField(IList<LayoutItemField> allFields, string fieldName)
    {
      LayoutItemField dateTimePartField;

      LayoutItemFinder finder = LayoutFinder;
      if (String.IsNullOrEmpty(fieldName) == false)
      {
        if (finder != null)
        {
          if (allFields != null)
          {
            fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, finder, allFields);
          }
        }
      }

      dateTimePartField = null;
      if (String.IsNullOrEmpty(fieldName) == false)
      {
        if (allFields != null)
        {
          foreach (LayoutItemField existingField in allFields)
          {
            if (fieldName == existingField.Name)
            {
              dateTimePartField = existingField;
              break;
            }
          }
        }
      }
      return dateTimePartField;
    }

    /// <summary>
    /// 追加値に入力可能最小値が設定されているかどうかを取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueInputRangeLowerLimit")]
    [TypeConverter(typeof(BoolTypeConverter))]
    [DefaultValue(false)]
    public bool AddValueInputRangeLowerLimit
    {
      get
      {
        // The lower limit follows a referenced item's flag. The same device and typed-input gates
        // as the upper limit are then applied.
        bool addValueInputRangeLowerLimit;
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          addValueInputRangeLowerLimit = fileItemDateTime.AddValueInputRangeLowerLimit;
        }
        else
        {
          addValueInputRangeLowerLimit = referenceItemDateTime.AddValueInputRangeLowerLimit;
        }
        // With range checks unavailable, or the add value not typed in, this reads false whatever
        // is stored.
        return addValueInputRangeLowerLimit && IsAvailableAdditionalValueInputRangeCheck && InputAddValue;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool oldValue = fileItemDateTime.AddValueInputRangeLowerLimit;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeLowerLimit", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          catch (Exception ex)
          {
            // On any failure the flag is written again and the size re-estimated; the message then
            // appears as a warning, so the change is kept.
            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeLowerLimit", value);
            SetSize();

            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値入力時に入力可能最小値を指定する方式を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueInputRangeLowerLimitType")]
    public DateTimeAddValueInputRangeTypes AddValueInputRangeLowerLimitType
    {
      get
      {
        // Raw stored kind, used by the converter to pick between the value row and the field-name
        // row.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddValueInputRangeTypes addValueInputRangeLowerLimitType
          = fileItemDateTime.AddValueInputRangeLowerLimitType;
        return addValueInputRangeLowerLimitType;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddValueInputRangeTypes oldValue
          = fileItemDateTime.AddValueInputRangeLowerLimitType;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeLowerLimitType", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値に入力可能最小値を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueInputRangeLowerLimitValue")]
    public int AddValueInputRangeLowerLimitValue
    {
      get
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int value = fileItemDateTime.AddValueInputRangeLowerLimitValue;

        return value;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        int oldValue = fileItemDateTime.AddValueInputRangeLowerLimitValue;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            #region アプリケーションの制約に従っているかチェック

            PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "AddValueInputRangeLowerLimitValue", false);
            // Validated before storing; like the upper value, no size re-estimate follows.
            PropertyInputCheck.CheckInputAddValueLowerLimit(value, this, descriptor);

            #endregion

            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeLowerLimitValue", value);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値に入力可能最小値を指定したフィールドの名称を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueLowerLimitReferenceFieldName")]
    [TypeConverter(typeof(AddValueLowerLimitReferenceFieldNameConverter))]
    public string AddValueLowerLimitReferenceFieldName
    {
      get
      {
        // Same conversion and existence filter as the other field-name settings, for the
        // lower-limit field.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string fieldName = fileItemDateTime.AddValueLowerLimitReferenceFieldName;
        LayoutItemFinder finder = LayoutFinder;
        IList<LayoutItemField> allFields = finder?.AllFields;
        if (String.IsNullOrEmpty(fieldName) == false)
        {
          if (finder != null)
          {
            if (allFields != null)
            {
              fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, finder, allFields);
            }
          }
        }
        if (String.IsNullOrEmpty(fieldName) == false)
        {
          if (allFields != null)
          {
            bool originalFieldExists = false;
            foreach (LayoutItemField existingField in allFields)
            {
              if (fieldName == existingField.Name)
              {
                originalFieldExists = true;
                break;
              }
            }
            if (!originalFieldExists)
            {
              fieldName = String.Empty;
            }
          }
        }
        return fieldName;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string oldValue = fileItemDateTime.AddValueLowerLimitReferenceFieldName;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Converted back to file form before storing.
            string addValueLowerLimitReferenceFieldName
              = ConvertReferenceFieldNameFromDisplayToFile(value, LayoutFinder);
            SetFieldValue(transaction, mLayoutFileItem, "AddValueLowerLimitReferenceFieldName",
              addValueLowerLimitReferenceFieldName);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 追加値に入力可能最小値を指定したフィールドを取得します。
    /// </summary>
    [Browsable(false)]
    public LayoutItemField AddValueLowerLimitReferenceField
    {
      get
      {
        // Like the upper-limit field, resolved regardless of whether the lower limit is active.
        LayoutItemField dateTimePartField;

        LayoutItemFinder finder = LayoutFinder;
        IList<LayoutItemField> allFields = null;
        if (finder != null)
        {
          allFields = finder.AllFields;
        }

        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string fieldName = fileItemDateTime.AddValueLowerLimitReferenceFieldName;
        dateTimePartField = GetAddValueInputRangeReferenceField(allFields, fieldName);

        return dateTimePartField;
      }
    }

    /// <summary>
    /// 追加値入力時に入力可能最小値を、特殊属性値から指定したフィールドの値を取得したり、設定したりします。
    /// </summary>
    [TypeConverter(typeof(DateTimeAddValueInputRangeUniqueProcessTypesConverter))]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeAddValueInputRangeLowerLimitSppecialType")]
    [DefaultValue(DateTimeAddValueInputRangeUniqueProcessTypes.None)]
    public DateTimeAddValueInputRangeUniqueProcessTypes AddValueInputRangeUniqueProcessTypes
    {
      get
      {
        // Raw stored mode; getAddValueInputRangeUniqueProcessTypeValue applies it to the
        // lower-limit field's text.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddValueInputRangeUniqueProcessTypes addValueInputRangeUniqueProcessTypes
          = fileItemDateTime.AddValueInputRangeUniqueProcessTypes;
        return addValueInputRangeUniqueProcessTypes;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        DateTimeAddValueInputRangeUniqueProcessTypes oldValue = fileItemDateTime.AddValueInputRangeUniqueProcessTypes;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "AddValueInputRangeUniqueProcessTypes", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 値が位置付けられるフィールドの値から、特殊属性値が求める値を取得します。
    /// </summary>
    public int getAddValueInputRangeUniqueProcessTypeValue(LayoutItemField dateItemField)
    {
      // Derives a lower bound from another field's text. A null field or empty text gives 0.
      int value;

      value = 0;
      if (dateItemField != null && string.IsNullOrEmpty(dateItemField.Text) == false)
      {
        // With None, the text is parsed as it is.
        if (AddValueInputRangeUniqueProcessTypes == DateTimeAddValueInputRangeUniqueProcessTypes.None)
        {
          // int.Parse without a culture uses the current culture and throws on non-numeric text.
          value = int.Parse(dateItemField.Text);
        }
        else if (AddValueInputRangeUniqueProcessTypes == DateTimeAddValueInputRangeUniqueProcessTypes.OneThirdRoundUp)
        {
          int values;
          // OneThirdRoundUp for Day adds 1, divides by 3 rounding up, then subtracts 1. Text "8":
          // 9/3 = 3 with remainder 0, so 3, minus 1 gives 2. Text "9": 10/3 = 3 with remainder 1,
          // so 4, minus 1 gives 3.
          if (AddInterval == DateTimeAddIntervalTypes.Day)
          {
            /// 日の場合
            int day = int.Parse(dateItemField.Text) + 1;
            values = day / 3;
            int tmp = day % 3;
            if (tmp != 0)
            {
              values++;
            }
            values--;
          }
          else if (AddInterval == DateTimeAddIntervalTypes.OrdinalDay)
          {
            /// 通日の場合 （基本通日、3で割り切れる通日は存在しないはずだが、たまたまあった場合は、切り上げしない。）
            int day = int.Parse(dateItemField.Text);
            // For OrdinalDay: divide by 3, rounding up, with no offset. Text "7": 7/3 = 2 with
            // remainder 1, so 3.
            values = day / 3;
            int tmp = day % 3;
            if (tmp != 0)
            {
              values++;
            }
          }
          else
          {
            /// 日以外の場合
            values = int.Parse(dateItemField.Text);
          }
          // values holds the adjusted number here; for intervals other than Day and OrdinalDay it
          // is the parsed text unchanged.
          value = values;
        }
      }
      return value;
    }

    /// <summary>
    /// 追加値に入力可能最小値を指定したフィールドの値がデータセットの文字列長の合計より大きい場合でも追加値規定値を利用できる文字列長の最大値を取得します。
    /// </summary>
    [Browsable(false)]
    public int LowerLimitAddValueReferenceLengthMax
    {
      get
      {
        // Same formula as AddValueReferenceLengthMax, applied to the lower-limit field.
        int fieldLengthMax;

        LayoutItemField referenceField = AddValueLowerLimitReferenceField;
        if (referenceField is LayoutItemSequence)
        {
          fieldLengthMax = referenceField.Length;
        }
        else
        {
          fieldLengthMax = LengthMax;
        }
        string change = AddValueMax.ToString(CultureInfo.InvariantCulture);
        fieldLengthMax = Math.Min(fieldLengthMax, change.Length);

        return fieldLengthMax;
      }
    }

    /// <summary>
    /// 入力可能最大値と入力可能最小値の大小関係を確認する。
    /// </summary>
    public bool checkAddValueUpperLowerLimitConsistencyCheck()
    {
      // Returns true when the lower limit exceeds the upper one. The bounds start at AddValueMax
      // and AddValueMin.
      bool upperReferenceCheck = false;
      bool lowerReferenceCheck = false;
      int upper = AddValueMax;
      int lower = AddValueMin;
      if (AddValueUpperLimitReferenceField != null)
      {
        // A limit counts as a usable reference only if its kind is Reference and the referenced
        // field is an Input field without a data set.
        upperReferenceCheck = this.AddValueInputRangeUpperLimitType == DateTimeAddValueInputRangeTypes.Reference && (AddValueUpperLimitReferenceField.DataType == DataTypes.Input && !AddValueUpperLimitReferenceField.DataSet);
      }
      if (AddValueLowerLimitReferenceField != null)
      {
        lowerReferenceCheck = this.AddValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Reference && (AddValueLowerLimitReferenceField.DataType == DataTypes.Input && !AddValueLowerLimitReferenceField.DataSet);
      }
      if (upperReferenceCheck)
      {
        LayoutItemField UpperReferenceField = AddValueUpperLimitReferenceField;
        if (UpperReferenceField != null && String.IsNullOrEmpty(UpperReferenceField.Text) == false)
        {
          // A usable upper reference with empty text leaves upper at AddValueMax.
          upper = int.Parse(UpperReferenceField.Text);
        }
      }
      if (lowerReferenceCheck)
      {
        LayoutItemField LowerReferenceField = AddValueLowerLimitReferenceField;
        // The lower bound from a reference goes through the unique-process adjustment, so empty
        // text gives 0.
        lower = getAddValueInputRangeUniqueProcessTypeValue(LowerReferenceField);
      }
      // Both limits must be on. Fixed lower 5 against fixed upper 3 returns true. A lower
      // reference on Day with OneThirdRoundUp and text "8" gives 2, which exceeds a fixed upper of
      // 1.
      if (AddValueInputRangeLowerLimit && AddValueInputRangeUpperLimit)
      {
        if (this.AddValueInputRangeUpperLimitType == DateTimeAddValueInputRangeTypes.Fixed)
        {
          if (this.AddValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Fixed)
          {
            if (this.AddValueInputRangeLowerLimitValue > this.AddValueInputRangeUpperLimitValue)
            {
              ///Value With Value
              return true;
            }
          }
          else
          {
            // A lower limit of kind Reference with an unusable field is not compared.
            if (lowerReferenceCheck)
            {
              if (lower > this.AddValueInputRangeUpperLimitValue)
              {
                ///Value With Reference
                return true;
              }
            }
          }
        }
        else
        {
          // An upper limit of kind Reference with an unusable field skips the comparison entirely,
          // so the method returns false.
          if (upperReferenceCheck)
          {
            if (this.AddValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Fixed)
            {
              if (this.AddValueInputRangeLowerLimitValue > upper)
              {
                ///Reference With Value
                return true;
              }
            }
            else
            {
              if (lowerReferenceCheck)
              {
                if (lower > upper)
                {
                  ///Reference With Reference
                  return true;
                }
              }
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// 追加値配置可能範囲上限値チェック
    /// </summary>
    public bool checkAddValueUpperLimitOverRangeCheck()
    {
      // Returns true when an active, usable upper-limit reference holds a number outside
      // AddValueMin to AddValueMax. Fixed upper limits are not checked here.
      bool upperReferenceCheck = false;
      int upper = AddValueMax;
      if (AddValueUpperLimitReferenceField != null)
      {
        upperReferenceCheck = this.AddValueInputRangeUpperLimitType == DateTimeAddValueInputRangeTypes.Reference && (AddValueUpperLimitReferenceField.DataType == DataTypes.Input && !AddValueUpperLimitReferenceField.DataSet);
      }
      if (upperReferenceCheck)
      {
        LayoutItemField UpperReferenceField = AddValueUpperLimitReferenceField;
        if (UpperReferenceField != null && String.IsNullOrEmpty(UpperReferenceField.Text) == false)
        {
          upper = int.Parse(UpperReferenceField.Text);
        }
      }
      // With interval Month (max 99), a referenced field showing 120 fails. Empty text keeps upper
      // at AddValueMax and passes.
      if (AddValueInputRangeUpperLimit)
      {
        if (upperReferenceCheck)
        {
          if (upper > AddValueMax)
          {
            ///Value Larger Equal AddValueMax
            return true;
          }
          if (upper < AddValueMin)
          {
            ///Value Smaller Than checkAddValueMin
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// 追加値配置可能範囲下限値チェック
    /// </summary>
    public bool checkAddValueLowerLimitOverRangeCheck()
    {
      // Lower counterpart: the referenced text is first adjusted by the unique-process mode. With
      // Day and OneThirdRoundUp, "8" becomes 2 before the range test.
      bool lowerReferenceCheck = false;
      int lower = AddValueMin;
      if (AddValueLowerLimitReferenceField != null)
      {
        lowerReferenceCheck = this.AddValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Reference && (AddValueLowerLimitReferenceField.DataType == DataTypes.Input && !AddValueLowerLimitReferenceField.DataSet);
      }
      if (lowerReferenceCheck)
      {
        LayoutItemField LowerReferenceField = AddValueLowerLimitReferenceField;
        lower = getAddValueInputRangeUniqueProcessTypeValue(LowerReferenceField);
      }
      if (AddValueInputRangeLowerLimit)
      {
        if (lowerReferenceCheck)
        {
          if (lower > AddValueMax)
          {
            return true;
          }
          // Empty text yields 0, which fails here only when AddValueMin is 1 (OrdinalDay).
          if (lower < AddValueMin)
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// このフィールドを含んだ特殊属性値から作成される印字タイミングが異なる文言を全角で出力するかどうかを取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [DefaultValue(false)]
    [TypeConverter(typeof(BoolTypeConverter))]
    [LocalizedDisplayName("DisplayNameDateTimeAllowSeparatelyPrinting")]
    public bool AllowSeparatelyPrinting
    {
      get
      {
        bool separtlyPrinting;

        // Reported only when the device supports separate printing and the type is Input;
        // otherwise false whatever is stored.
        if (IsEnabledAllowSeparatelyPrinting)
        {
          LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
          if (referenceItemDateTime == null)
          {
            // Only Input items read their own stored flag.
            if (DataType == DataTypes.Input)
            {
              separtlyPrinting = ((LayoutFileItemDateTime)mLayoutFileItem).AllowSeparatelyPrinting;
            }
            else
            {
              separtlyPrinting = false;
            }
          }
          else
          {
            separtlyPrinting = referenceItemDateTime.AllowSeparatelyPrinting;
          }
        }
        else
        {
          separtlyPrinting = false;
        }
        return separtlyPrinting;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool oldValue = fileItemDateTime.AllowSeparatelyPrinting;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Turning it on first validates the current SeparatelyPrintingStatement. Any
            // exception, including from that check, is caught below: the flag is still written,
            // the size re-estimated, and the message shown as a warning.
            if (value == true)
            {
              #region アプリケーションの制約に従っているかチェック

              PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "SeparatelyPrintingStatement", false);
              PropertyInputCheck.CheckInputSeparatelyPrintingStatement(SeparatelyPrintingStatement, this, descriptor);

              #endregion
            }
            SetFieldValue(transaction, mLayoutFileItem, "AllowSeparatelyPrinting", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          catch (Exception ex)
          {
            SetFieldValue(transaction, mLayoutFileItem, "AllowSeparatelyPrinting", value);
            SetSize();

            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 印字タイミングが異なる文言を別で出力するかの有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledAllowSeparatelyPrinting
    {
      get
      {
        // Needs device support and the Input type; without device info it is locked.
        bool enabled;
        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
        if (inputDeviceInfo == null)
        {
          enabled = false;
        }
        else
        {
          enabled = inputDeviceInfo.DateTimeItemInfo.IsAvailableSeparatelyPrinting;
        }
        enabled = enabled && DataType == DataTypes.Input;
        return enabled;
      }
    }

    /// <summary>
    /// 最初に印字する文言（書き込みデータの場合は、印字する文言を含めた印字全体の文言）全角文字列を取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeSeparatelyPrintingStatement")]
    public string SeparatelyPrintingStatement
    {
      get
      {
        LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
        if (referenceItemDateTime == null)
        {
          return ((LayoutFileItemDateTime)mLayoutFileItem).SeparatelyPrintingStatement;
        }
        return referenceItemDateTime.SeparatelyPrintingStatement;
      }
      set
      {
        // Same validate, write and exception pattern as UserDefinedDateFormat, using the statement
        // check.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        string oldValue = fileItemDateTime.SeparatelyPrintingStatement;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            try
            {
              #region アプリケーションの制約に従っているかチェック

              PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "SeparatelyPrintingStatement", false);
              PropertyInputCheck.CheckInputSeparatelyPrintingStatement(value, this, descriptor);

              #endregion

              SetFieldValue(transaction, mLayoutFileItem, "SeparatelyPrintingStatement", value);

              ///EastAsianWidth変更に備え、サイズ見積り
              SetSize();
            }
            catch (CharNotInRangePrinterFontException ex)
            {
              // A statement with characters outside the printer font's range is still stored and
              // measured before the exception continues.
              SetFieldValue(transaction, mLayoutFileItem, "SeparatelyPrintingStatement", value);
              SetSize();
              throw ex;
            }
          }
          catch (WarningException ex)
          {
            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 最初に印字する文言の有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledSeparatelyPrintingStatement
    {
      get
      {
        bool enabled;
        // Reference items are locked. Otherwise the statement is editable only while separate
        // printing is effectively allowed.
        if (DataType == DataTypes.Reference)
        {
          enabled = false;
        }
        else
        {
          enabled = AllowSeparatelyPrinting;
        }
        return enabled;
      }
    }

    /// <summary>
    /// 印字タイミングが異なる文言を別で出力するかどうかを取得したり、設定したりします。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public SeparatelyPrintingTypes SeparatelyPrinting
    {
      get
      {
        // Reports Off whenever separate printing is not allowed, without clearing the stored mode.
        SeparatelyPrintingTypes separetelyPrinting;
        if (AllowSeparatelyPrinting)
        {
          separetelyPrinting = mSeparetelyPrinting;
        }
        else
        {
          separetelyPrinting = SeparatelyPrintingTypes.Off;
        }
        return separetelyPrinting;
      }
      set
      {
        // Compares with the raw field, not the reported value, so a value can be stored while it
        // reads as Off.
        SeparatelyPrintingTypes oldValue = mSeparetelyPrinting;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Written on this object by field name through the transaction, like the file-record
            // settings.
            SetFieldValue(transaction, this, "mSeparetelyPrinting", value);
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// リアルタイムデータかどうかを取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [DefaultValue(false)]
    [LocalizedDisplayName("DisplayNameDateTimeRealTimeData")]
    [TypeConverter(typeof(BoolTypeConverter))]
    public bool RealTimeData
    {
      get
      {
        // Effective flag. It needs device real-time support and the Input type, and copies a
        // referenced item's value when referencing.
        bool realTimeData;
        if (IsEnabledRealTimeData)
        {
          LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
          if (referenceItemDateTime == null)
          {
            if (DataType == DataTypes.Input)
            {
              realTimeData = ((LayoutFileItemDateTime)mLayoutFileItem).RealTimeData;
            }
            else
            {
              realTimeData = false;
            }
          }
          else
          {
            realTimeData = referenceItemDateTime.RealTimeData;
          }
        }
        else
        {
          realTimeData = false;
        }

        //REAL TIME DATAにON保存されている場合、中身のチェックを行いOFFに強制的に切り替える
        if (ProjectFinder.SuspectedRealTimeDataOFF == true)
        {
          // While ProjectFinder.SuspectedRealTimeDataOFF is true, an item that has not been set
          // explicitly reads false whatever is stored.
          if (mIsChangeRealTimeData == false)
          {
            realTimeData = false;
          }
        } 
        
        return realTimeData;
      }
      set
      {
        // Starts from this item's stored flag.
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool oldValue = fileItemDateTime.RealTimeData;

        //REAL TIME DATAにON保存されている場合、中身のチェックを行いOFFに強制的に切り替える
        if (ProjectFinder.SuspectedRealTimeDataOFF == true)
        {
          if (mIsChangeRealTimeData == false)
          {
            // The same override applies to the old value. Under that project flag, setting true
            // always writes, and setting false writes nothing until the flag has been set
            // explicitly.
            oldValue = false;
          }
        }

        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // The first explicit write also sets mIsChangeRealTimeData through the same
            // transaction, so later reads return the stored flag.
            SetFieldValue(transaction, mLayoutFileItem, "RealTimeData", value);

            //REAL TIME DATAを明示的に操作したことを記録する
            if (mIsChangeRealTimeData == false) SetFieldValue(transaction, this, "mIsChangeRealTimeData", true);

            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// REAL TIME DATAを明示的に操作したかどうかを取得
    /// </summary>
    [Browsable(false)]
    public bool IsChangeRealTimeData
    {
      get
      {
        // Direct access to the session flag, without a transaction or a size update.
        bool isChange = mIsChangeRealTimeData;
        return isChange;
      }
      set
      {
        mIsChangeRealTimeData = value;
      }
    }

    /// <summary>
    /// リアルタイムデータを取得したり、設定したりするのプロパティの有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledRealTimeData
    {
      get
      {
        // Needs a device allowing at least one real-time field, and the Input type.
        bool enabled;
        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
        if (inputDeviceInfo == null)
        {
          enabled = false;
        }
        else
        {
          enabled = inputDeviceInfo.DateTimeItemInfo.RealTimeFieldCountMax > 0;
        }
        enabled = enabled && DataType == DataTypes.Input;
        return enabled;
      }
    }

    /// <summary>
    /// 印字上この項目を編集するかどうかを取得したり、設定したりします。
    /// </summary>
    [DefaultValue(false)]
    [LocalizedDisplayName("DisplayNameDateTimeDisplayBeforePrinting")]
    [TypeConverter(typeof(BoolTypeConverter))]
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    public bool DisplayBeforePrinting
    {
      get
      {
        // Forced true for Input items that type the add value or print separately; otherwise the
        // stored flag applies. Other types, and devices without the feature, read false.
        bool displayed;

        bool isAvailableDisplayBeforePrinting;
        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
        if (inputDeviceInfo == null)
        {
          isAvailableDisplayBeforePrinting = false;
        }
        else
        {
          isAvailableDisplayBeforePrinting = inputDeviceInfo.DateTimeItemInfo.IsAvailableDisplayBeforePrinting;
        }
        if (isAvailableDisplayBeforePrinting)
        {
          LayoutItemDateTime referenceItemDateTime = ReferenceField as LayoutItemDateTime;
          if (referenceItemDateTime == null)
          {
            if (DataType == DataTypes.Input)
            {
              // Either of these makes display before printing mandatory, whatever is stored.
              if ((InputAddValue || AllowSeparatelyPrinting))
              {
                displayed = true;
              }
              else
              {
                displayed = ((LayoutFileItemDateTime)mLayoutFileItem).DisplayBeforePrinting;
              }
            }
            else
            {
              displayed = false;
            }
          }
          else
          {
            displayed = referenceItemDateTime.DisplayBeforePrinting;
          }
        }
        else
        {
          displayed = false;
        }

        return displayed;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool oldValue = fileItemDateTime.DisplayBeforePrinting;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            SetFieldValue(transaction, mLayoutFileItem, "DisplayBeforePrinting", value);

            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 印字上この項目を編集するかの有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledDisplayBeforePrinting
    {
      get
      {
        // Locked exactly when DisplayBeforePrinting is forced on, so the grid cannot clear a value
        // the getter would override.
        bool isAvailableDisplayBeforePrinting;
        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
        if (inputDeviceInfo == null)
        {
          isAvailableDisplayBeforePrinting = false;
        }
        else
        {
          isAvailableDisplayBeforePrinting = inputDeviceInfo.DateTimeItemInfo.IsAvailableDisplayBeforePrinting;
        }
        if (isAvailableDisplayBeforePrinting)
        {
          if (DataType == DataTypes.Input)
          {
            // Unlocked only while neither typed add value nor separate printing forces the value.
            return (!(InputAddValue || AllowSeparatelyPrinting));
          }
        }
        return false;
      }
    }

    /// <summary>
    /// 他の日時項目から参照できるかどうかを取得したり、設定したりします。
    /// </summary>
    [LocalizedCategory("DisplayNameDateTimeCategoryDateTime")]
    [LocalizedDisplayName("DisplayNameDateTimeAllowToRefer")]
    [TypeConverter(typeof(BoolTypeConverter))]
    [DefaultValue(false)]
    public bool AllowToRefer
    {
      get
      {
        // The stored flag counts only while referring is possible (IsEnabledAllowToRefer).
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool allowToRefer = fileItemDateTime.AllowToRefer;
        if (allowToRefer)
        {
          allowToRefer = allowToRefer && IsEnabledAllowToRefer;
        }
        return allowToRefer;
      }
      set
      {
        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
        bool oldValue = fileItemDateTime.AllowToRefer;
        if (oldValue != value)
        {
          LayoutUndoTransaction transaction = StartTransaction();
          try
          {
            // Changing this also changes whether SubItemDateTimeParts and the additional-value
            // sub-item exist.
            SetFieldValue(transaction, mLayoutFileItem, "AllowToRefer", value);
            ///EastAsianWidth変更に備え、サイズ見積り
            SetSize();
          }
          finally
          {
            CommitTransaction(transaction);
          }
        }
      }
    }

    /// <summary>
    /// 他の日時項目から参照できるかどうかの有効・無効を判定する値を取得します。
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsEnabledAllowToRefer
    {
      get
      {
        // Without device info both capabilities are assumed available. With it, the joined-type
        // flag from TextItemInfo or BarcodeItemInfo is enough.
        bool isAvailableDataTypeJoined;
        bool isAvailableDataTypeReference;
        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
        if (inputDeviceInfo == null)
        {
          isAvailableDataTypeJoined = true;
          isAvailableDataTypeReference = true;
        }
        else
        {
          InputDeviceTextItemInfo inputDeviceTextItemInfo = inputDeviceInfo.TextItemInfo;
          isAvailableDataTypeJoined = inputDeviceTextItemInfo.IsAvailableDataTypeJoined;
          InputDeviceBarcodeItemInfo inputDeviceBarcodeItemInfo = inputDeviceInfo.BarcodeItemInfo;
          isAvailableDataTypeReference = inputDeviceBarcodeItemInfo.IsAvailableDataTypeJoined;
        }
        bool enabled = true;
        enabled = enabled && (isAvailableDataTypeJoined || isAvailableDataTypeReference);
        enabled = enabled && DataType == DataTypes.Input;
        // Also needs the Input type and a positive Length, that is, a non-empty combined format.
        enabled = enabled && Length > 0;
        return enabled;
      }
    }

    /// <summary>
    /// 和暦の年に対する加算値を取得します。
    /// </summary>
    [Browsable(false)]
    public int EraAdditionalValue
    {
      get
      {
        // 0 without a project; otherwise the project's configured era offset.
        int value;
        ProjectItemFinder projectFinder = ProjectFinder;
        if (projectFinder == null)
        {
          value = 0;
        }
        else
        {
          value = projectFinder.UserConfiguration.EraAdditionalValue;
        }
        return value;
      }
    }

    /// <summary>
    /// 矩形反転を調整するかを判断する値のUIコンポーネントが有効か
    /// </summary>
    [Browsable(false)]
    public override bool IsEnabledUseRectangleAdjust
    {
      get
      {
        return base.IsEnabledUseRectangleAdjust;
      }
    }

    /// <summary>
    /// 矩形反転の調整の有効、無効を判定する値を取得します。
    /// </summary>
    [Browsable(false)]
    public override bool IsEnabledRectangleAdjust
    {
      get
      {
        return base.IsEnabledRectangleAdjust;
      }
    }

    /// <summary>
    /// ファームウェア2.xxでの印字方法のラベルであるかの判定する値を取得します。
    /// </summary>
    [Browsable(false)]
    public override bool IsEnabledTextEditingForLorveVelCompatibility
    {
      get
      {
        // Without printer info this is false.
        PrinterInfo printerInfo = PrinterInfo;
        bool value;
        if (printerInfo == null)
        {
          value = false;
        }
        else
        {
          // True only for a non-outline printer font on a printer that supports area definitions.
          value = printerInfo.ModificationInfo.IsAvailableAreaDefinition && FontType == FontTypes.PrinterFont && IsOutlineFont == false;
        }

        return value;
      }
    }
    #region public メソッド

    /// <summary>
    /// プリンタに出力可能かどうかを判定する値を取得します。
    /// </summary>
    /// <param name="mode">フィールドが配置されるビューの種類を表す EditMode 列挙型の値。</param>
    public override bool IsPrintableItem(LayoutItem.EditMode mode)
    {
      // An empty combined format never prints, whatever Printable says. The mode argument is not
      // used.
      bool value;
      if (String.IsNullOrEmpty(Format))
      {
        value = false;
      }
      else
      {
        value = Printable;
      }
      return value;
    }

    /// <summary>
    /// <see cref="EmulatorParameter1" />クラスに指定する時（9、10の位が出力されない）印字エミュレーションに対応した入力値を取得したり、設定したりします。
    /// </summary>
    /// <param name="value">入力値。</param>
    /// <param name="testPrint">時印字エミュレーションフラグ。</param>
    public override void SetInputValueWithCheck(string value, bool testPrint)
    {
      // Steps in order: emulator-specific check on the raw string, numeric parse, range check,
      // then assignment through AddValue. The AddValue setter validates again and opens its own
      // transaction. "007" parses to 7.
      PropertyInputCheck.CheckInputEmulator(value, this, Name, testPrint);
      int change;
      try
      {
        // Non-numeric text is rewrapped as a FormatException that names the field.
        change = int.Parse(value, CultureInfo.InvariantCulture);
      }
      catch (Exception e)
      {
        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNotNumericError, Name);
        throw new System.FormatException(message, e);
      }

      PropertyInputCheck.CheckInputAddValue(change, this, Name);

      // Storing through the property keeps the undo and resize behaviour of the AddValue setter.
      AddValue = change;
    }

    /// <summary>
    /// <see cref="EmulatorParameter1" />クラスで指定したデータセットの値が設定されているフィールドの値として、初期データとして保存されているかの判定をする。
    /// </summary>
    /// <param name="checkValue">チェック値。</param>
    public override void CanInputDataSetValue(string checkValue)
    {
      // Validation only: the same parse and range check as SetInputValueWithCheck, with nothing
      // stored.
      int change;
      try
      {
        change = int.Parse(checkValue, CultureInfo.InvariantCulture);
      }
      catch (Exception e)
      {
        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNotNumericError, Name);
        throw new System.FormatException(message, e);
      }

      PropertyInputCheck.CheckInputAddValue(change, this, Name);
    }

    /// <summary>
    /// 変更可能かどうかを判定する値を取得します
    /// </summary>
    protected override IList<LayoutItemField> GetDataSourceDirectFields(IList<LayoutItemField> allFields)
    {
      // Starts from the base class's direct sources and copies them into a list that can be
      // extended.
      IList<LayoutItemField> allItems = base.GetDataSourceDirectFields(allFields);

      List<LayoutItemField> result = new List<LayoutItemField>(allItems);
      // When the add value comes from another field, that field is added as a data source once.
      // Reference items rely on the base list only.
      if (DataType != DataTypes.Reference && AddValueFieldReference)
      {
        LayoutItemField referenceField = GetAddValueReferenceField(allFields);
        if (referenceField != null)
        {
          bool contains = result.Contains(referenceField);
          if (!contains)
          {
            result.Add(referenceField);
          }
        }
      }
      // Returned read-only, so callers cannot change the combined list.
      return result.AsReadOnly();
    }

    /// <summary>
    /// 編集属性値の結果を保持するための <see cref="EditField" /> クラスを取得します。
    /// </summary>
    /// <param name="mode">このフィールドが表示されているビューの種類を表す <see cref="LayoutItem.EditMode" /> 列挙型のメンバ。</param>
    public override EditField GetPreEditField(LayoutItem.EditMode mode)
    {
      // Pre-edit rendering for page 1, delegated to EditDateTime.
      EditDateTime editResult = EditDateTime.GetPreEditResult(this, mode, 1);
      return editResult;
    }

    /// <summary>
    /// 編集属性値の結果を保持するための <see cref="EditField" /> クラスを取得します。
    /// </summary>
    /// <param name="mode">このフィールドが表示されているビューの種類を表す <see cref="LayoutItem.EditMode" /> 列挙型のメンバ。</param>
    public override EditField GetEditField(LayoutItem.EditMode mode)
    {
      // The overload without a page renders page 1; Text, Length and SetSize all rely on
      // EditDateTime through these methods.
      EditDateTime editResult = EditDateTime.GetEditResult(this, mode, 1);
      return editResult;
    }

    /// <summary>
    /// 編集属性値の結果を保持するための <see cref="EditField" /> クラスを取得します。
    /// </summary>
    /// <param name="mode">このフィールドが表示されているビューの種類を表す <see cref="LayoutItem.EditMode" /> 列挙型のメンバ。</param>
    public override EditField GetEditField(LayoutItem.EditMode mode, int page)
    {
      // The page is passed through, so multi-page rendering can differ per page.
      EditDateTime editResult = EditDateTime.GetEditResult(this, mode, page);
      return editResult;
    }

    #endregion

    #region protected メソッド

    /// <summary>
    /// この項目のファイル情報を作成します。
    /// </summary>
    protected override LayoutFileItem CreateLayoutFileItem()
    {
      // Supplies the date/time file record that mLayoutFileItem is cast to throughout this class;
      // another record type would make those casts throw.
      return new LayoutFileItemDateTime();
    }

    /// <summary>
    /// 年月日と時分秒に関する書式を初期化します。
    /// </summary>
    protected void InitializeDateTimeFormat()
    {
      // All writes happen in one transaction, committed in finally.
      LayoutUndoTransaction transaction = StartTransaction();
      try
      {
        InputDeviceDateStandardFormatInfo defaultDateFormat;
        InputDeviceTimeStandardFormatInfo defaultTimeFormat;

        InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
        PrinterInfo printerInfo = PrinterInfo;
        if (inputDeviceInfo == null || printerInfo == null)
        {
          defaultDateFormat = null;
          defaultTimeFormat = null;
        }
        else
        {
          // Takes the first standard date and time formats the input device lists for the
          // printer's country.
          PrinterCountryType country = printerInfo.Country;
          InputDeviceDateTimeItemInfo inputDeviceDateTimeItemInfo = inputDeviceInfo.DateTimeItemInfo;
          IList<InputDeviceDateStandardFormatInfo> standardDateFormats
            = inputDeviceDateTimeItemInfo.GetDateStandardFormats(country);
          // An empty list leaves no default, which leads to the user-defined branch below.
          if (standardDateFormats.Count > 0)
          {
            defaultDateFormat = standardDateFormats[0];
          }
          else
          {
            defaultDateFormat = null;
          }

          IList<InputDeviceTimeStandardFormatInfo> standardTimeFormats
            = inputDeviceDateTimeItemInfo.GetTimeStandardFormats(country);
          if (standardTimeFormats.Count > 0)
          {
            defaultTimeFormat = standardTimeFormats[0];
          }
          else
          {
            defaultTimeFormat = null;
          }
        }

        // With no device info, no printer info, or no standard date format, the user-defined date
        // flag is set, and the stored user-defined codes are kept.
        if (defaultDateFormat == null)
        {
          SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedDateFormat", true);
        }
        else
        {
          // A standard date format brings its own filling, so both are copied with the flag
          // cleared.
          SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedDateFormat", false);
          SetFieldValue(transaction, mLayoutFileItem, "DateFormat", defaultDateFormat.Format);
          SetFieldValue(transaction, mLayoutFileItem, "Filling", defaultDateFormat.Filling);
        }

        if (defaultTimeFormat == null)
        {
          SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedTimeFormat", true);
        }
        else
        {
          // A standard time format brings hour and minute filling, copied together.
          SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedTimeFormat", false);
          SetFieldValue(transaction, mLayoutFileItem, "TimeFormat", defaultTimeFormat.Format);
          SetFieldValue(transaction, mLayoutFileItem, "HourFilling", defaultTimeFormat.HourFilling);
          SetFieldValue(transaction, mLayoutFileItem, "MinuteFilling", defaultTimeFormat.MinuteFilling);
        }
      }
      finally
      {
        CommitTransaction(transaction);
      }
    }

    /// <summary>
    /// 追加値に関する設定を初期化します。
    /// </summary>
    protected void InitializeAddValue()
    {
      // The transaction is opened before the temporary AllowToAdd change.
      LayoutUndoTransaction transaction = StartTransaction();

      LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;

      // AllowToAddプロパティをtrueにしないと、AddValueプロパティの設定は、正常終了しないので、一時的に変更する。
      bool allowToAdd = fileItemDateTime.AllowToAdd;
      // Written directly on the record, outside the transaction, and restored in finally whatever
      // SetFieldValue does.
      fileItemDateTime.AllowToAdd = true;
      try
      {
        // AddValueMin depends only on AddIntervalForGui, so this stores 1 for OrdinalDay and 0 for
        // every other interval.
        SetFieldValue(transaction, mLayoutFileItem, "AddValue", AddValueMin);
      }
      finally
      {
        fileItemDateTime.AllowToAdd = allowToAdd;
        CommitTransaction(transaction);
      }
    }

    /// <summary>
    /// フィールドの表示サイズを設定し、この項目へ参照されている項目の表示サイズも設定します。
    /// </summary>
    /// <param name="mode">フィールドが配置されるビューの種類を表す EditMode 列挙型の値。</param>
    /// <param name="page">ページ番号</param>
    /// <param name="allItems">変更対象項目。</param>
    /// <param name="isRelativeSettingForce">相対座標再計算：強制実行の判断フラグ</param>
    /// <returns>この項目から参照されている項目の一覧。</returns>
    public override IList<LayoutItem> SetSize(LayoutItem.EditMode mode, int page, IList<LayoutItem> excludedItems,
      bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
    {
      IList<LayoutItem> destinationItems;
      // Opens the transaction with StartTransactionIfWorking and always commits in finally.
      LayoutUndoTransaction transaction = StartTransactionIfWorking();
      try
      {
        // Measures only when forced or when the item is not free-size. Relative positions and
        // dependent items are updated either way.
        if (force || !FreeSize)
        {
          string text;
          string standardText;
          bool needsLineBreaksCorrection;

          EditField editField = GetEditField(mode, page);
          bool isDataValue;
          LayoutItemField referenceField = ReferenceField;
          if (referenceField == null)
          {
            // A data set on this item, or on the referenced item when referencing, counts as a
            // data value.
            isDataValue = DataSet;
          }
          else
          {
            isDataValue = referenceField.DataSet;
          }
          // Input results, defined areas and data values are measured on text padded to
          // FieldLength with left-aligned space filling, so the box fits the full field width
          // rather than the current value.
          if (editField.Result == EditField.EditResultType.Input || IsAreaDefined || isDataValue)
          {
            text = EditField.EditFilling(editField.Text, FillingTypes.AlignLeftWithSpace, FieldLength, Encoding);
            needsLineBreaksCorrection = false;

            // The separate-printing statement is measured as a second candidate only when separate
            // printing is allowed.
            if (AllowSeparatelyPrinting)
            {
              standardText = SeparatelyPrintingStatement;
            }
            else
            {
              standardText = null;
            }
          }
          else
          {
            /// 入力項目でない場合は、埋め込みフォントの計算時に間違った値となるのを避ける
            text = editField.Text;
            needsLineBreaksCorrection = true;
            standardText = null;
          }

          /// 編集結果文字列が空ならば、標準文字列
          if (String.IsNullOrEmpty(text))
          {
            // An empty result falls back to the field's name, so a blank item still gets a size.
            text = EditField.GetFieldName(this);
            needsLineBreaksCorrection = true;
          }

          IEditExChar editExChar = editField as IEditExChar;
          // Line-break correction is applied to the main text only when it was not padded to
          // FieldLength.
          Size textSize = GetTextExtent(text, needsLineBreaksCorrection, editExChar);
          Size separetelyPrintingSize;
          if (String.IsNullOrEmpty(standardText))
          {
            separetelyPrintingSize = new Size();
          }
          else
          {
            // The statement is always measured with line-break correction.
            separetelyPrintingSize = GetTextExtent(standardText, true, editExChar);
          }
          // Width and height are each the larger of the two texts. Text 120x30 with a 150x20
          // statement gives 150x30.
          int tmpWidth = Math.Max(textSize.Width, separetelyPrintingSize.Width);
          int tmpHeight = Math.Max(textSize.Height, separetelyPrintingSize.Height);

          //２２の場合は１を上書きする。(常に２２側が大きい)両者で指定が無ければ、書式１での設定となる。
          //当初書式１には無かったが、後及し追加されたため仕様が矛盾している。

          if (IsEnabledRectangleAdjust)
          {
            //矩形反転調整２２　利用の場合
            if (IsChangedDetailDialogRectangleAdjust)
            {
              // The detail-dialog adjustment is added as is, without range clamping.
              tmpWidth = tmpWidth + RectangleAdjustDot;
            }
            //矩形反転調整２　利用の場合                   //２２利用と２利用は同時に使えない
            else if (RectangleAdjustDot != 0)
            {
              // Otherwise a non-zero RectangleAdjustDot is added when it lies within its minimum
              // and maximum.
              int RecAdj = RectangleAdjustDot;
              int RecAdjMin = RectangleAdjustMinDot;
              int RecAdjMax = RectangleAdjustMaxDot;

              if (RectangleAdjustDot >= RectangleAdjustMinDot &&
                  RectangleAdjustDot <= RectangleAdjustMaxDot)
              {
                //調整設定範囲内
                tmpWidth = tmpWidth + RecAdj;
              }
              else if (RectangleAdjustDot < RectangleAdjustMinDot)
              {
                //調整設定範囲未満
                RectangleAdjust = RectangleAdjustMin; //調整設定最小値を代わりに使用
                // Below the range, RectangleAdjust is reset to RectangleAdjustMin and the minimum
                // dot count is added instead.
                tmpWidth = tmpWidth + RecAdjMin;
              }
              else
              {
                //調整設定範囲以上
                RectangleAdjust = RectangleAdjustMax; //調整設定最大値を代わりに使用
                // Above the range, it is reset to RectangleAdjustMax and the maximum dot count is
                // added. For a range of -2 to 4 dots, 6 adds 4.
                tmpWidth = tmpWidth + RecAdjMax;
              }
            }
          }

          // Width and height are written through the same transaction as the rest of the resize.
          SetFieldValue(transaction, mLayoutFileItem, "Width", tmpWidth);
          SetFieldValue(transaction, mLayoutFileItem, "Height", tmpHeight);
        }

        if (IsVariableLabel)
        {
          // Variable labels also reposition the layout's user-relative items, honouring the force
          // flag.
          ResetRelativePositionObject(this, LayoutFinder.UserRelativeItems, transaction, mode, isRelativeSettingForce);
        }

        // Returns the list SetSizeDestinationItems computes for this item.
        destinationItems = SetSizeDestinationItems(mode, page, excludedItems, allItems);
      }
      finally
      {
        CommitTransaction(transaction);
      }
      return destinationItems;
    }

    /// <summary>
    /// 参照しているフィールド名を変更するメソッド。
    /// </summary>
    /// <param name="oldValue">変更前フィールド名。</param>
    /// <param name="newValue">変更後フィールド名。</param>
    public override bool ChangeReferenceFieldName(string oldValue, string newValue)
    {
      bool isChanged;
      LayoutUndoTransaction transaction = StartTransaction();
      try
      {
        // The base class renames its own references first; the three add-value names are then
        // checked against the old name in file form.
        isChanged = base.ChangeReferenceFieldName(oldValue, newValue);

        LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;

        // Each matching name is rewritten separately, and any rewrite makes the result true.
        if (fileItemDateTime.AddValueReferenceFieldName == oldValue)
        {
          SetFieldValue(transaction, mLayoutFileItem, "AddValueReferenceFieldName", newValue);
          isChanged = true;
        }
        if (fileItemDateTime.AddValueUpperLimitReferenceFieldName == oldValue)
        {
          SetFieldValue(transaction, mLayoutFileItem, "AddValueUpperLimitReferenceFieldName", newValue);
          isChanged = true;
        }
        if (fileItemDateTime.AddValueLowerLimitReferenceFieldName == oldValue)
        {
          SetFieldValue(transaction, mLayoutFileItem, "AddValueLowerLimitReferenceFieldName", newValue);
          isChanged = true;
        }
      }
      finally
      {
        CommitTransaction(transaction);
      }
      return isChanged;
    }

    /// <summary>
    /// 指定したフィールドが、引数で指定した参照種別に使用できるかどうかを判定します。
    /// </summary>
    /// <param name="referenceField">判定対象のフィールド。</param>
    /// <param name="fieldReferenceType">参照の方法を表す <see cref="LayoutItemField.FieldReferenceTypes" /> 列挙型の値。</param>
    /// <param name="allFields">参照関係を調べるフィールドの一覧。</param>
    public override ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField,
      FieldReferenceTypes fieldReferenceType, IList<LayoutItemField> allFields)
    {
      // Narrows the base decision: it is only tightened here, never widened.
      ReferenceFieldAllowedTypes allowedType = base.IsAllowedReferenceField(referenceField, fieldReferenceType, allFields);
      if (allowedType == ReferenceFieldAllowedTypes.Allowed)
      {
        switch (fieldReferenceType)
        {
          case FieldReferenceTypes.Reference:
            // As a Reference source only another date/time item is allowed.
            if (referenceField is LayoutItemDateTime)
            {
              allowedType = ReferenceFieldAllowedTypes.Allowed;
            }
            else
            {
              allowedType = ReferenceFieldAllowedTypes.NotAllowed;
            }
            break;
          // Joins are always refused, matching CheckEnabledDataTypeJoined.
          case FieldReferenceTypes.Join:
          default:
            allowedType = ReferenceFieldAllowedTypes.NotAllowed;
            break;
        }
      }

      if (allowedType == ReferenceFieldAllowedTypes.Allowed)
      {
        // Binary data is refused in every case.
        if (referenceField is LayoutItemBinaryData)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }
      }

      return allowedType;
    }

    /// <summary>
    /// 印字調整データ時刻項目に追加値に関する設定の参照先として設定が可能な項目一覧を取得します。
    /// </summary>
    public IList<LayoutItemField> GetAllowedAdditionalValueReferenceFields()
    {
      // Candidates for AddValueReferenceFieldName: every non-null layout field that passes
      // IsAllowedAdditionalValueReferenceField, in layout order. Empty without a layout finder.
      List<LayoutItemField> allowedItems = new List<LayoutItemField>();
      LayoutItemFinder layoutFinder = LayoutFinder;
      if (layoutFinder != null)
      {
        IList<LayoutItemField> allFields = layoutFinder.AllFields;
        foreach (LayoutItemField referenceField in allFields)
        {
          if (referenceField != null)
          {
            ReferenceFieldAllowedTypes type
              = IsAllowedAdditionalValueReferenceField(referenceField, allFields);
            if (type == ReferenceFieldAllowedTypes.Allowed)
            {
              allowedItems.Add(referenceField);
            }
          }
        }
      }
      return allowedItems;
    }

    /// <summary>
    /// 指定したフィールドが、追加値に関する設定の参照先に使用できるかどうかを判定します。
    /// </summary>
    public ReferenceFieldAllowedTypes IsAllowedAdditionalValueReferenceField(LayoutItemField referenceField,
      IList<LayoutItemField> allFields)
    {
      // Starts from the base join rule.
      ReferenceFieldAllowedTypes allowedType
        = base.IsAllowedReferenceField(referenceField, FieldReferenceTypes.Join, allFields);
      if (allowedType == ReferenceFieldAllowedTypes.Allowed)
      {
        // Then refuses date/time items and their parts, split results, sequences, table inputs,
        // printer numbers, print quantities and binary data.
        if (referenceField is LayoutItemDateTime)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }
        else if (referenceField is LayoutItemDateTimePart)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }
        else if (referenceField is LayoutItemSplitResult)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }
        else if (referenceField is LayoutItemSequence)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }
        else if (referenceField is LayoutItemTableInput)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }
        else if (referenceField is LayoutItemPrinterNo)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }
        else if (referenceField is LayoutItemPrintQuantity)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }
        else if (referenceField is LayoutItemBinaryData)
        {
          allowedType = ReferenceFieldAllowedTypes.NotAllowed;
        }

        // Also refuses any field with a print quantity among its data sources.
        IList<LayoutItemField> dataSourceFields = referenceField.GetDataSourceFields(allFields);
        foreach (LayoutItemField field in dataSourceFields)
        {
          if (field is LayoutItemPrintQuantity)
          {
            allowedType = ReferenceFieldAllowedTypes.NotAllowed;
            break;
          }
        }
      }
      return allowedType;
    }

    /// <summary>
    /// 印字調整データ時刻項目に時刻範囲方式配置可能上限値に関する設定の参照先として設定が可能な項目一覧を取得します。
    /// </summary>
    public IList<LayoutItemField> GetAllowedAdditionalValueInputRangeReferenceFields()
    {
      // Same filter as the add-value candidates, so range-limit fields come from the same set.
      List<LayoutItemField> allowedItems = new List<LayoutItemField>();
      LayoutItemFinder layoutFinder = LayoutFinder;
      if (layoutFinder != null)
      {
        IList<LayoutItemField> allFields = layoutFinder.AllFields;
        foreach (LayoutItemField referenceField in allFields)
        {
          if (referenceField != null)
          {
            ReferenceFieldAllowedTypes type
              = IsAllowedAdditionalValueReferenceField(referenceField, allFields);
            if (type == ReferenceFieldAllowedTypes.Allowed)
            {
              allowedItems.Add(referenceField);
            }
          }
        }
      }
      return allowedItems;
    }

    /// <summary>
    /// プレビュー前の準備処理
    /// </summary>
    public override void PrepareToPreview()
    {
      // Before preview, an add value that comes from another field and is typed in is evaluated
      // once in Design mode and stored in AddValue.
      if (this.AddValueFieldReference && this.InputAddValue)
      {
        try
        {
          bool isReplaceRef;
          this.AddValue
            = EditDateTime.EditDateTimeAdditionalValue(this, LayoutItem.EditMode.Design, 1, out isReplaceRef);
        }
        catch
        {
          // If evaluation fails for any reason, AddValueMin is stored instead, so preview still
          // proceeds.
          this.AddValue
            = this.AddValueMin;
        }
      }
      // The base preparation always runs afterwards.
      base.PrepareToPreview();
    }

    /// <summary>
    /// 出力装置を変更する前に、変更の影響を受ける項目をあらかじめ確認し、装置の種類変更においてサポートしていない属性をクリアもしくは項目自体削除を行います。
    /// </summary>
    /// <param name="newDeviceInfo">変更後の出力装置情報。</param>
    /// <returns>変更の影響をあらかじめ確認した内容。</returns>
    public override OperationMessageCollection ChangePrinter(DalleTro.PrinterInfos.DeviceInfo newDeviceInfo)
    {
      // Returns an empty collection when neither the printer number nor the input device type
      // changes.
      OperationMessageCollection messages = new OperationMessageCollection();
      //変更先が現在と同じでなければ
      if (newDeviceInfo.PrinterInfo.No != PrinterNo ||
          newDeviceInfo.InputDeviceInfo.DeviceTypeString != InputDeviceType)
      {

        //'時刻項目ミュレーションをサポートしていない機種では、編集できなくする。
        if (newDeviceInfo.InputDeviceInfo.IsAvailableDateTime == false)
        {
          // A target without date/time support refuses the whole change before anything is
          // written.
          throw new System.NotSupportedException(ErrorMessage.PasteDateTimeError);
        }

        // All format adjustments and the base changes share one transaction.
        LayoutUndoTransaction transaction = StartTransaction();

        try
        {
          LayoutFileItemDateTime fileItemDateTime = (LayoutFileItemDateTime)mLayoutFileItem;
          InputDeviceInfo inputDeviceInfo = newDeviceInfo.InputDeviceInfo;
          PrinterInfo printerInfo = newDeviceInfo.PrinterInfo;

          PrinterCountryType country = printerInfo.Country;
          InputDeviceDateTimeItemInfo inputDeviceDateTimeItemInfo = inputDeviceInfo.DateTimeItemInfo;
          IList<InputDeviceDateStandardFormatInfo> standardDateFormats
            = inputDeviceDateTimeItemInfo.GetDateStandardFormats(country);

          // The current date format counts as standard if it is empty, or if it matches one of the
          // new device's standard formats in both code and filling.
          bool isFormatStandard = false;
          if (fileItemDateTime.DateFormat == "")
          {
            isFormatStandard = true;
          }
          else
          {
            foreach (InputDeviceDateStandardFormatInfo standardFormat in standardDateFormats)
            {
              bool fd = standardFormat.Format == fileItemDateTime.DateFormat;
              bool fld = standardFormat.Filling == fileItemDateTime.Filling;
              if (fd == true)
              {
                if (fld == true)
                {
                  isFormatStandard = true;
                  break;
                }
              }
            }
          }
          // A non-standard format is kept as the user-defined format. The copy happens only when
          // the user-defined format is not already in use, so existing custom codes are not
          // overwritten.
          if (!isFormatStandard)
          {
            if (fileItemDateTime.UseUserDefinedDateFormat == false)
            {
              SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedDateFormat", true);
              SetFieldValue(transaction, mLayoutFileItem, "UserDefinedDateFormat", fileItemDateTime.DateFormat);
              SetFieldValue(transaction, mLayoutFileItem, "UserDefinedFilling", fileItemDateTime.Filling);
            }
            // The standard slot is then reset to the device's first standard format, if it has
            // one.
            if (standardDateFormats.Count > 0)
            {
              InputDeviceDateStandardFormatInfo standardFormat = standardDateFormats[0];
              SetFieldValue(transaction, mLayoutFileItem, "DateFormat", standardFormat.Format);
              SetFieldValue(transaction, mLayoutFileItem, "Filling", standardFormat.Filling);
            }
          }

          {
            IList<InputDeviceTimeStandardFormatInfo> standardTimeFormats
              = inputDeviceDateTimeItemInfo.GetTimeStandardFormats(country);

            // Same test for the time format, which must match in code and in both hour and minute
            // filling.
            bool isTimeStandard = false;
            if (fileItemDateTime.TimeFormat == "")
            {
              isTimeStandard = true;
            }
            else
            {
              foreach (InputDeviceTimeStandardFormatInfo standardFormat in standardTimeFormats)
              {
                bool can = standardFormat.Format == fileItemDateTime.TimeFormat;
                bool fhhf = standardFormat.HourFilling == fileItemDateTime.HourFilling;
                bool fmf = standardFormat.MinuteFilling == fileItemDateTime.MinuteFilling;
                if (can == true)
                {
                  if (fhhf == true)
                  {
                    if (fmf == true)
                    {
                      isTimeStandard = true;
                      break;
                    }
                  }
                }
              }
            }
            if (!isTimeStandard)
            {
              // The non-standard time settings move into the user-defined time fields.
              if (fileItemDateTime.UseUserDefinedTimeFormat == false)
              {
                SetFieldValue(transaction, mLayoutFileItem, "UseUserDefinedTimeFormat", true);
                SetFieldValue(transaction, mLayoutFileItem, "UserDefinedTimeFormat", fileItemDateTime.TimeFormat);
                SetFieldValue(transaction, mLayoutFileItem, "UserDefinedHourFilling", fileItemDateTime.HourFilling);
                SetFieldValue(transaction, mLayoutFileItem, "UserDefinedMinuteFilling", fileItemDateTime.MinuteFilling);
              }
              // The standard time slot is reset to the device's first entry, if any.
              if (standardTimeFormats.Count > 0)
              {
                InputDeviceTimeStandardFormatInfo standardFormat = standardTimeFormats[0];
                SetFieldValue(transaction, mLayoutFileItem, "TimeFormat", standardFormat.Format);
                SetFieldValue(transaction, mLayoutFileItem, "HourFilling", standardFormat.HourFilling);
                SetFieldValue(transaction, mLayoutFileItem, "MinuteFilling", standardFormat.MinuteFilling);
              }
            }
          }

          //'基本クラス処理
          {
            // Base-class changes run inside the same transaction, and their messages are appended.
            OperationMessageCollection baseMessages = base.ChangePrinter(newDeviceInfo);
            if (baseMessages != null)
            {
              messages.AddRange(baseMessages);
            }
          }
        }
        finally
        {
          CommitTransaction(transaction);
        }
      }
      return messages;
    }

    #endregion
  }
}
