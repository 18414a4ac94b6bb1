/*
 * Holds the shared behaviour of unprocessed layout field items. Property getters use DataType,
 * FontType, TableConversion and the join settings to decide whether an item can be resized,
 * reversed, input, displayed, logged or checked, and how many fields it adds. Settings such as
 * SaveInputValue are read from and written to the underlying LayoutFileItemField, and each write
 * is wrapped in an undo transaction opened by StartTransaction and closed by CommitTransaction.
 * Table-input and join-input helper items are built lazily in non-serialized fields, rebuilt or
 * cleared on each read to match the current settings, and dropped by Clone. The IsReferredTo
 * family searches the layout through LayoutFinder and ProjectFinder to tell whether anything else
 * uses this field's Name.
 */
#region using参照
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Permissions;
using System.ComponentModel;
using DalleTro.Files;
using DalleTro.Undo;
using DalleTro.Edit;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Finder;
using DalleTro.PropertyDisplay;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing;
#endregion
namespace DalleTro.Elements
{
	/// <summary>
    /// 未加工版面部品の親クラスです。
	/// </summary>
	[Serializable()]
	public abstract partial class LayoutItemField : LayoutItem
	{
		#region フィールド

        /// <summary>
        /// Cached table-input helper owned by this field. It is not serialized, so after
        /// deserialization or Clone it stays null until SubItemTableInput builds it again on the
        /// next read.
        /// </summary>
        [NonSerialized()] private LayoutItemTableInput mSubItemTableInput = null;
        /// <summary>
        /// Cached join-input helpers, one slot per join. SubItemJoinInputs allocates the array on
        /// first read and fills or nulls each slot on every read. Like the field above, it is
        /// skipped by serialization.
        /// </summary>
        [NonSerialized()] private LayoutItemJoinInput[] mSubItemJoinInputs = null;

		/// <summary>
		/// データ欄／固定欄の文字列
		/// </summary>
		protected string mInputValue = string.Empty;

		/// <summary>
		/// データ欄文字列（計算テスト用）
		/// </summary>
		protected string mInputValueCaluclationTest = string.Empty;

		private Dictionary<string, string> mEditValue = new Dictionary<string, string>();
        private Color mFrameColor = Color.Magenta;

        #region 計算機能用フィールド群
        //=== 計算機能用フィールド群 ===
        [NonSerialized()] private List<LayoutFileItemCalculateOperator> m_oOperators;
        private List<LayoutFileItemCalculateOperator> mOutputOperators;
        private Dictionary<Int32, Stack<LayoutFileItemCalculateOperator>> mOrderStack;
        private List<LayoutFileItemCalculateOperator> mOutputLayoutFileItemCalculateOperators;
        private Int32 mOrder = 0;
        //参照フィールドが参照しているセクション番号
        private Int32 mReferencedSectionNo = 0;
        //本フィールドが参照しているもっとも大きいセクション番号
        private Int32 mMaxReferencedSectionNo = 0;
        #endregion
        #endregion

        #region コンストラクタ


        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="layoutFinder">レイアウト検索オブジェクト</param>
        public LayoutItemField(LayoutItemFinder layoutFinder)
			: base(layoutFinder)
		{
		}

		/// <summary>
		/// 指定されたファイル要素で初期化配置で初期化します
		/// </summary>
		/// <param name="fileItemField">レイアウトファイル要素</param>
		/// <param name="layoutFinder">レイアウト検索オブジェクト</param>
		public LayoutItemField(LayoutFileItemField fileItemField,
			LayoutItemFinder layoutFinder)
			: base(fileItemField, layoutFinder)
        {
        }
        
        /// <summary>
        /// 未加工版面部品のクローンを作成します。
        /// </summary>
        /// <returns>未加工版面部品のクローン</returns>
        public override object Clone()
        {
            // The helpers are constructed with their owning item, so whatever base.Clone leaves in
            // these two fields is cleared. The clone's own getters then build fresh helpers owned
            // by the clone.
            LayoutItemField newItem = (LayoutItemField)base.Clone();
            newItem.mSubItemTableInput = null;
            newItem.mSubItemJoinInputs = null;
            return newItem;
        }

		#endregion //コンストラクタ

		#region プロパティ

		#region 物理名
		/// <summary>
		/// 物理名を取得／設定します
		/// </summary>
		[DefaultValue("")]
		[LocalizedDisplayName("DisplayNameName")]
		[PropertiesComparerIgnore]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
                bool doCancel = false;
				// Only a real rename can prompt; assigning the current name goes straight to
				// base.Name.
				if (value != mLayoutFileItem.Name)
				{
                    //変更前がデータ設定の場合
                    if (this.DataSet)
                    {
                        // A missing finder, or a parent that is not a ProjectTemplate, gives a
                        // preset count of 0, so no prompt appears.
                        ProjectTemplate pt = this.LayoutFinder != null
                            ? this.LayoutFinder.Parent as ProjectTemplate
                            : null;
                        Int32 setCount = pt == null ? 0 : pt.Presets.Count;
                        if (setCount > 0)
                        {
                            // Renaming a data-set field while the template has presets asks for
                            // confirmation. Button2 is Cancel in an OKCancel box, so pressing
                            // Enter keeps the old name.
                            DialogResult confirmResult = MessageBox.Show(MessageString.DataSetNameConfirmation, LibraryConfiguration.Default.ApplicationTitle,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            if (confirmResult == DialogResult.Cancel)
                            {
                                doCancel = true;
                            }
                        }
                    }
                }

                // On cancel the stored name is left untouched, and a redraw is requested so the
                // rejected text shown for the property reverts to the stored name.
                if (doCancel)
                {
                    // プロパティの再描画を行わせる
                    this.OnRedrawItem();
                    return;
                }
                    // Reached when the name is unchanged, the item is not a data set, there are no
                    // presets, or the user chose OK.
                    base.Name = value;
			}
		}
		#endregion //物理名

