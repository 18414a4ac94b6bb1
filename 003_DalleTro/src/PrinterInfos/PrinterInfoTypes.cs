using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DalleTro.Elements;

namespace DalleTro.PrinterInfos
{
	/// <summary>
	/// バーコード書式項目の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum BarcodeFormatItemTypes
	{
		/// <summary>
		/// 入力
		/// </summary>
		Input,
		/// <summary>
		/// 価格検証キー
		/// </summary>
		PriceCheckDigit,
		/// <summary>
		/// 価格
		/// </summary>
		Price,
	}

	/// <summary>
	/// BarcodeHeightTypes の概要の説明です。
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum BarcodeHeightTypes
	{
		/// <summary>
		/// Whether a barcode height includes the extension part; 0 excludes it, and 0 is the
		/// default.
		/// </summary>
		ExcludingExtension = 0,
		IncludingExtension = 1,
	}

	/// <summary>
	/// BarcodeTypes の概要の説明です。
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(BarcodeTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(BarcodeTypes.JAN13)]
	public enum BarcodeTypes
	{
		/// <summary>
		/// ＪＡＮ１３ <JAN13.png>
		/// </summary>
		JAN13,
		/// <summary>
		/// ＪＡＮ１３増加拡張 <JAN13addition_ex.png>
		/// </summary>
		JAN13_Extension,
		/// <summary>
		/// ＪＡＮ１３自動生成文字（ＯＣＲ－Ｂ） <JAN13_DIGIT.png>
		/// </summary>
		JAN13_OCR,
		/// <summary>
		/// ＪＡＮ８ <JAN08.png>
		/// </summary>
		JAN8,
		/// <summary>
		/// ＪＡＮ８増加拡張 <JAN8addition_ex.png>
		/// </summary>
		JAN8_Extension,
		/// <summary>
		/// ＪＡＮ８自動生成文字（ＯＣＲ－Ｂ） <JAN08_DIGIT.png>
		/// </summary>
		JAN8_OCR,
		/// <summary>
		/// ＮＷ－７ <NW7.png>
		/// </summary>
		NW7,
		/// <summary>
		/// ＣＯＤＥ－３９ <CODE39.png>
		/// </summary>
		CODE39,
		/// <summary>
		/// インターリーブ2 of 5 <Interleaved_2of5.png>
		/// </summary>
		Interleaved2of5,
		/// <summary>
		/// インダストリアル2 of 5 <Industrial_2of5.png>
		/// </summary>
		Industrial2of5,
		/// <summary>
		/// マトリクス2 of 5 <Matrix_2of5.png>
		/// </summary>
		Matrix2of5,
		/// <summary>
		/// ＣＯＤＥ－９３ <CODE93.png>
		/// </summary>
		CODE93,
		/// <summary>
		/// ＣＯＤＥ－１２８ <CODE128.png>
		/// </summary>
		CODE128,
		/// <summary>
		/// ＣＯＤＥ－１２８Ａ <CODE128A.png>
		/// </summary>
		CODE128A,
		/// <summary>
		/// ＣＯＤＥ－１２８Ｂ <CODE128B.png>
		/// </summary>
		CODE128B,
		/// <summary>
		/// ＣＯＤＥ－１２８Ｃ <CODE128C.png>
		/// </summary>
		CODE128C,
		/// <summary>
		/// ＵＰＣ－Ｅ <UPC_E.png>
		/// </summary>
		UPCE,
		/// <summary>
		/// ＵＣＣ１２８ <UCC128.png>
		/// </summary>
		UCC128,
		/// <summary>
		/// ＵＣＣ１２８ＯＣＲ（上側） <UCC128_DIGIT_TOP.png>
		/// </summary>
		UCC128_OCR_Top,
		/// <summary>
		/// ＵＣＣ１２８ＯＣＲ（下側） <UCC128_DIGIT_BOTTOM.png>
		/// </summary>
		UCC128_OCR_Bottom,
		/// <summary>
		/// ＵＰＣ－２ <UPC_A2.png>
		/// </summary>
		UPCA_2,
		/// <summary>
		/// ＵＰＣ－２増加拡張 <UPC_A2addition_ex.png>
		/// </summary>
		UPCA_2_Extension,
		/// <summary>
		/// ＵＰＣ－２増加ＯＣＲ <UPC_A2_DIGIT.png>
		/// </summary>
		UPCA_2_OCR,
		/// <summary>
		/// ＵＰＣ－Ａ <UPC_A.png>
		/// </summary>
		UPCA,
		/// <summary>
		/// ＵＰＣ－Ａ増加拡張 <UPCAaddition_ex.png>
		/// </summary>
		UPCA_Extension,
		/// <summary>
		/// ＵＰＣ－Ａ増加ＯＣＲ <UPC_A_DIGIT.png>
		/// </summary>
		UPCA_OCR,
		/// <summary>
		/// ＥＡＮ１２８ <EAN128.png>
		/// </summary>
		EAN128,
		/// <summary>
		/// ＲＳＳ１４ <RSS14.png>
		/// </summary>
		RSS14,
		/// <summary>
		/// ＲＳＳ１４ Truncated <RSS14trancated.png>
		/// </summary>
		RSS14_Truncated,
		/// <summary>
		/// ＲＳＳ１４ Stacked <RSS14Stacked.png>
		/// </summary>
		RSS14_Stacked,
		/// <summary>
		/// ＲＳＳ１４ Stacked Omnidirectional <RSS14StackedOmnidirectional.png>
		/// </summary>
		RSS14_Stacked_Omnidirectional,
		/// <summary>
		/// ＲＳＳ Limited <RSSLimited.png>
		/// </summary>
		RSS_Limited,
		/// <summary>
		/// NW-7 Short <NW7short.png>
		/// </summary>
		NW7_Short,
		/// <summary>
		/// NW-7 SATOC <NW7SATOC.png>
		/// </summary>
		NW7_SATOC,
		/// <summary>
		/// MSI <MASC.png>
		/// </summary>
		MSI,
		/// <summary>
		/// BookLand <BookLand.png>
		/// </summary>
		BookLand,
		/// <summary>
		/// UPCアドオン <UPCaddOn.png>
		/// </summary>
		UPCAddOn,
		/// <summary>
		/// CODE11 <CODE.png>
		/// </summary>
		CODE11,
		/// <summary>
		/// RSS UPC-A <RSS_UPCA.png>
		/// </summary>
		RSS_UPCA,
		/// <summary>
		/// RSS UPC-E <RSS_UPCE.png>
		/// </summary>
		RSS_UPCE,
		/// <summary>
		/// RSS EAN-13 <RSS_EAN13.png>
		/// </summary>
		RSS_EAN13,
		/// <summary>
		/// RSS EAN-8 <RSS_EAN8.png>
		/// </summary>
		RSS_EAN8,
		/// <summary>
		/// RSS 128 CCA,CCB <RSS_128.png>
		/// </summary>
		RSS_128_CCAB,
		/// <summary>
		/// RSS 128 CCC <RSS_128.png>
		/// </summary>
		RSS_128_CCC,
		/// <summary>
		/// PDF417 <PDF417.png>
		/// </summary>
		PDF417,
		/// <summary>
		/// DataMatrix <DataMatrix.png>
		/// </summary>
		DataMatrix,
		/// <summary>
		/// QR1 <QR1.png>
		/// </summary>
		QR1,
		/// <summary>
		/// QR2 <QR2.png>
		/// </summary>
		QR2,
		/// <summary>
		/// MicroQR <MicroQR.png>
		/// </summary>
		MicroQR,
		/// <summary>
		/// MAXI <Maxibarcode.png>
		/// </summary>
		MAXI,
		/// <summary>
		/// ＪＡＮ１３（価格検証キー） <JAN13PriveVerificationKey.png>
		/// </summary>
		JAN13_Price,
		/// <summary>
		/// ＪＡＮ１３（価格検証キー）増加拡張 <JAN13addition_ex.png>
		/// </summary>
		JAN13_Price_Extension,
		/// <summary>
		/// ＪＡＮ１３（価格検証キー）自動生成文字（ＯＣＲ－Ｂ） <JAN13_DIGIT.png>
		/// </summary>
		JAN13_Price_OCR,
		/// <summary>
		/// CODE128高精度(A) <CODE128High-tec.png>
		/// </summary>
		CODE128HighResolutionA,
		/// <summary>
		/// CODE128高精度(B) <CODE128High-tec.png>
		/// </summary>
		CODE128HighResolutionB,
		/// <summary>
		/// CODE128高精度(C) <CODE128High-tec.png>
		/// </summary>
		CODE128HighResolutionC,
		/// <summary>
		/// Websid
		/// </summary>
		Websid,
		/// <summary>
		/// 分類: 一次元バーコード (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		NormalBarcode,
		/// <summary>
		/// 分類: 二次元バーコード (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		TwoDimentionBarcode,
		/// <summary>
		/// 分類: 合成シンボル (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		CompositeBarcode,
	}

