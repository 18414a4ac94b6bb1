/*
 * Represents the human-readable text printed under a barcode and ties almost every property to its
 * parent barcode. The font, size, alignment, filling and printability getters read the parent's
 * values, and their setters discard whatever is assigned, so changing the OCR means changing the
 * parent. Its Name is derived from the parent's name. Whether it takes input, how it prints and
 * what it references are worked out from the parent's OCR flag and reference settings. The stored
 * layout field only follows changes to the parent's barcode type, name or reference when Update
 * runs, which rewrites it as either a plain reference or a fixed-AI text join.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using DalleTro.Edit;
using DalleTro.Files;

namespace DalleTro.Elements
{
	/// <summary>
	/// バーコード下部にＯＣＲとして印字される項目を表します。
	/// </summary>
	public class LayoutItemBarcodeOcr : LayoutItemSpecialField, ICloneable, ILayoutItemChildField
	{
		#region 定数
		/// <summary>
		/// 専用フィールド名のIDであるGUIDを表す文字列
		/// </summary>
		public const string NameGuid = "{C21AEA36-4C99-4e68-B061-B44306423A3A}";
		#endregion

		#region メンバ変数
		/// <summary>
		/// 親フィールドへの参照です。
		/// </summary>
		private LayoutItemBarcode mParent;

		/// <summary>
		/// 文字数配列データを取得するために参照しているフィールドです。
		/// </summary>
		private LayoutItemBarcode mReferenceBarcode;

		/// <summary>
		/// 文字数配列データを取得するために参照しているフィールドの名前です。
		/// </summary>
		private string mReferenceBarcodeName;

		/// <summary>
		/// 文字数配列データを取得するために参照しているフィールドを作ったときのバーコードの種類です。
		/// </summary>
		private DalleTro.PrinterInfos.BarcodeTypes mBarcodeType;
		#endregion

		#region 初期化と解放

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="layoutFinder">編集中のレイアウトを検索するファインダ</param>
		/// <param name="parent">親フィールド</param>
		public LayoutItemBarcodeOcr(DalleTro.Finder.LayoutItemFinder layoutFinder, LayoutItemBarcode parent)
			: base(layoutFinder)
		{
			// A null parent is rejected at once, because nearly every member dereferences mParent.
			if (parent == null)
			{
				throw new NullReferenceException();
			}
			mParent = parent;
			// This starting type only seeds the cache that Update compares against. Because
			// mReferenceBarcode starts as null, the first Update with a named barcode always
			// rebuilds the field.
			mBarcodeType = DalleTro.PrinterInfos.BarcodeTypes.JAN13;
		}

		/// <summary>
		/// 自分自身の複製を作成します。
		/// </summary>
		/// <returns>自分自身の複製</returns>
		public override Object Clone()
		{
			LayoutItemBarcodeOcr clone = (LayoutItemBarcodeOcr)base.Clone();
			//メンバ変数のmParent,mReferenceBarcode,mReferenceBarcodeName,mBarcodeTypeは、
			//memberwiseCloneによって、参照、もしくは値がコピーされる。
			return clone;
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// 親フィールドがh何であるかを取得します。
		/// </summary>
		LayoutItemField ILayoutItemChildField.Parent
		{
			get { return mParent; }
		}

		/// <summary>
		/// このフィールドの親フィールドを取得します。
		/// </summary>
		[Browsable(false)]
		public LayoutItemBarcode Parent
		{
			get { return mParent; }
		}

		/// <summary>
		/// このフィールドの名前の種類を表す名前のプロパティです。
		/// </summary>
		public override string DefaultName
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// このフィールドが特殊なフィールドである場合に、シリアライズメソッド等で分岐に利用する名前を取得します。
		/// </summary>
		public override string SpecialName
		{
			get
			{
				// Appending NameGuid to the parent's name gives each barcode's OCR its own name;
				// for example, a parent "BC1" gives "BC1" followed by NameGuid. The OCR's name
				// changes whenever the parent is renamed.
				string guid = mParent.Name + NameGuid;
				return guid;
			}
		}

		/// <summary>
		/// このフィールドの名前を取得または設定します。
		/// </summary>
		[Browsable(false)]
		public override string Name
		{
			// The name cannot be set independently; assignments are ignored, so it always tracks
			// the parent.
			get { return SpecialName; }
			set {}
		}

		/// <summary>
		/// 領域の矩形の幅をドットで表した値を取得または設定します。
		/// </summary>
		[Browsable(false)]
		public override int WidthDot
		{
			// The width follows the parent barcode's rectangle, and writes are ignored.
			get { return mParent.Rectangle.Width; }
			set {}
		}

		/// <summary>
		/// 領域の矩形の高さをドットで表した値を取得または設定します。
		/// </summary>
		[Browsable(false)]
		public override int HeightDot
		{
			get
			{
				// The height is not stored. It is measured from the design-mode OCR text laid out
				// in the parent's rectangle, so it changes with that text and with the parent's
				// size.
				EditField ef = mParent.GetEditBarcodeOCR(LayoutItem.EditMode.Design); 
				return mParent.GetOcrDrawRectangle(ef.Text,mParent.Rectangle,1).Height;
			}
			set { }
		}

		/// <summary>
		/// プリント可能かどうかを表す値を取得または設定します。
		/// </summary>
		[Browsable(false)]
		public override bool Printable
		{
			get
			{
				bool result;
				// Here only a missing parent makes the OCR unprintable; otherwise it follows the
				// parent's Printable flag.
				if (mParent == null)
				{
					result = false;
				}
				else
				{
					result = mParent.Printable;
				}
				return result;
			}
			set { }
		}

		/// <summary>
		/// フォントタイプを取得または設定します。
		/// </summary>
		public override DalleTro.PrinterInfos.FontTypes FontType
		{
			// All of the font and alignment properties below follow the same pattern: the getter
			// reads the parent's value and the setter drops the assignment.
			get { return mParent.FontType; }
			set {}
		}

		/// <summary>
		/// Windowsフォントを取得または設定します。
		/// </summary>
		public override System.Drawing.Font WindowsFont
		{
			get { return mParent.WindowsFont; }
			set {}
		}

		/// <summary>
		/// Windowsフォントが有効かどうかを表す値を取得します。
		/// </summary>
		public override bool IsEnabledWindowsFont
		{
			get { return mParent.IsEnabledWindowsFont; }
		}

		/// <summary>
		/// プリンタ上のフォント名を取得または設定します。
		/// </summary>
		public override String FontName
		{
			get { return mParent.FontName; }
			set {}
		}

		/// <summary>
		/// 文字の高さをmmで表した値を取得または設定します。
		/// </summary>
		public override float FontHeight
		{
			get { return mParent.FontHeight; }
			set { }
		}

		/// <summary>
		/// 文字の横幅をmmで表した値を取得または設定します。
		/// </summary>
		public override float FontWidth
		{
			get { return mParent.FontWidth; }
			set { }
		}

		/// <summary>
		/// 文字が太字かどうかを表す値を取得または設定します。
		/// </summary>
		public override bool FontBold
		{
			get { return mParent.FontBold; }
			set { }
		}

		/// <summary>
		/// 文字が斜体かどうかを表す値を取得または設定します。
		/// </summary>
		public override bool FontItalic
		{
			get { return mParent.FontItalic; }
			set { }
		}

		/// <summary>
		/// 文字に下線を引くかどうかを表す値を取得または設定します。
		/// </summary>
		public override bool FontUnderline
		{
			get { return mParent.FontUnderline; }
			set { }
		}

		/// <summary>
		/// 文字に打ち消し線を引くかどうかを表す値を取得または設定します。
		/// </summary>
		public override bool FontStrikeOut
		{
			get { return mParent.FontStrikeOut; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの指定を取得または設定します。
		/// </summary>
		public override PrinterFont PrinterFont
		{
			get { return mParent.PrinterFont; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの番号を取得または設定します。
		/// </summary>
		public override Int32 PrinterFontNo
		{
			get { return mParent.PrinterFontNo; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの高さドットを取得または設定します。
		/// </summary>
		public override Int32 PrinterFontHeight
		{
			get { return mParent.PrinterFontHeight; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの横幅ドットを取得または設定します。
		/// </summary>
		public override Int32 PrinterFontWidth
		{
			get { return mParent.PrinterFontWidth; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの上下の太さを表す倍数を取得または設定します。
		/// </summary>
		public override float PrinterFontOutlineHeight
		{
			get { return mParent.PrinterFontOutlineHeight; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの左右の太さを表す倍数を取得または設定します。
		/// </summary>
		public override float PrinterFontOutlineWidth
		{
			get { return mParent.PrinterFontOutlineWidth; }
			set { }
		}

		/// <summary>
		/// プリンタフォントで太字かどうかを表す値を取得または設定します。
		/// </summary>
		public override Boolean PrinterFontBold
		{
			get { return mParent.PrinterFontBold; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの太さの指定方法を取得または設定します。
		/// </summary>
		public override FontBoldModes PrinterFontBoldMode
		{
			get { return mParent.PrinterFontBoldMode; }
			set { }
		}

		/// <summary>
		/// プリンタフォントのスムージング指定を取得または設定します。
		/// </summary>
		public override Boolean PrinterFontSmoothing
		{
			get { return mParent.PrinterFontSmoothing; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの可変指定を取得または設定します。
		/// </summary>
		public override Boolean PrinterFontProportional
		{
			get { return mParent.PrinterFontProportional; }
			set { }
		}

		/// <summary>
		/// プリンタフォントの縁取り形状指定を取得または設定します。
		/// </summary>
		public override FontOutlineShapeTypes PrinterFontOutlineShape
		{
			get { return mParent.PrinterFontOutlineShape; }
			set { }
		}

		/// <summary>
		/// 文字コードを取得または設定します。
		/// </summary>
		public override DalleTro.Files.FontCharSetTypes FontCharset
		{
			get { return mParent.FontCharset; }
			set { }
		}

		/// <summary>
		/// 文字の方向を取得または設定します。
		/// </summary>
		public override bool FontVertical
		{
			get { return mParent.FontVertical; }
			set { }
		}

		/// <summary>
		/// 文字送りをドットで表した数値を取得します。
		/// </summary>
		public override int CharPitchDot
		{
			get { return mParent.CharPitchDot; }
		}

		/// <summary>
		/// 領域内に配置される文字列の横方向の位置合わせを表す値を取得または設定します。
		/// </summary>
		public override DalleTro.Files.HorizontalAlignmentTypes HorizontalAlignment
		{
			get { return mParent.HorizontalAlignment; }
			set { }
		}

		/// <summary>
		/// 領域内に配置される文字列の縦方向の位置合わせを表す値を取得または設定します。
		/// </summary>
		public override DalleTro.Files.VerticalAlignmentTypes VerticalAlignment
		{
			get { return mParent.VerticalAlignment; }
			set { }
		}

		/// <summary>
		/// フィールドの長さ(文字数)を、全角・半角の区別無く取得または設定を行います。
		/// </summary>
		public override int Length
		{
			get
			{
				int length;
				// Joined and every type other than Reference use the stored length, while a
				// reference takes the parent's field length.
				switch (DataType)
				{
					case DataTypes.Joined:
						length = base.Length;
						break;
					case DataTypes.Reference:
						length = mParent.FieldLength;
						break;
					default:
						length = base.Length;
						break;
				}
				//OCR側に固定値が登録されている場合は、その長さを加算する。
				string ocrPrefix = mParent.OCRPrefix;
				// The prefix is counted in encoded bytes, not characters. For example, a base
				// length of 13 plus a prefix of four single-byte characters gives 17.
				if (!string.IsNullOrEmpty(ocrPrefix))
				{
					length += Encoding.GetByteCount(ocrPrefix);
				}
				return length;
			}
			set { }
		}

		/// <summary>
		/// フィールドの埋め方法を取得または設定を行います。
		/// </summary>
		public override DalleTro.PrinterInfos.FillingTypes Filling
		{
			// Filling comes from the parent's OCRFilling setting, not from a value stored on the
			// OCR.
			get { return mParent.OCRFilling; }
			set { }
		}

		/// <summary>
		/// 入力可能な項目かどうかを表す値を取得します。
		/// </summary>
		public override bool IsInputItem
		{
			get
			{
				// This is always false, independent of IsInputFieldItem below, which can be true.
				return false;
			}
		}

		/// <summary>
		/// 参照するフィールドの名前を取得または設定します。
		/// </summary>
		public override string ReferenceFieldName
		{
			get
			{
				string refFieldName;
				LayoutFileItemField layoutFileItemField = (LayoutFileItemField)mLayoutFileItem;
				refFieldName = layoutFileItemField.ReferenceFieldName;
				//親の値を参照しているかどうかを判定する。
				if (refFieldName != mParent.Name)
				{
					refFieldName = base.ReferenceFieldName;
				}
				return refFieldName;
			}
			set {}
		}

		/// <summary>
		/// 参照するフィールドを取得します。
		/// </summary>
		/// <param name="allFields">親要素から子要素全部まで検索して取得するため、すべての子要素</param>
		/// <returns>参照する属性項目</returns>
		protected override LayoutItemField GetReferenceField(System.Collections.Generic.IList<LayoutItemField> allFields)
		{
			LayoutItemField result;
			// Only Reference-type OCRs have a referenced field. A reference that names the parent
			// resolves straight to mParent without searching allFields.
			if (DataType == DataTypes.Reference)
			{
				//親の値を参照しているかどうかを判定する。
				LayoutFileItemField layoutFileItemField = (LayoutFileItemField)mLayoutFileItem;
				string refFieldName = layoutFileItemField.ReferenceFieldName;
				if (refFieldName == mParent.Name)
				{
					result = mParent;
				}
				else
				{
					result = base.GetReferenceField(allFields);
				}
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// 入力可能な項目であるかどうかを表す値を取得します。
		/// </summary>
		public override bool IsInputFieldItem
		{
			get
			{
				bool isInputFieldItem = true;
				if (isInputFieldItem)
				{
					// The checks run in order (base class, then parent, then data destinations),
					// and each later step runs only while the earlier ones still say true.
					isInputFieldItem = base.IsInputFieldItem;	//NOTE:無印字データは入力データの判定見送り
				}
				if (isInputFieldItem)
				{
					//バーコードデータの入力を判定します。
					//小バーコード、フィールドデータの場合に入力データになります.
					isInputFieldItem = mParent.IsInputFieldItem;	//NOTE:無印字データは入力データの判定見送り
				}
				if (isInputFieldItem)
				{
					//＋＋＋現品データの入力であるかどうかをチェック(非入力対象に従属しているなら非入力対象)＋＋＋
					bool isInputDevice = false;
					// If another OCR is among the fields that take data directly from this one,
					// this OCR counts as input even when the parent's OCR flag is off. With no
					// such field, the parent's OCR flag decides.
					System.Collections.Generic.IList<LayoutItemField> fields = GetDataDestinationDirectFields();
					foreach (LayoutItemField f in fields)
					{
						if (f != this && f is LayoutItemBarcodeOcr)
						{
							isInputDevice = true;
							break;
						}
					}
					isInputFieldItem = isInputDevice || mParent.OCR;	//NOTE:無印字データは入力データの判定(従属先のチェック)見送り
				}
				return isInputFieldItem;
			}
		}

		/// <summary>
		/// 表示の対象の有無を取得します。
		/// </summary>
		public override Boolean IsAllowDisplay
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// 印字履歴の対象の有無を取得します。
		/// </summary>
		public override Boolean IsAllowPrintHistory
		{
			get
			{ 
				return false; 
			}
		}

		/// <summary>
		/// 条件テーブルの対象の有無を取得します。
		/// </summary>
		public override Boolean IsAllowConditionTable
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// フィールドの印字の種類を取得または設定を行います。
		/// </summary>
		public override FieldTypes FieldType
		{
			get
			{
				FieldTypes ft;
				// Trace of the non-input case: parent OCR on and the referenced field is an input
				// field gives Reference. A missing reference or parent OCR off gives None. A
				// referenced field that is not an input field also gives None.
				if (IsInputFieldItem)
				{
					//バーコードOCRが入力データ系統である場合、自分自身で完結しているので
					//印字方法は、標準とする。
					ft = FieldTypes.Standard;
				}
				else
				{
					//バーコードOCRが入力データではない場合は、親のバーコードのデータをコピーして
					//印字する方法か、バーコードの参照をそのまま印字する方式かを判定する.
					//どちらの場合も、フィールドの印字の種類事態を、参照にする.
					LayoutItemField refFieldReference = ReferenceField;
					if (refFieldReference == null || !mParent.OCR)
					{
						ft = FieldTypes.None;	//参照先のフィールドが見つからないので、印字できない.
					}
					else
					{
						if (refFieldReference.IsInputFieldItem)
						{
							//自分自身がバーコードデータの参照をしているのではなく、
							//ルートの標準データの参照をしているだけなので、この場合は
							//参照させる値は親のデータにする.
							ft = FieldTypes.Reference;
						}
						else
						{
							ft = FieldTypes.None;	//元になる固定データがないので、印字できない.
						}
					}
				}
				return ft;
			}
		}

		/// <summary>
		/// 印字の対象であるかどうかを調べます。
		/// </summary>
		/// <param name="mode">編集モード</param>
		/// <returns>印字の対象かどうか</returns>
		public override bool IsPrintableItem(LayoutItem.EditMode mode)
		{
			//親のバーコードの項目が印字されないものである場合は、印字されないものとする。
			//逆に、自分自身がバーコードOCRではない場合は、印字されないものとする。
			bool retVal = mParent.IsPrintableItem(mode);
			retVal = retVal && mParent.OCR;
			return retVal;
		}

		/// <summary>
		/// 実寸印刷時に特殊な計算が必要な項目であるかどうかを表す値を取得します。
		/// </summary>
		/// <param name="allFields">全部の印字項目</param>
		/// <returns>リアルタイム発行処理の一部であるかどうか</returns>
		public override bool CheckRealTimeItemIncluded(System.Collections.Generic.IList<LayoutItemField> allFields)
		{
			bool result;
			if (mParent == null)
			{
				result = false;
			}
			else
			{
				// The real-time check is passed on to the base class only when the parent shows
				// its OCR; otherwise the OCR is never part of that chain.
				if (mParent.OCR)
				{
					result = base.CheckRealTimeItemIncluded(allFields);
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// 連番制御の一連の処理に含まれる項目であるかどうかを表す値を取得します。
		/// </summary>
		/// <param name="allFields">全部の印字項目</param>
		/// <returns>連番制御の一連の処理であるかどうか</returns>
		public override bool CheckSequenceItemIncluded(System.Collections.Generic.IList<LayoutItemField> allFields)
		{
			bool result;
			if (mParent == null)
			{
				result = false;
			}
			else
			{
				// Same gate as the real-time check: sequence control applies only while the
				// parent's OCR flag is on.
				if (mParent.OCR)
				{
					result = base.CheckSequenceItemIncluded(allFields);
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// 参照フィールド列挙引数のReferenceFieldAllowedTypesにあるフィールドが許可されるかどうかを表す値を取得します。
		/// </summary>
		/// <param name="referenceField">参照フィールド</param>
		/// <param name="fieldReferenceType">フィールド参照タイプ</param>
		/// <param name="allFields">参照フィールドを検索するための全部の印字項目</param>
		/// <returns>参照フィールド列挙引数のReferenceFieldAllowedTypesにあるフィールドが許可されるかどうか</returns>
		public override LayoutItemField.ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField, FieldReferenceTypes fieldReferenceType, System.Collections.Generic.IList<LayoutItemField> allFields)
		{
			// Every candidate reference is accepted, whatever its type or reference kind.
			return LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
		}

		#endregion

		#region メソッド
		/// <summary>
		/// 文字数配列データを取得するために参照しているフィールドが変わっていないかを確認し、
		/// 変わっていた場合は、作り直す。
		/// </summary>
		public void Update()
		{
			LayoutItemBarcode refbarcode;
			// The barcode that supplies the characters is the one the parent references, if the
			// parent is a reference to another barcode. In every other case, including a reference
			// that does not resolve to a barcode, it is the parent itself.
			if (mParent.DataType == DataTypes.Reference)
			{
				refbarcode = mParent.ReferenceField as LayoutItemBarcode;
			}
			else
			{
				refbarcode = null;
			}
			if (refbarcode == null)
			{
				refbarcode = mParent;
			}

			DalleTro.PrinterInfos.BarcodeTypes barcodeType = mParent.BarcodeType;
			string name = refbarcode.Name;
			// Without a name there is nothing to reference, so the cache stays unchanged and the
			// next call tries again.
			if (String.IsNullOrEmpty(name))
			{
				return;
			}
			// The layout field is rebuilt only when the source barcode, its name or the parent's
			// barcode type differ from the cached values; otherwise the call does nothing.
			if (refbarcode != mReferenceBarcode || name != mReferenceBarcodeName || barcodeType != mBarcodeType)
			{
				mReferenceBarcode = refbarcode;
				mReferenceBarcodeName = name;
				mBarcodeType = barcodeType;

				//固定ＡＩを取得
				DalleTro.PrinterInfos.PrinterBarcodeInfo barcode;
				{
					DalleTro.PrinterInfos.PrinterInfo printerInfo = this.PrinterInfo;
					// A missing printer info, or a barcode type for which the printer returns no
					// entry, is treated like a type without a fixed AI.
					if (printerInfo==null)
					{
						barcode=null;
					}
					else
					{
						barcode = printerInfo.GetBarcode(mParent.BarcodeType);
					}
				}
				string fixedAI;
				if (barcode == null)
				{
					fixedAI = String.Empty;
				}
				else
				{
					fixedAI = barcode.FixedAI;
				}
				LayoutFileItemField field = (LayoutFileItemField)mLayoutFileItem;
				// Without a fixed AI, the OCR simply shows the source barcode's value: all joins
				// are disabled and the reference names the source. The cache is already updated at
				// this point, so repeated calls with the same source stay no-ops.
				if (String.IsNullOrEmpty(fixedAI))
				{
					//OCR固定がない場合は、参照のみの指定を行う。
					field.DataType = DataTypes.Reference;
					foreach (LayoutFileItemJoin join in field.Join)
					{
						join.Enabled = false;
					}
					field.ReferenceFieldName = name;
					return;
				}

				#region ＯＣＲ固定ＡＩが見つかった場合
				if (mParent == refbarcode)
				{
					//バーコードの部分を自分が制御する場合は、
					//そのまま、固定ＡＩ付きの＋フィールドコピーとする。
					field.DataType = DataTypes.Joined;
					LayoutFileItemJoin[] joins = field.Join;
					joins[0].Enabled = true;
					joins[0].JoinType = JoinTypes.Text;
					joins[0].Text = "(" + fixedAI + ")";
					joins[1].Enabled = true;
					joins[1].JoinType = JoinTypes.FieldCopy;
					joins[1].FieldName = mParent.Name;
					joins[1].FieldCopyStart = 1;
					joins[1].FieldCopyLength = mParent.FieldLength;
					int joinCount = joins.Length;
					for (int i = 2; i < joinCount; i++)
					{
						joins[i].Enabled = false;
					}
					field.ReferenceFieldName = String.Empty;
				}
				else
				{
					//バーコードの部分は他のフィールドが制御するので、
					//固定ＡＩ付きのＯＣＲ専用フィールドと
					//参照フィールドを使って設定を行う。
					field.DataType = DataTypes.Reference;
					foreach (LayoutFileItemJoin join in field.Join)
					{
						join.Enabled = false;
					}
					field.ReferenceFieldName = refbarcode.SubItemBarcodeOcr.Name;
				}
				#endregion
			}

		}

		/// <summary>
		/// 編集用フィールドを用いて、事前の編集を行い、終了し、結果を返します。
		/// </summary>
		/// <param name="mode">編集モード</param>
		/// <returns>編集結果</returns> 
		public override DalleTro.Edit.EditField GetPreEditField(DalleTro.Elements.LayoutItem.EditMode mode)
		{
			EditBarcodeOcr ebo = EditBarcodeOcr.GetPreEditResult(this, mode);
			return ebo;
		}

		/// <summary>
		/// 編集用フィールドを用いて、編集を行い、終了し、結果を返します。
		/// </summary>
		/// <param name="mode">編集モード</param>
		/// <returns>編集結果</returns>
		public override DalleTro.Edit.EditField GetEditField(DalleTro.Elements.LayoutItem.EditMode mode)
		{
			// Without a page argument, the edit is done for page 1.
			EditBarcodeOcr ebo = EditBarcodeOcr.GetEditResult(this, mode, 1);
			return ebo;
		}
		public override DalleTro.Edit.EditField GetEditField(DalleTro.Elements.LayoutItem.EditMode mode, int page)
		{
			EditBarcodeOcr ebo = EditBarcodeOcr.GetEditResult(this, mode, page);
			return ebo;
		}
		#endregion


	}
}