		#region 幅ドット数

		/// <summary>
		/// 印字可能な幅ドット数の最大値を取得します
		/// </summary>
		public override Int32 WidthDotMax
		{
			get
			{
                //Windows以下のフォントの場合は、ラスタデータ部20K、
                //ヘッダフッタ部4Kのデータのため、ページ全体の幅を返します
                switch (this.FontType)
                {
                    case FontTypes.WindowsFont:
                        return PrinterInfo.GraphicInfo.WidthMax;
                    // Every font type other than WindowsFont, PrinterFont included, uses the base
                    // limit.
                    default:
                    case FontTypes.PrinterFont:
                        return base.WidthDotMax;
                }
			}
		}

		/// <summary>
		/// 幅（ドットを取得／設定可能かどうか
		/// </summary>
		public override bool IsEnabledWidth
		{
			get
			{
                FontTypes fontType = this.FontType;
                // With a printer font the width cannot be edited, whatever the base class says;
                // other font types defer to the base rule.
                if (fontType == FontTypes.PrinterFont)
                    return false;
    	
				return base.IsEnabledWidth;
			}
		}
		#endregion //幅ドット数

		#region 高さドット数

		/// <summary>
		/// 印字可能な高ドット数の最大値を取得します
		/// </summary>
		public override Int32 HeightDotMax
		{
			get
			{
                //Windows以下のフォントの場合は、ラスタデータ部20K、
                //ヘッダフッタ部4Kのデータのため、ページ全体の幅を返します
                switch (FontType)
                {
                    case FontTypes.WindowsFont:
                        return PrinterInfo.GraphicInfo.HeightMax;
                    // As for the width, only WindowsFont gets the full page height; every other
                    // font type uses the base value.
                    default:
                    case FontTypes.PrinterFont:
                        return base.HeightDotMax;
                }
			}
		}

		/// <summary>
		/// 高さ（ドットを取得／設定可能かどうか
		/// </summary>
		public override bool IsEnabledHeight
		{
			get
			{
                FontTypes fontType = this.FontType;
                // With a printer font the height cannot be edited; other font types defer to the
                // base rule.
                if (fontType == FontTypes.PrinterFont)
                    return false;
	
				return base.IsEnabledHeight;
			}
		}
		#endregion //高さドット数

		#region  反転可能かどうか
		/// <summary>
		/// 反転可能かどうかを取得する
		/// </summary>
		public override bool IsEnabledReverse
		{
			get
			{
				// This can only narrow the base answer. A base false stays false, and a base true
				// becomes false when the item includes a sequence item or uses a scalable font.
				bool enabledReverse = base.IsEnabledReverse;
				if (enabledReverse)
				{
					bool isIncludesequenceItem = this.IsIncludeSequenceItem;
					if (isIncludesequenceItem)
					{
						enabledReverse = false;
					}
					if (this.IsScalableFont)
					{
						enabledReverse = false;
					}
				}
				return enabledReverse;
			}
		}
		#endregion //反転可能かどうか

		#region 描画範囲

		/// <summary>
        /// 描画範囲を取得します
		/// </summary>
        public override Rectangle DrawingRectangle
		{
			get
			{
				// Starts from the stored rectangle. Only a fixed-size item with a proportional
				// printer font is widened to fit its text, and the result is never smaller than
				// Rectangle.
				Rectangle rect = this.Rectangle;
				bool printerFontPropotional = (this.FontType == FontTypes.PrinterFont) &&
					this.PrinterFontProportional;
				if (!FreeSize && printerFontPropotional)
				{
					EditField field = GetEditField(EditMode.Design, 1);//1枚目の伝票に対応させる
					String formatString = field.Text;

					// An empty or null design text leaves the rectangle unchanged.
					if (!String.IsNullOrEmpty(formatString))
					{ 
						// External character info is passed only when the edit field implements
						// IEditExChar; otherwise null is given to the measurement.
						IList<EditExCharInfo> exchars = field as IEditExChar == null ? null : ((IEditExChar) field).ExCharInfos;

						Size size;
						// A 1x1 bitmap supplies a Graphics purely for measuring, and the bitmap,
						// the Graphics and the DCText are all disposed as soon as the extent is
						// known.
						using(Bitmap bmp = new Bitmap(1, 1))
						{
							using(Graphics g = Graphics.FromImage(bmp))
							{
								using(DCText dcText = new DCText(g))
								{
									// Measurement uses the item's logical font and printer-font
									// character pitch, with both line feed pitches set to 0.
									dcText.Font = GetLogFont();
									dcText.TextCharacterExtra = this.CharPitchDotPrinterFontExpansion;
									dcText.LineFeedPitch = 0;
									dcText.AdditionalLineFeedPitch = 0;
							        dcText.UseLogicalHeight = true;
							        dcText.UseNormalWidth = true;
									size = dcText.GetTextExtent(formatString,exchars);
								}
							}
						}

						// For vertical text the run length lies along the height, so size.Width
						// extends rect.Height. For example, a vertical item 60 high whose text
						// measures 90 becomes 90 high, while a horizontal item 120 wide with an 80
						// measurement stays 120.
						if (FontVertical)
						{
							rect.Height = Math.Max(rect.Height, size.Width);
						}
						else
						{
						    rect.Width = Math.Max(rect.Width, size.Width);
						}
					}
				}				
				return rect;
			}
		}
		#endregion //描画範囲