	/// <summary>
	/// チェックデジットの種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum CheckDigitTypes
	{
		/// <summary>
		/// Members have no explicit values, so their numbers follow declaration order and are
		/// stored; append new checks after Modulus10_3_With_Price. None is 0, so an unset value
		/// means no check digit.
		/// </summary>
		None,
		Modulus10_3,
		Modulus10_UPCE,
		Modulus11,
		Modulus16,
		Modulus43,
		Modulus103,
		Check7_DR,
		Check9_DR,
		Modulus10_3_With_Price,
	}

	/// <summary>
	/// コマンド出力形式を表す値
	/// </summary>
	public enum CommandOutputFormatTypes
	{
		/// <summary>
		/// バイナリ
		/// </summary>
		Binary,
		/// <summary>
		/// XML
		/// </summary>
		Xml,
	}

	/// <summary>
	/// 通貨記号の位置を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(CurrencySymbolPositionTypesConverter))]
	[DefaultValue(CurrencySymbolPositionTypes.Prefix)]
	[ComVisible(true)]
	public enum CurrencySymbolPositionTypes
	{
		/// <summary>
		/// 記号なし
		/// </summary>
		NoSymbol,
		/// <summary>
		/// 前置
		/// </summary>
		Prefix,
		/// <summary>
		/// 後置
		/// </summary>
		Suffix,
	}