        #region 入力項目かどうか
        /// <summary>
        /// 入力項目かどうかを表す値を取得します
        /// </summary>
        public override bool IsInputItem
        {
            get
            {
                // Only the Input data type counts; every other type returns false.
                if (this.DataType == DataTypes.Input)
                {
                    switch (this.TextUseage)
                    {
                        case TextUseageTypes.Default:
                            break;
                        // A fixed-text input counts only while the fixed text leaves room. With
                        // Length 10, a Text of 4 bytes gives 4 < 10 and true, and a 10-byte Text
                        // gives false. Bytes in Encoding are compared, not characters, so
                        // multi-byte characters use more of Length.
                        case TextUseageTypes.Fixed:
                            Int32 length = this.Encoding.GetByteCount(this.Text);
                            return length < this.Length;
                        default:
                            break;
                    }
                    // Default and any other usage count as input.
                    return true;
                }
                return false;
            }
        }
        #endregion //入力項目かどうか

        #region 入力できる項目かどうか
        /// <summary>
        /// 入力できる項目かどうかを表す値を取得します
        /// </summary>
        public override bool IsInputFieldItem
        {
        	get
        	{
				switch(this.DataType)
				{
					// Fixed text counts when it belongs to a data set or has non-empty Text.
					case DataTypes.Text:
						//条件表印字の印字テスト時は固定文字は非表示扱いとなる
						if(this.DataSet)
						{
							return true;
						}
						else
						{
							return !string.IsNullOrEmpty(this.Text);
						}
					case DataTypes.BinaryData:
						//項目ないのバイナリ図形は条件表印字に表示しない
						return false;
					// Input and joined items count only with a positive Length.
					case DataTypes.Input:
					case DataTypes.Joined:
						return this.Length > 0;
					case DataTypes.ExChar:
					    return true;
					// A Reference with TableConversion mirrors the referenced field, following
					// chains of references; without a referenced field it falls back to the base
					// answer.
					case DataTypes.Reference:
						//被参照の条件特殊文字のみ条件表印字(== 表入力)領域に表示する。
						if(this.TableConversion)
						{
							LayoutItemField field=this.ReferenceField;
							if(field==null)
							{
								return base.IsInputFieldItem;
							}
							//参照項目が印字対象ならTrueを返す
							return field.IsInputFieldItem;
						}
						// A Reference without TableConversion never counts.
						return false;
					default:
						return false;
				}
			}
        }
        #endregion //入力できる項目かどうか

        #region 参照項目かどうか
        /// <summary>
        /// 参照項目かどうかを表す値を取得します
        /// </summary>
        public override bool IsReferenceFieldItem
        {
            get
            {
                // True for a Reference whose target exists and that either uses TableConversion
                // itself or points at another reference item. A chain is therefore followed until
                // a TableConversion step or a non-reference field is reached. A missing target
                // gives false.
                if (this.DataType == DataTypes.Reference)
                {
                    LayoutItemField field = this.ReferenceField;
                    if (field == null)
                    {
                        return false;
                    }
                    return this.TableConversion || field.IsReferenceFieldItem;
                }
                return base.IsReferenceFieldItem;
            }
        }
        #endregion //参照項目かどうか

        #region 表示対象かどうか

        /// <summary>
        /// 画面照会の対象となるかどうかを取得する
        /// </summary>
        [Browsable(false)]
        public virtual bool IsAllowDisplay
        {
            get
            {
                // Allowed only for an input field item that does not include external characters.
                bool allow = true;

                if (allow)
                {
                    if (!IsInputFieldItem)
                    {
                        allow = false;
                    }
                }
                if (allow)
                {
                    if (IsIncludeExChar)
                    {
                        allow = false;
                    }
                }
                return allow;
            }
        }
        #endregion

        #region 出力履歴印字対象かどうか
        /// <summary>
        /// 出力履歴印字の対象となるかどうかを取得する
        /// </summary>
        [Browsable(false)]
        public virtual bool IsAllowPrintHistory
        {
            get
            {
                // Same two checks as IsAllowDisplay; being a separate virtual member, a derived
                // item can override it on its own.
                bool allow = true;

                if (allow)
                {
                    if (!IsInputFieldItem)
                    {
                        allow = false;
                    }
                }
                if (allow)
                {
                    if (IsIncludeExChar)
                    {
                        allow = false;
                    }
                }
                return allow;
            }
        }
        #endregion

        #region 条件表印字の対象となるかどうか
        /// <summary>
        /// 条件表印字の対象となるかどうかを取得する
        /// </summary>
        [Browsable(false)]
        public override bool IsAllowConditionTable
        {
            get
            {
                // Same two checks again, here overriding the base condition-table rule.
                bool allow = true;

                if (allow)
                {
                    if (!IsInputFieldItem)
                    {
                        allow = false;
                    }
                }
                if (allow)
                {
                    if (IsIncludeExChar)
                    {
                        allow = false;
                    }
                }
                return allow;
            }
        }
        #endregion

        #region 条件表印字動作の対象となるかどうか
        /// <summary>
        /// 条件表印字動作の対象となるかどうかを取得する
        /// </summary>
        [Browsable(false)]
        public virtual bool IsAllowConditionTableAction
        {
            get
            {
                bool allow = true;

                //動作表入力、動作表印字対象になるか否かの判定
                if (allow)
                {
                    // Rejected only when both checks fail. An item that is not an input field item
                    // can still pass if an overridden IsAllowDisplay returns true, but including
                    // external characters rejects it either way.
                    if (!IsInputFieldItem && !IsAllowDisplay)
                    {
                        allow = false;
                    }
                }
                if (allow)
                {
                    if (IsIncludeExChar)
                    {
                        allow = false;
                    }
                }
                return allow;
            }
        }
        #endregion

        #region フィールド数
        /// <summary>
        /// フィールド数を取得します
        /// </summary>
        public override Int32 FieldCount
        {
        	get
        	{
				// Items that are not input field items contribute 0; every other item contributes
				// 1 for itself plus the extras below.
				Int32 fieldCount = 0;

				if (IsInputFieldItem)
				{
					fieldCount += 1;
				}
				else
				{
					return fieldCount;
				}


				switch (this.DataType)
				{
					case DataTypes.Joined:
						int enabledCount = 0;
						int inputCount = 0;
						// 有効な結合数をカウントする
						int joinLength = this.Join.Length;
						bool[] joinEnabled = this.JoinEnabled;
						JoinTypes[] joinTypes = this.JoinType;
						for (int i = 0; i < joinLength; i++)
						{
							if (joinEnabled[i])
							{
								enabledCount += 1;
								// 項目結合数をカウントする
								switch (joinTypes[i])
								{
									case JoinTypes.Input:
										break;
									case JoinTypes.FieldCopy:
										break;
									case JoinTypes.FieldCopyUserDefinition:
										break;
									default:
										inputCount += 1;
										break;
								}
							}
						}
						fieldCount += inputCount;

						Int32 roundUpFieldCount;
						// JoinDividCount turns the enabled join count into a further number of
						// fields, returned through roundUpFieldCount and added on top.
						LayoutItemJoinField.JoinDividCount(ref enabledCount, out roundUpFieldCount);
						fieldCount += roundUpFieldCount;

						// 表入力の場合は置換用フィールドも作る
						if (TableConversion)
						{
							fieldCount += 1;
						}
						break;
					case DataTypes.Reference:
					    // A Reference without TableConversion contributes nothing.
					    if (!TableConversion)
					    {
					        fieldCount = 0;
					    }
						break;
					default:
						// 入力項目のため
						break;
				}
				return fieldCount;
			}
		}
		#endregion //フィールド数

		#region 入力値を登録できるかどうか

        /// <summary>
        /// 入力値を登録できるかどうかを取得する
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledSaveInputValue
        {
            get
            {
                bool enabled;
                // The type checks come before DataType, so a sequence item is excluded whatever
                // its DataType, and a date-time item depends only on InputAddValue.
                if (this is LayoutItemSequence)
                {
                    enabled = false;
                }
                else if (this is LayoutItemDateTime)
                {
                    //受信時刻加算対象の時だけ有効
                    if (((LayoutItemDateTime)this).InputAddValue)
                        enabled = true;
                    else
                        enabled = false;
                }
                else if (this.DataType == DataTypes.Input)
                {
                    enabled = true;
                }
                else
                {
                    enabled = false;
                }

                // ・表計算入力が対象外の場合は対象外
                // ・SaveInputValueプロパティで「保存許可」のカラムで「ログ保存対象外(テーブル項目)」
                // の場合は対象外
                enabled &= InputDeviceInfo.FormatInfo.EnableSaveInputValue;
                // The format-level EnableSaveInputValue flag can only switch the result off, never
                // on.
                return enabled;
            }
        }