	/// <summary>
	/// 通貨記号の指定方法を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(EnumConverter))]
	[DefaultValue(CurrencySymbolTypes.Fixed)]
	public enum CurrencySymbolTypes
	{
		/// <summary>
		/// 固定
		/// </summary>
		Fixed,
		/// <summary>
		/// 選択
		/// </summary>
		Optional,
		/// <summary>
		/// 任意指定
		/// </summary>
		ArbitrarilySpecified,
		/// <summary>
		/// 前置
		/// </summary>
		Pre,
	}

	/// <summary>
	/// 登録元の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum EntryTypes
	{
		/// <summary>
		/// プリンタ
		/// </summary>
		Printer,
		/// <summary>
		/// ユーザー
		/// </summary>
		User,
	}

	/// <summary>
	/// 外字の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum ExCharType
	{
		/// <summary>
		/// レイアウト
		/// </summary>
		Layout,
		/// <summary>
		/// ファイル
		/// </summary>
		File,
	}

	/// <summary>
	/// 埋め方法を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(FillingTypesConverter))]
 	[ComVisible(true)]
	[DefaultValue(FillingTypes.NotFill)]
	public enum FillingTypes
	{
		/// <summary>
		/// Explicit values 0 to 3 are stored; NotFill is 0, so an unset value leaves data as is.
		/// Zero fill is offered only right-aligned.
		/// </summary>
		NotFill = 0,               // 埋めない
		AlignLeftWithSpace = 1,     // 左詰めスペース埋め
		AlignRightWithSpace = 2,   // 右詰めスペース埋め
		AlignRightWithZero = 3,    // 右詰めゼロ埋め
		[Browsable(false)]
		Fill = 4,                  // 埋める（プロパティの選択肢には出しません）
		[Browsable(false)]
		Shrink = 5,                // 縮小（プロパティの選択肢には出しません）
		[Browsable(false)]
		Delet = 6,                 // 削除（プロパティの選択肢には出しません）
		[Browsable(false)]
		IndiscriminateMaximumBit = 7,        // （プロパティの選択肢には出しません）
		[Browsable(false)]
		UnnecessaryBitExceptZeroOrBlank = 8, // （プロパティの選択肢には出しません）
	}