        /// <summary>
        /// 入力値を登録するかどうかを取得／設定する
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDisplayName("DisplayNameInputSave")]
        [TypeConverter(typeof(BoolTypeConverter))]
        public bool SaveInputValue
        {
            get
            {
                // The stored flag is reported only for the item kinds that IsEnabledSaveInputValue
                // admits, leaving aside the format flag. Other items read false even when true is
                // stored.
                if (this is LayoutItemSequence)
                {
                    return false;
                }
                else if (this is LayoutItemDateTime)
                {
                    if (((LayoutItemDateTime)this).InputAddValue)
                        return ((LayoutFileItemField) mLayoutFileItem).SaveInputValue;
                    else
                        return false;
                }
                else if (DataType == DataTypes.Input)
                {
                    return ((LayoutFileItemField)mLayoutFileItem).SaveInputValue;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // The setter applies none of those type rules and writes the stored flag for any
                // item.
                LayoutFileItemField field = (LayoutFileItemField) mLayoutFileItem;
                bool oldValue = field.SaveInputValue;
                // When the value is unchanged, nothing is written and no transaction is opened.
                if (oldValue != value)
                {
                    LayoutUndoTransaction trn = StartTransaction();
                    try
                    {
                        // SetFieldValue is given the transaction so the change can be undone.
                        // CommitTransaction runs in finally, so the transaction is closed even if
                        // the assignment throws.
                        SetFieldValue(trn, mLayoutFileItem, "SaveInputValue", value);
                    }
                    finally
                    {
                        CommitTransaction(trn);
                    }
                }
            }
        }
        #endregion //入力値を登録できるかどうか

        #region 入力値のクリア方法をを設定できるかどうか
        /// <summary>
        /// 入力値のクリア方法をを設定できるかどうかを取得する
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledClearTimingInput
        {
            get
            {
                bool enabled;
                if (this is LayoutItemSequence)
                {
                    enabled = false;
                }
                else if (this is LayoutItemDateTime)
                {
                    //受信時刻加算対象の時かつ「保存許可」がOnの時だけ有効
                    if (((LayoutItemDateTime)this).InputAddValue)
                    {
                        // Uses the SaveInputValue getter, so the type-gated value decides, not the
                        // raw stored flag.
                        if (SaveInputValue)
                            enabled = true;
                        else
                            enabled = false;
                    }
                    else
                        enabled = false;
                }
                else if (this.DataType == DataTypes.Input)
                {
                    //「保存許可」がOnの時だけ有効
                    if (SaveInputValue)
                        enabled = true;
                    else
                        enabled = false;
                }
                else
                {
                    enabled = false;
                }

                // ・表計算入力が対象外の場合は対象外
                enabled &= InputDeviceInfo.FormatInfo.EnableSaveInputValue;
                // Limited, like the save flag, by the format's EnableSaveInputValue.
                return enabled;
            }
        }

        /// <summary>
        /// 入力値のクリア方法を取得する
        /// </summary>
        [TypeConverter(typeof(ClearTimingSequenceForGuiConverter))]
        [LocalizedDisplayName("ClearTimingInput")]
        public ClearTimingSequenceTypes ClearTimingInput
        {
            get
            {
                // Same gating as SaveInputValue: items not admitted read as None whatever is
                // stored.
                if (this is LayoutItemSequence)
                {
                    return ClearTimingSequenceTypes.None;
                }
                else if (this is LayoutItemDateTime)
                {
                    //受信時刻加算対象の時だけ有効
                    if (((LayoutItemDateTime)this).InputAddValue)
                        return ((LayoutFileItemField)mLayoutFileItem).ClearTimingInput;
                    else
                        return ClearTimingSequenceTypes.None;
                }
                else if (DataType == DataTypes.Input)
                {
                    return ((LayoutFileItemField)mLayoutFileItem).ClearTimingInput;
                }
                else
                {
                    return ClearTimingSequenceTypes.None;
                }
            }
            set
            {
                LayoutFileItemField field = (LayoutFileItemField)mLayoutFileItem;
                ClearTimingSequenceTypes oldValue = field.ClearTimingInput;
                // As with SaveInputValue, the write ignores the item type and is skipped when the
                // value is unchanged.
                if (oldValue != value)
                {
                    LayoutUndoTransaction trn = StartTransaction();
                    try
                    {
                        SetFieldValue(trn, mLayoutFileItem, "ClearTimingInput", value);
                    }
                    finally
                    {
                        CommitTransaction(trn);
                    }
                }
            }
        }
        #endregion //入力値のクリア方法をを設定できるかどうか

        #region 照合値を設定できるかどうか
        /// <summary>
        /// 照合値を設定できるかどうかを取得する
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledSetPassCheckValue
        {
            get
            {
                bool enabled;
                // Here the date-time check comes first, and a sequence item defers to
                // IsEnabledSetPassCheckValueSequence instead of being excluded outright.
                if (this is LayoutItemDateTime)
                {
                    //受信時刻加算対象の時だけ有効
                    if (((LayoutItemDateTime)this).InputAddValue)
                        enabled = true;
                    else
                        enabled = false;
                }
                else if (this is LayoutItemSequence)
                {
                    enabled = ((LayoutItemSequence)this).IsEnabledSetPassCheckValueSequence;
                }
                else if (this.DataType == DataTypes.Input)
                {
                    enabled = true;
                }
                else
                {
                    enabled = false;
                }

                // ・表計算入力が照合対象外の場合は対象外
                enabled &= InputDeviceInfo.FormatInfo.EnableCheckPass;
                // The result is limited by the format's EnableCheckPass flag rather than
                // EnableSaveInputValue.
                return enabled;
            }
        }

        /// <summary>
        /// 照合値とするかどうかを取得／設定する
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDisplayName("DisplayNameSetPassCheck")]
        [TypeConverter(typeof(BoolTypeConverter))]
        public bool SetPassCheckValue
        {
            get
            {
                // Unlike SaveInputValue, the stored flag is returned without any type gating.
                return ((LayoutFileItemField)mLayoutFileItem).SetPassCheckValue;
            }
            set
            {
                LayoutFileItemField field = (LayoutFileItemField)mLayoutFileItem;
                bool oldValue = field.SetPassCheckValue;
                if (oldValue != value)
                {
                    LayoutUndoTransaction trn = StartTransaction();
                    try
                    {
                        SetFieldValue(trn, mLayoutFileItem, "SetPassCheckValue", value);
                    }
                    finally
                    {
                        CommitTransaction(trn);
                    }
                }
            }
        }
        #endregion //照合値を設定できるかどうか

        #region IsReferredTo
        /// <summary>
        /// 他の項目から参照されているかどうかを取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsReferredTo
        {
            get
            {
                // 参照情報を取得できるかをチェック
                IList<LayoutItemField> allFields = this.LayoutFinder == null 
                    ? new List<LayoutItemField>() : this.LayoutFinder.AllFields;
                // Direct data destinations of this field among all layout fields; without a finder
                // the search list is empty and nothing is found.
                IList<LayoutItemField> results = this.GetDataDestinationDirectFields(allFields);

                List<LayoutItemField> fields = new List<LayoutItemField>(results);

                IList<LayoutItemSpecialField> specialItems = this.SpecialFields;
                // This field's own helper items do not count as referrers. Each one found in the
                // list is removed and replaced by the fields that take data from it, so a use
                // through the table input or a join input still counts for this field.
                foreach (var specialItem in specialItems)
                {
                    bool removed = fields.Remove(specialItem);
                    if (removed)
                    {
                        IList<LayoutItemField> specialFields = specialItem.GetDataDestinationDirectFields(allFields);
                        fields.AddRange(specialFields);
                    }
                }
                
                LayoutItemFinder finder = this.LayoutFinder;

                // This list keeps the referrers that count. Text items printable only when dumping
                // are skipped and do not make the field referred to.
                List<LayoutItemField> countedReferrers = new List<LayoutItemField>();
                // Only one pass is made, so a referrer added by the helper replacement above is
                // filtered the same way as a direct one.
                foreach (LayoutItemField field in fields)
                {
                    LayoutItemText text = field as LayoutItemText;
                    if (text != null && text.PrintableOnlyWhenDump)
                    {
                        continue;
                    }
                    countedReferrers.Add(field);
                }
                
                IList<LayoutInputDisplay> inputDisplays;
                IList<LayoutInputSmartDisplay> inputSmartDisplays;
                // Scan data-set fields, and items without a finder, have no input displays
                // counted.
                if (finder == null || this is LayoutItemScanDataSetField)
                {
                    // 外部入力で指定する差し込みデータ入力を除外
                    inputDisplays = new List<LayoutInputDisplay>();
                    inputSmartDisplays = new List<LayoutInputSmartDisplay>();
                }
                else
                {
                    inputDisplays = finder.GetLayoutInputDisplays(this);
                    inputSmartDisplays = finder.GetLayoutInputSmartDisplays(this);
                }
                // 出力履歴印字試験
                ProjectItemFinder projectFinder = this.ProjectFinder;
                List<LayoutPrintHistoryItem> printHistoryItems = new List<LayoutPrintHistoryItem>();
                // Print history items count only when the project enables print history output and
                // a layout finder exists.
                if (projectFinder != null)
                {
                    if (projectFinder.PrintHistoryOutput && finder != null)
                    {
                        foreach (LayoutPrintHistoryItem item in finder.PrintHistoryItems)
                        {
                            if (item.IsReferenceField(this))
                            {
                                printHistoryItems.Add(item);
                            }
                        }
                    }
                }
                //条件表印字試験
                List<LayoutConditionTableItem> conditionTableItems = new List<LayoutConditionTableItem>();
                if (projectFinder != null)
                {
                    // Condition table items follow the same rule, gated by the project's condition
                    // table output flag.
                    if (projectFinder.ConditionTableOutput && finder != null)
                    {
                        foreach (LayoutConditionTableItem item in finder.ConditionTableItems)
                        {
                            // 印字条件フィールド
                            if (item.IsReferenceField(this))
                            {
                                conditionTableItems.Add(item);
                            }
                        }
                    }
                }
                LayoutSettings settings = finder == null ? null : finder.Settings;
                //照合上下限範囲
                List<string> pitchUpperLimitList = new List<string>();
                // An upper or lower limit setting counts when its reference field name value
                // Contains this Name; a null setting or null name is skipped.
                if(settings != null && settings.UpperLimitReferenceFieldName != null)
                {
                    if(settings.UpperLimitReferenceFieldName.Contains(this.Name))
                    {
                        pitchUpperLimitList.Add(this.Name);
                    }
                }
                //照合上下限範囲
                List<string> pitchLowerLimitList = new List<string>();
                if(settings != null && settings.LowerLimitReferenceFieldName != null)
                {
                    if (settings.LowerLimitReferenceFieldName.Contains(this.Name))
                    {
                        pitchLowerLimitList.Add(this.Name);
                    }
                }
                // フィールド複写ユーザ定義の参照元
                // DataDestinationは、結合参照を返すので利用しない
                List<string> JoinFieldCopyUserDefinitionReference = new List<string>();

                // 特殊文字で用いる項目はユーザーに表示させない
                if (finder != null && (!(this is LayoutItemSpecialField) || LayoutFinder.IsPresetLayout))
                {
                    // Runs only with a finder, and for special fields only in a preset layout.
                    // Each user field's joins are checked in order up to the first disabled one,
                    // and the first copy compare list containing this Name ends the whole search.
                    foreach (var userField in finder.UserItems)
                    {
                        LayoutItemField field = userField as LayoutItemField;
                        if (field == null)
                        {
                            continue;
                        }
                        bool[] joinEnabled = field.JoinEnabled;
                        for (int i = 0; i < joinEnabled.Length; i++)
                        {
                            if (!joinEnabled[i])
                            {
                                break;
                            }
                            List<string> cpyReference = field.JoinFieldCopyCompareDataList[i];
                            if (cpyReference.Contains(this.Name))
                            {
                                JoinFieldCopyUserDefinitionReference.Add(this.Name);
                                break;
                            }
                        }
                        if (JoinFieldCopyUserDefinitionReference.Count > 0)
                        {
                            break;
                        }
                    }
                }
                // True when any source found a use. IsReferencedToCalculateFunction is evaluated
                // last, and only when every list before it is empty.
                return countedReferrers.Count > 0 
                    || inputDisplays.Count > 0 
                    || inputSmartDisplays.Count > 0 
                    || printHistoryItems.Count > 0
                    || conditionTableItems.Count > 0
                    || pitchUpperLimitList.Count > 0
                    || pitchLowerLimitList.Count > 0
                    || JoinFieldCopyUserDefinitionReference.Count > 0
                    || this.IsReferencedToCalculateFunction;
            }
        }
        #endregion

        #region DataSetItemFlag
        /// <summary>
        /// 出力履歴印字内に参照があるかを取得する
        /// </summary>
        [Browsable(false)]
        public bool IsReferencedToPrintHistroy
        {
            get
            {
                bool b = false;
                // プロジェクトで出力履歴印字を有効にしているかどうか
                LayoutItemFinder finder = this.LayoutFinder;
                ProjectItemFinder projectFinder = this.ProjectFinder;
                List<LayoutPrintHistoryItem> printHistoryItems = new List<LayoutPrintHistoryItem>();
                // Same print history test as in IsReferredTo, stopping at the first item that
                // references this field.
                if (projectFinder != null && finder != null && projectFinder.PrintHistoryOutput)
                {
                    foreach (LayoutPrintHistoryItem item in finder.PrintHistoryItems)
                    {
                        if (item.IsReferenceField(this))
                        {
                            b = true;
                            break;
                        }
                    }
                }
                return b;
            }
        }
        #endregion

        #region IsReferencedToQuantity
        /// <summary>
        /// 数量による検索指定に設定されているかなどを取得する
        /// </summary>
        [Browsable(false)]
        public bool IsReferencedToQuantity
        {
            get
            {
                bool ret = false;

                //物理名がデータ識別に用いられているかを調べる(LayoutItemPrintQuantity)
                IList<LayoutItemField> allFields = this.LayoutFinder == null 
                    ? new List<LayoutItemField>() : this.LayoutFinder.AllFields;
                IList<LayoutItemField> results = this.GetDataDestinationDirectFields(allFields);

                // True when a direct data destination is a LayoutItemPrintQuantity; destinations
                // of destinations are not followed here.
                foreach (LayoutItemField field in results)
                {
                    if (field is LayoutItemPrintQuantity)
                    {
                        ret = true;
                        break;
                    }
                }

                return ret;
            }
        }
        #endregion

        #region IsReferencedToCalculate
        /// <summary>
        /// 計算結果の比較に参照されているかを取得する
        /// </summary>
        [Browsable(false)]
        public bool IsReferencedToCalculateFunction
        {
            get
            {
                bool ret = false;

                IList<LayoutItemField> allFields = this.LayoutFinder == null 
                    ? new List<LayoutItemField>() : this.LayoutFinder.AllFields;

                // Only Joined fields are scanned, and in each only the joins before the first
                // disabled one.
                foreach (LayoutItemField layoutItemField in allFields)
                {
                    if (layoutItemField.DataType == DataTypes.Joined)
                    {
                        bool[] bJoinEnabled = layoutItemField.JoinEnabled;
                        for (int i = 0; i < bJoinEnabled.Length; i++)
                        {
                            if (!bJoinEnabled[i]) break;

                            if (layoutItemField.Join[i].CalculateSettings != null)
                            {
                                foreach (LayoutFileItemCalculateOperator layoutOperator in layoutItemField.Join[i].CalculateSettings.CalculateOperators)
                                {
                                    // String.Equals on two strings is an ordinal, case-sensitive
                                    // match. The break leaves only the operator loop, so scanning
                                    // goes on, but the result stays true once set.
                                    if (String.Equals(this.Name, layoutOperator.FieldName))
                                    {
                                        ret = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                return ret;
            }
        }
        #endregion

        #region IsReferencedToSearch
        /// <summary>
        /// 指定の項目を参照している項目一覧を取得する
        /// </summary>
        [Browsable(false)]
        public IList<LayoutItemField> IsReferencedToLayoutItem
        {
            get
            {
                IList<LayoutItemField> allFields = this.LayoutFinder == null 
                    ? new List<LayoutItemField>() : this.LayoutFinder.AllFields;
                // The direct data destinations, or an empty list when there is no finder.
                IList<LayoutItemField> results = this.GetDataDestinationDirectFields(allFields);

                return results;
            }
        }

        /// <summary>
        /// 検索指定に設定されているかなどを取得する
        /// </summary>
        [Browsable(false)]
        public bool IsReferencedToSearch
        {
            get
            {
                bool ret = false;
                //物理名がデータ識別に用いられているかを調べる(LayoutItemPrintQuantity)
                IList<LayoutItemField> results = this.IsReferencedToLayoutItem;

                // Walks destinations depth first. A destination used by a print quantity item
                // gives true at once; otherwise that destination's own IsReferencedToSearch is
                // asked. So a chain from A to B to a quantity item makes A true.
                foreach (LayoutItemField field in results)
                {
                    if(field.IsReferencedToQuantity)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = field.IsReferencedToSearch;
                    }
                    if(ret)
                    {
                        break;
                    }
                }
                return ret;
            }
        }
        #endregion

        #region 文字コード
        /// <summary>
        /// 文字コードを取得する
        /// </summary>
        [Browsable(false)]
        public Encoding Encoding
        {
            get 
            {
                Encoding ret = this.PrinterInfo == null ? null : this.PrinterInfo.Encoding;
                // Falls back to Encoding.Default when there is no printer info or it has no
                // encoding. IsInputItem measures fixed text with this encoding.
                return ret == null ? Encoding.Default : ret;
            }
        }
        /// <summary>
        /// 未加工電文化で文字化けしないようにするため
        /// フォントプロパティにcodepage属性があるか判定する
        /// </summary>
        [Browsable(false)]
        public string FontCodePageName
        {
            get
            {
                // Starts from the printer's code page name; the result stays empty without printer
                // info.
                string returnValue = "";
                string font_CodePage_Name="";
                if (this.PrinterInfo != null)
                {
                    returnValue = this.PrinterInfo.CodepageName;
                    // Only an enabled printer font with a font entry for PrinterFontNo supplies
                    // its own code page, converted to the web name of the matching .NET encoding.
                    if (this.FontType == FontTypes.PrinterFont && IsEnabledPrinterFont)
                    {
                        PrinterFontInfo font_Item = this.PrinterInfo.GetFont(this.PrinterFontNo);
                        if (font_Item != null)
                        {
                            PrinterFontFamilyInfo fontFamily = font_Item.FontFamily;
                            font_CodePage_Name  = System.Text.Encoding.GetEncoding(fontFamily.CodePage).WebName;
                        }
                    }
                }
                // Empty is returned when the font gave no name or the same name as the printer. A
                // non-empty result therefore always differs from the printer's name; for example,
                // printer "shift_jis" with a font code page 65001 gives "utf-8".
                if (string.IsNullOrEmpty(font_CodePage_Name) || font_CodePage_Name.Equals(returnValue))
                    return ""; //下記ProcessRawFormatでフォントプロパティにエンコード変更しない
                return font_CodePage_Name;
            }
        }
        #endregion
        #endregion //プロパティ

        #region メソッド

        #region 編集フィールド
        /// <summary>
        /// 編集前のフィールドを取得します
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>編集前のフィールド</returns>
        public abstract EditField GetPreEditField(EditMode mode);

        /// <summary>
        /// 編集フィールドを取得します
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>編集フィールド</returns>
        public abstract EditField GetEditField(EditMode mode);

        /// <summary>
        /// 指定された枚数目の編集フィールドを取得します
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <param name="page">伝票の枚数目</param>
        /// <returns>編集フィールド</returns>
        public abstract EditField GetEditField(EditMode mode, Int32 page);
        #endregion

        #region 特殊文字アイテム
        /// <summary>
        /// ユーザーアイテムに付属する特殊文字アイテムを取得する
        /// </summary>
        [Browsable(false)]
        public virtual IList<LayoutItemSpecialField> SpecialFields
        {
            get
            {
                // Built anew on each read from SubItemTableInput and SubItemJoinInputs. Both
                // rebuild or clear their caches to match the current settings, and the caller gets
                // a read-only view.
                List<LayoutItemSpecialField> specialItems = new List<LayoutItemSpecialField>();
                LayoutItemTableInput tableInput = SubItemTableInput;
                if (tableInput != null)
                {
                    specialItems.Add(tableInput);
                }
                // Null slots, for joins that are disabled or not of Input type, are skipped.
                foreach (LayoutItemJoinInput item in SubItemJoinInputs)
                {
                    if (item != null)
                    {
                        specialItems.Add(item);
                    }
                }
                return specialItems.AsReadOnly();
            }
        }

        /// <summary>
        /// 表入力アイテムを取得する
        /// </summary>
        [Browsable(false)]
        public LayoutItemTableInput SubItemTableInput
        {
            get
            {
                // A helper exists only for Text or Input items with TableConversion. The cached
                // instance is reused while that holds and cleared as soon as it does not, so
                // enabling it again later creates a new one.
                switch (DataType)
                {
                    case DataTypes.Text:
                    case DataTypes.Input:
                        if (TableConversion)
                        {
                            if (mSubItemTableInput == null)
                            {
                                mSubItemTableInput =
                                    new LayoutItemTableInput(this.LayoutFinder, this);
                            }
                        }
                        else
                        {
                            mSubItemTableInput = null;
                        }
                        break;
                    default:
                        mSubItemTableInput = null;
                        break;
                }
                return mSubItemTableInput;
            }
        }
        /// <summary>
        /// 結合項目入力アイテムを取得する
        /// </summary>
        [Browsable(false)]
        public LayoutItemJoinInput[] SubItemJoinInputs
        {
            get
            {
                // The array is sized from Join.Length only when the cache is null, that is on the
                // first read after construction, Clone or deserialization.
                if (mSubItemJoinInputs == null)
                {
                    mSubItemJoinInputs = new LayoutItemJoinInput[this.Join.Length];
                }
                int length = mSubItemJoinInputs.Length;
                if (DataType == DataTypes.Joined)
                {
                    bool[] joinEnabled = this.JoinEnabled;
                    JoinTypes[] joinTypes = this.JoinType;
                    for (int i = 0; i < length; i++)
                    {
                        // Slot i holds a helper only for an enabled join of type Input; it is
                        // created with its join index and reused on later reads. Every other slot
                        // is set to null. JoinEnabled and JoinType must be at least as long as the
                        // array.
                        if (joinEnabled[i] && joinTypes[i] == JoinTypes.Input)
                        {
                            if (mSubItemJoinInputs[i] == null)
                            {
                                mSubItemJoinInputs[i] = 
                                    new LayoutItemJoinInput(this.LayoutFinder, this, i);
                            }
                        }
                        else
                        {
                            mSubItemJoinInputs[i] = null;
                        }
                    }
                }
                else
                {
                    // For items that are not joined, the array is kept but every slot is cleared.
                    for (int i = 0; i < length; i++)
                    {
                        mSubItemJoinInputs[i] = null;
                    }
                }
                return mSubItemJoinInputs;
            }
        }
        #endregion

        #endregion //メソッド
    }
}