	/// <summary>
	/// フォント選択を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(FontTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(FontTypes.PrinterFont)]
	public enum FontTypes
	{
		/// <summary>
		/// 窓用(WindowsFont):プリンタフォントのリソースを使う
		/// </summary>
		WindowsFont = 0,
		/// <summary>
		/// 印字用(PrinterFont):内蔵フォンを使う
		/// </summary>
		PrinterFont =  1,
		/// <summary>
		/// 外字(ExternalFont)。プロパティの選択肢には出しません。
		/// </summary>
		[Browsable(false)]
		ExternalFont = 2,
		/// <summary>
		/// 標準OCR(LetterOCR)。プロパティの選択肢には出しません。
		/// </summary>
		[Browsable(false)]
		LetterOCR = 3,
	}

	/// <summary>
	/// イメージマーク位置を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum IMarkSensorType
	{
		/// <summary>
		/// Imマークセンサで発行スタート <IMarkStartPointIsBottom.png>
		/// </summary>
		Bottom,
		/// <summary>
		/// <IMarkStartPointIsTop.png>
		/// </summary>
		Top,
		/// <summary>
		/// Imマークセンサで発行スタート <IMarkStartPointIsCenter.png>
		/// </summary>
		Center,
	}

	/// <summary>
	///ラベルの特殊タイプ設定を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(LabelSubTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(LabelSubTypes.NotInUse)]
	public enum LabelSubTypes
	{
		/// <summary>
		/// 指定しない
		/// </summary>
		NotInUse,
		/// <summary>
		/// 未指定
		/// </summary>
		NotSpecified,
		/// <summary>
		/// バーラベル-固定長（蛇腹）
		/// </summary>
		BarlabeFixed,
		/// <summary>
		/// バーラベル-無効長（全くの一連）
		/// </summary>
		BarlabeFree,
		/// <summary>
		/// プチラピン
		/// </summary>
		PetitLapin,
		/// <summary>
		/// センサなし サイズ送り
		/// </summary>
		NotSensorSize,
		/// <summary>
		/// センサなし 送りなし
		/// </summary>
		NotSensorPos,
		/// <summary>
		/// BarLALINE
		/// </summary>
		BarLabelLine,
		/// <summary>
		/// BarLA
		/// </summary>
		BarLabel,
		/// <summary>
		/// BarLA double
		/// </summary>
		BarLabelDouble,
		/// <summary>
		/// ラベル
		/// </summary>
		Label,
		/// <summary>
		/// ハンガー
		/// </summary>
		Hanger,
		/// <summary>
		/// 無菌
		/// </summary>
		Aseptic,
		/// <summary>
		/// 2列印字
		/// </summary>
		TwoRowPrint,
		/// <summary>
		/// 二重ラミネート
		/// </summary>
		TwoLamination,
	}

	/// <summary>
	/// データ出力形式を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum OutputFormatTypes
	{
		/// <summary>
		/// 固定長
		/// </summary>
		FixedLength,
		/// <summary>
		/// TABつき固定長
		/// </summary>
		TabDelimited,
		/// <summary>
		/// XML
		/// </summary>
		Xml,
		/// <summary>
		/// ストリーム
		/// </summary>
		Stream,
		/// <summary>
		/// SDカード
		/// </summary>
		SDCard,
	}

	/// <summary>
	/// プリンタ基点の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum PrinterBasePointType
	{
		/// <summary>
		/// By declaration order Right is 0, Left is 1 and Center is 2, unlike the alignment enums
		/// where Left is 0. Never cast between this type and HorizontalAlignmentTypes.
		/// </summary>
		Right,
		Left,
		Center,
	}

	/// <summary>
	/// プリンタの仕向け地を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum PrinterCountryType
	{
		/// <summary>
		/// 海外
		/// </summary>
		International,
		/// <summary>
		/// 国内
		/// </summary>
		Japan,
	}

	/// <summary>
	/// プリンタフォントの種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum PrinterFontType
	{
		/// <summary>
		/// Values follow declaration order from ANK = 0; keep new kinds at the end so stored
		/// numbers keep their meaning.
		/// </summary>
		ANK,
		Kanji,
		Outline,
		Outline_Kanji,
		Scalable,
	}

	/// <summary>
	/// プリンタ固有フォントの種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum PrinterSpecificFontType
	{
		/// <summary>
		/// OCR_A is 0 and OCR_B is 1 by declaration order.
		/// </summary>
		OCR_A,
		OCR_B,
	}

	/// <summary>
	/// 設定種別を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SheetTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(SheetTypes.ImarkLabel)]
	public enum SheetTypes
	{
		/// <summary>
		/// Imマーク付きラベル <IMarkLabel.png>
		/// </summary>
		ImarkLabel,
		/// <summary>
		/// 耳なしブランクラベル <GapLabel.png>
		/// </summary>
		GapLabel,
		/// <summary>
		/// 中央穴タグ <CenterRoundTag.png>
		/// </summary>
		CenterHoleTag,
		/// <summary>
		/// 上部穴タグ <TopRoundTag.png>
		/// </summary>
		SideHoleTag,
		/// <summary>
		/// R付きタグ <RAngleTag.png>
		/// </summary>
		RAngleTag,
		/// <summary>
		/// Iマーク付きタグ <ImarkTag.png>
		/// </summary>
		ImarkTag,
		/// <summary>
		/// 木枠タグ/一連タグ <SingleThreadingTag.png>
		/// </summary>
		SingleThreadTag,
		/// <summary>
		/// 単票タグ <SingleTag.png>
		/// </summary>
		SingleTag,
		/// <summary>
		/// タグ用紙未指定
		/// </summary>
		TagNotSpecified,
		/// <summary>
		/// サイズ送り <SizeRollFeed.png>
		/// </summary>
		JournalFeedBySize,
		/// <summary>
		/// 送りなし <NoFeed.png>
		/// </summary>
		JournalNoFeed,
		/// <summary>
		/// 可変サイズ <SensorSizeC.png>
		/// </summary>
		JournalVariableSize,
		/// <summary>
		/// 可変サイズ サイズ送り
		/// </summary>
		VariableSizeJournalFeedBySize,
		/// <summary>
		/// ジャーナル用紙未指定
		/// </summary>
		JournalNotSpecified,
		/// <summary>
		/// 中間イメージマーク 2分割
		/// </summary>
		IntermediateImarkDivided2,
		/// <summary>
		/// 中間イメージマーク 3分割
		/// </summary>
		IntermediateImarkDivided3,
		/// <summary>
		/// 中間イメージマーク 4分割
		/// </summary>
		IntermediateImarkDivided4,
		/// <summary>
		/// センサなし サイズ送り
		/// </summary>
		NotSensorSize,
		/// <summary>
		/// センサなし 送りなし
		/// </summary>
		NotSensorPos,
		/// <summary>
		/// 可変サイズ センサなし サイズ送り
		/// </summary>
		VariableSizeNotSensorSize,
		/// <summary>
		/// セット単位で入力するラベル
		/// </summary>
		EtkD,
		/// <summary>
		/// UN用紙
		/// </summary>
		SheetUn,
		/// <summary>
		/// EC用紙
		/// </summary>
		SheetEc,
		/// <summary>
		/// NH用紙
		/// </summary>
		SheetNh,
		/// <summary>
		/// BS用紙
		/// </summary>
		SheetBs,
		/// <summary>
		/// MB64用紙
		/// </summary>
		SheetMb64,
		/// <summary>
		/// 印刷可能用紙
		/// </summary>
		Printable,
		/// <summary>
		/// はがき
		/// </summary>
		Postcard,
		/// <summary>
		/// ラベル
		/// </summary>
		Label,
		/// <summary>
		/// 転写シート
		/// </summary>
		TransferSheet,
		/// <summary>
		/// 封筒
		/// </summary>
		Envelope,
		/// <summary>
		/// 写真用紙
		/// </summary>
		Photo,
		/// <summary>
		/// レシート
		/// </summary>
		Receipt,
		/// <summary>
		/// 仮用紙
		/// </summary>
		Provisional,
		/// <summary>
		/// ベアタグ
		/// </summary>
		Staple,
		/// <summary>
		/// 変形商品券
		/// </summary>
		HManola,
		/// <summary>
		/// タグ(角)
		/// </summary>
		Tag_Rect,
		/// <summary>
		/// タグ(丸)
		/// </summary>
		Tag_Round,
		/// <summary>
		/// タグ(波形1)
		/// </summary>
		Tag_Wave1,
		/// <summary>
		/// タグ(波形2)
		/// </summary>
		Tag_Wave2,
		/// <summary>
		/// タグ(波形3)
		/// </summary>
		Tag_Wave3,
		/// <summary>
		/// タグ(波形4)
		/// </summary>
		Tag_Wave4,
		/// <summary>
		/// タグ(波形5)
		/// </summary>
		Tag_Wave5,
		/// <summary>
		/// ジャーナル
		/// </summary>
		Journal,
		/// <summary>
		/// ジャーナル 6x6
		/// </summary>
		Journal6,
		/// <summary>
		/// ジャーナル(最大15cm)
		/// </summary>
		Journal_15,
		/// <summary>
		/// ジャーナル(最大15cm) 二連ミシン目
		/// </summary>
		Journal_15_2,
		/// <summary>
		/// Imark(穴)
		/// </summary>
		ImarkHole,
		/// <summary>
		/// Imarkピッチ(3)
		/// </summary>
		ImarkPitch3,
		/// <summary>
		/// Imark(ハーフ)
		/// </summary>
		ImarkHalf,
		/// <summary>
		/// 一般紙
		/// </summary>
		Normal,
		/// <summary>
		/// ユーザーサイズ 光学式 行間切りなし
		/// </summary>
		UserSize_Optical_NonSeparator,
		/// <summary>
		/// ユーザーサイズ 静電式 行間切りなし
		/// </summary>
		UserSize_Static_NonSeparator,
		/// <summary>
		/// 可変サイズ 行間切りなし 光学式
		/// </summary>
		VariableSize_NonSeparator_Optical,
		/// <summary>
		/// 銀行
		/// </summary>
		Bank,
		/// <summary>
		/// 還流
		/// </summary>
		Recirculation,
		/// <summary>
		/// 入場券
		/// </summary>
		Admission,
		/// <summary>
		/// 通帳(その他)
		/// </summary>
		PassbookAnother,
		/// <summary>
		/// 通帳(クロス)
		/// </summary>
		PassbookCross,
		/// <summary>
		/// タグ(その他)
		/// </summary>
		TagAnother,
		/// <summary>
		/// タグ(クロス)
		/// </summary>
		TagCross,
		/// <summary>
		/// 判定
		/// </summary>
		Judgment,
		/// <summary>
		/// 判定(ノッチ)
		/// </summary>
		JudgmentNotch,
		/// <summary>
		/// 一般ジャーナル
		/// </summary>
		NormalJournal,
		/// <summary>
		/// ルート
		/// </summary>
		Route,
		/// <summary>
		/// 可変ジャーナル
		/// </summary>
		VariableJournal,
		/// <summary>
		/// ラベル2
		/// </summary>
		Label2,
	}

	/// <summary>
	/// テーブル出力形式を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum TableOutputFormatTypes
	{
		/// <summary>
		/// CSV
		/// </summary>
		Csv,
		/// <summary>
		/// 固定長
		/// </summary>
		Fixed,
		/// <summary>
		/// XML
		/// </summary>
		Xml,
	}
}
