using System;
using System.Runtime.InteropServices;
using DalleTro.Elements;
using System.ComponentModel;
using DalleTro;

namespace DalleTro.Files
{
	/// <summary>
	/// Display mode for an input or display field. Members carry no explicit values, so their
	/// stored numbers follow declaration order; inserting or reordering members changes what saved
	/// layouts and COM callers read back. Append new modes at the end.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(DisplayModeTypesConverter))]
	[DefaultValue(DisplayModeTypes.DontCare)]
	[ComVisible(true)]
	public enum DisplayModeTypes
	{
		/// <summary>
		/// 指定しない
		/// </summary>
		DontCare,
		
		/// <summary>
		/// 値入力
		/// </summary>
		NumberInput,
		
		/// <summary>
		/// リスト
		/// </summary>
		List,

		/// <summary>
		/// 商品名
		/// </summary>
		NameDisplay,
		
		/// <summary>
		/// 画像
		/// </summary>
		Thumbnail,

		/// <summary>
		/// データ表示
		/// </summary>
		Data,

		/// <summary>
		/// 画像(クリック可)
		/// </summary>
		MediaImage,

		/// <summary>
		/// ローカル動画
		/// </summary>
		MediaMovie,

		/// <summary>
		/// インターネット
		/// </summary>
		MediaWeb,

		/// <summary>
		/// 加算値表示
		/// </summary>
		AddValues,

		/// <summary>
		/// Doram 選択
		/// </summary>
		DoramSelected,

		/// <summary>
		/// カレンダー
		/// </summary>
		Calendar,

		/// <summary>
		/// レシート (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Receipt,

		/// <summary>
		/// ジャーナル (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Journal,

		/// <summary>
		/// バーコード (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Barcode,

		/// <summary>
		/// 反転文字 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		NegativeText,

		/// <summary>
		/// メディア文字 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		MediaText,

		/// <summary>
		/// QRコード (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		QRCode,

		/// <summary>
		/// メディア反転文字 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		NegativeMediaText,

		/// <summary>
		/// 日付の並び (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		DateArray,

		/// <summary>
		/// 和暦日付の並び (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		DateJapaneseArray,

		/// <summary>
		/// 時刻の並び (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		TimeArray,

	};

	/// <summary>
	/// Kind of file handled by the library. Values follow declaration order, so keep new kinds
	/// after the existing ones.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum FileType
	{
		/// <summary>
		/// Members 0 to 5 in order; Others is the catch-all and stays last.
		/// </summary>
		Project,		// プロジェクトファイル
		Layout,			// レイアウトファイル
		Table,			// テーブルファイル
		ExChar,			// 外字ファイル
		Graphic,		// 画像ファイル
		Others,			// その他ファイル
	}

	/// <summary>
	/// Direction of a file access, used to tell an open dialog or check from a save.
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum FileAccessType
	{
		/// <summary>
		/// Open is 0 and Save is 1 by declaration order.
		/// </summary>
		Open,
		Save
	}

	/// <summary>
	/// 文字列データ処理で使用する結合識別文字の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(SeparateStringTypesConverter))]
	[DefaultValue(SeparateStringTypes.Comma)]
	public enum SeparateStringTypes
	{
		/// <summary>
		/// "," <カンマ>
		/// </summary>
		Comma,
		/// <summary>
		/// 指定しない
		/// </summary>
		Unspecified,
	}

	/// <summary>
	/// レイアウトファイル使用レートタイプを表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(UsedRateTypes.Variable)]
	public enum UsedRateTypes
	{
		/// <summary>
		/// 変数
		/// </summary>
		Variable,
		/// <summary>
		/// レイアウト
		/// </summary>
		Layout,
	}

	/// <summary>
	/// [レイアウト補助データ]
	/// 整数化精度優先の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(PrecisionPriorityTypesConverter))]
	[DefaultValue(PrecisionPriorityTypes.Zoom)]
	public enum PrecisionPriorityTypes
	{
		/// <summary>
		/// サイズ
		/// </summary>
		Size,
		/// <summary>
		/// ズーム率
		/// </summary>
		Zoom,
	}

	/// <summary>
	/// [レイアウト補助データ]
	/// 連続処理方向の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(SequenceDirectionTypesConverter))]
	[DefaultValue(SequenceDirectionTypes.Addition)]
	public enum SequenceDirectionTypes
	{
		/// <summary>
		/// 加算
		/// </summary>
		Addition,
		/// <summary>
		/// 減算
		/// </summary>
		Subtraction,
	}

	/// <summary>
	/// [レイアウト補助データ]
	/// 連続処理での入力文字数のチェック方法を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(SequenceInputLengthCheckTypesConverter))]
	[DefaultValue(SequenceInputLengthCheckTypes.Completion)]
	public enum SequenceInputLengthCheckTypes
	{
		/// <summary>
		/// 規定桁数を満たすまで継続
		/// </summary>
		Completion = InputLengthCheckTypes.Completion,
		/// <summary>
		/// 入力必須
		/// </summary>
		InputRequired = InputLengthCheckTypes.InputRequired,
		/// <summary>
		/// 零入力なし
		/// </summary>
		NoZeroInput = InputLengthCheckTypes.NoZeroInput,
		/// <summary>
		/// 可変長 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Frexible = 4,
	}

	/// <summary>
	/// テーブル入力データの種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	public enum TableInputTypes
	{
		/// <summary>
		/// 入力 <TIC0035A.png>
		/// </summary>
		Input,
		/// <summary>
		/// フィールド参照 <TIC0036.png>
		/// </summary>
		FieldReference,
	}

	/// <summary>
	/// Master編集テーブル対象範囲の方法を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(MasterEditTableRange.All)]
	public enum MasterEditTableRange
	{
		/// <summary>
		/// 全て
		/// </summary>
		All,
		/// <summary>
		/// 範囲
		/// </summary>
		Range,
	}
	/// <summary>
	/// メディア表示データソースフォーマットの種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(MediaDisplayFormats.Data)]
	[TypeConverter(typeof(MediaDisplayFormatsConverter))]
	public enum MediaDisplayFormats
	{
		/// <summary>
		/// データ <MDF0003.png>
		/// </summary>
		Data,
		/// <summary>
		/// 表示イメージ<MDF0002.png>
		/// </summary>
		Preview,
		/// <summary>
		/// 一部に表示イメージ<MDF0001.png>
		/// </summary>
		PreviewFull,
		/// <summary>
		/// 不明 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Unknown,
	}

	/// <summary>
	/// ページ印刷方向を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(PrintDirections.Forward)]
	public enum PrintDirections
	{
		/// <summary>
		/// 順方向 <PrintDirectionsForward.png>
		/// </summary>
		Forward,
		/// <summary>
		/// 逆方向 <PrintDirectionsBackward.png>
		/// </summary>
		Backward,
	}
	/// <summary>
	/// 改行方法の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(LineFeedTypesConverter))]
	[DefaultValue(LineFeedTypes.Pz)]
	public enum LineFeedTypes
	{
		/// <summary>
		/// PZ対応
		/// </summary>
		Pz,
		/// <summary>
		/// 文字折り返し
		/// </summary>
		CharacterWrap,
		/// <summary>
		/// 従来テキストボックス再現
		/// </summary>
		CompatibilityWindowsFont,
	}

	/// <summary>
	/// Grp, Para, Subcode領域 <MAXI_GroupModeGPS.png> 印刷のモードを表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(MAXI_ModeTypesConverter))]
	[DefaultValue(MAXI_ModeTypes.Delivery_Numeric)]
	public enum MAXI_ModeTypes
	{
		/// <summary>
		/// MAXI-特 Delivery数字 <MAXI_ModeDeliveryNumeric.png>
		/// </summary>
		Delivery_Numeric = 2,
		/// <summary>
		/// MAXI-特 Delivery文字 <MAXI_ModeDeliveryAlphaNumeric.png>
		/// </summary>
		Delivery_AlphaNumeric = 3,
		/// <summary>
		/// MAXI-特 標準 <MAXI_ModeDeliveryStandard.png>
		/// </summary>
		Standard = 4,
		/// <summary>
		/// リーダー <MAXI_ModeDeliveryReader.png>
		/// </summary>
		Reader = 6,
		/// <summary>
		/// カードID（プロパティの選択肢には出しません）
		/// </summary>
		[Browsable(false)]
		CardID = 7,
	}

	/// <summary>
	/// [レイアウト補助データ]
	/// 強制送り方向の設定方法を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(SettingDirections.TopPaste)]
	public enum SettingDirections
	{
		/// <summary>
		/// 先頭貼付
		/// </summary>
		TopPaste,
		/// <summary>
		/// 末尾貼付
		/// </summary>
		BottomPaste,
	}

	/// <summary>
	/// 日付時刻加算の増減単位を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(DateTimeAddIntervalTypesConverter))]
	[DefaultValue(DateTimeAddIntervalTypes.Day)]
	public enum DateTimeAddIntervalTypes
	{
		/// <summary>
		/// 追加しない
		/// </summary>
		NotAdd,
		/// <summary>
		/// 年
		/// </summary>
		Year,
		/// <summary>
		/// 月
		/// </summary>
		Month,
		/// <summary>
		/// 日
		/// </summary>
		Day,
		/// <summary>
		/// 時
		/// </summary>
		Hour,
		/// <summary>
		/// 年中の日
		/// </summary>
		OrdinalDay,
	}

	/// <summary>
	/// 日付時刻入力範囲の指定方法を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(DateTimeAddValueInputRangeTypesConverter))]
	[DefaultValue(DateTimeAddValueInputRangeTypes.Fixed)]
	public enum DateTimeAddValueInputRangeTypes
	{
		/// <summary>
		/// 固定値
		/// </summary>
		Fixed,
		/// <summary>
		/// 参照指定
		/// </summary>
		Reference,
	}

	/// <summary>
	/// 日付時刻入力範囲の唯一値加工の方法を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(DateTimeAddValueInputRangeUniqueProcessTypesConverter))]
	[DefaultValue(DateTimeAddValueInputRangeUniqueProcessTypes.None)]
	public enum DateTimeAddValueInputRangeUniqueProcessTypes
	{
		/// <summary>
		/// 加工しない
		/// </summary>
		None,
		/// <summary>
		/// 入力値を3で割って返す
		/// </summary>
		OneThirdRoundUp,
		/// <summary>
		/// 開始日時から現在日時まで (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		FromBeginningDateTimeToCurrentDateTime,
	}

	/// <summary>
	/// 検索バーコードの精度優先の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(GrantAttributeTypesConverter))]
	[DefaultValue(GrantAttributeTypes.None)]
	public enum GrantAttributeTypes
	{
		/// <summary>
		/// なし
		/// </summary>
		None,

		/// <summary>
		/// バーコード検索 キー
		/// </summary>
		BarocdeSearchKey,
		/// <summary>
		/// 一意の値
		/// </summary>
		UniqueValue,
		/// <summary>
		/// 数値
		/// </summary>
		Number,
		/// <summary>
		/// マスターコード
		/// </summary>
		MasterCode,
	}
	/// <summary>
	/// バーコード属性精度優先を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(GrantAttributeBarcodeSearchTypesConverter))]
	[DefaultValue(GrantAttributeBarcodeSearchTypes.ExactMatch)]
	public enum GrantAttributeBarcodeSearchTypes
	{
		/// <summary>
		/// 完全一致
		/// </summary>
		ExactMatch,
		/// <summary>
		/// 入力範囲指定
		/// </summary>
		InputRangeSpecification,
	}

	/// <summary>
	/// [保存動作指定]
	/// 既存データの処理方法を表す値
	/// </summary>
	public enum ExistingDataHandlingType
	{
		/// <summary>
		/// 削除
		/// </summary>
		Remove,
		/// <summary>
		/// 更新
		/// </summary>
		Update,
		/// <summary>
		/// 置き換え
		/// </summary>
		Replace,
		/// <summary>
		/// 追加
		/// </summary>
		Add,
		/// <summary>
		/// 指定なし
		/// </summary>
		None,
		/// <summary>
		/// 上書き
		/// </summary>
		Overwrite,
		/// <summary>
		/// 取り込むデータを優先して更新
		/// </summary>
		Higher,
		/// <summary>
		/// 既存データを変換
		/// </summary>
		ConversionExistingData,
	}
	/// <summary>
	/// [レイアウト補助データ]
	/// 切り取り動作の種別を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(CutterActions.NoCut)]
	public enum CutterActions
	{
		/// <summary>
		/// プリンタ初期設定値のカッター動作設定値を使用 <DefaultCutter.png>
		/// </summary>
		Default,
		/// <summary>
		/// カッターを使わない(プリンタ初期値) <PrinterInitialValue.png>
		/// </summary>
		NoCut,
		/// <summary>
		/// 1枚ごと切り取り <ScoreCutter.png>
		/// </summary>
		EachCut,
		/// <summary>
		/// セット毎切り取り <SetByCutter.png>
		/// </summary>
		EachSetCut,
		/// <summary>
		/// 指定セット切り取り <SpecifiedSetCutter.png>
		/// </summary>
		SpecificationSetCut,
		/// <summary>
		/// 指定枚数切り取り <SpecifiedNumberCutter.png>
		/// </summary>
		SpecificationCut,
		/// <summary>
		/// 排出時切り取り <EjectionCutter.png>
		/// </summary>
		EjectionCut,
		/// <summary>
		/// カッター使用しない <NotTherefore.png>
		/// </summary>
		NotUsed,
		/// <summary>
		/// フルカット
		/// </summary>
		FullCut,
		/// <summary>
		/// ハーフカット
		/// </summary>
		HalfCut,
		/// <summary>
		/// セット毎ハーフカット
		/// </summary>
		SetHalfCut,
	}
	/// <summary>
	/// [レイアウト補助データ]
	/// ペースト方法を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(PasteMethods.Roller)]
	public enum PasteMethods
	{
		/// <summary>
		/// ローラー <StickInMethodRoller.png>
		/// </summary>
		Roller,
		/// <summary>
		/// エアブロー <StickInMethodAirBlow.png>
		/// </summary>
		AirBlow,
		/// <summary>
		/// プレスジェット <StickInMethodPressJet.png>
		/// </summary>
		PressJet,
		/// <summary>
		/// シリンダージェット <StickInMethodCylinderJet.png>
		/// </summary>
		CylinderJet,
		/// <summary>
		/// 索引・読み・ローマ字・記号の順
		/// </summary>
		IndexPhonogramRomajiSymbol,
	}
	/// <summary>
	/// [レイアウト補助データ]
	/// 排出コンベア送りの流れ方向を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(ConveyorFlows.LeftFlow)]
	public enum ConveyorFlows
	{
		/// <summary>
		/// 左向き <ConveyorFeedLeft.png>
		/// </summary>
		LeftFlow,
		/// <summary>
		/// 右向き <ConveyorFeedRight.png>
		/// </summary>
		RightFlow,
	}
	/// <summary>
	/// 　種別を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(JoinTypes.Text)]
	[TypeConverter(typeof(JoinTypesJoinConverter))]
	public enum JoinTypes
	{
		/// <summary>
		/// 入力 <TIU0633.png>
		/// </summary>
		Input,
		/// <summary>
		/// テキスト <TIU0632B.png>
		/// </summary>
		Text,
		/// <summary>
		/// バイナリ <TIU0634.png>
		/// </summary>
		BinaryData,
		/// <summary>
		/// 外字 <TIU0635.png>
		/// </summary>
		ExChar,
		/// <summary>
		/// ﾌｨｰﾙﾄﾞ複写(汎用) <TIU0636.png>
		/// </summary>
		FieldCopy,
		/// <summary>
		/// ﾌｨｰﾙﾄﾞ複写(ユーザー定義) <TIU0636.png>
		/// </summary>
		FieldCopyUserDefinition,
		/// <summary>
		/// 価格検証キー複写 <PriceVerificationKeyReproduction.png>
		/// </summary>
		PriceCheckDigit,
	}
	/// <summary>
	/// 水平配置を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(HorizontalAlignmentTypesConverter))]
	[DefaultValue(HorizontalAlignmentTypes.Left)]
	public enum HorizontalAlignmentTypes
	{
		/// <summary>
		/// Explicit values pin the stored number, so renaming a member is harmless but renumbering
		/// breaks saved layouts. Even spreads characters across the width.
		/// </summary>
		Left = 0,  
		Center = 1, 
		Right = 2, 
		Even = 3, 
	}

	/// <summary>
	/// 垂直配置を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(VerticalAlignmentTypesConverter))]
	[DefaultValue(VerticalAlignmentTypes.Top)]
	public enum VerticalAlignmentTypes
	{
		/// <summary>
		/// Explicit values 0 to 2 are stored in layouts; keep them fixed.
		/// </summary>
		Top = 0, 
		Middle = 1, 
		Bottom = 2, 
	}

	/// <summary>
	/// 文字の向きを表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(RotationTypesConverter))]
	[DefaultValue(RotationTypes.Rotation0)]
	public enum RotationTypes
	{
		/// <summary>
		/// Each step is a further quarter turn, so the value times 90 gives the angle in degrees,
		/// for example Rotation270 = 3 gives 270.
		/// </summary>
		Rotation0 = 0, 
		Rotation90 = 1, 
		Rotation180 = 2, 
		Rotation270 = 3, 
	}

	/// <summary>
	/// 縦線／横線の別を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(LineDirectionTypesConverter))]
	[DefaultValue(LineDirectionTypes.Horizontal)]
	public enum LineDirectionTypes
	{
		/// <summary>
		/// Horizontal is 0 so a default-initialised line is horizontal.
		/// </summary>
		Horizontal = 0, 
		Vertical = 1, 
		/// <summary>
		/// 斜線 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Slash = 2,
	}
	/// <summary>
	/// トークンの種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(TokenClasses.KEYWORD)]
	public enum TokenClasses
	{
		/// <summary>
		/// 予約語
		/// </summary>
		KEYWORD = 1,
		/// <summary>
		/// 数値
		/// </summary>
		NUMBER  = 2,
		/// <summary>
		/// 演算子
		/// </summary>
		OPERATOR = 3,
		/// <summary>
		/// 文字列
		/// </summary>
		STRING = 4,
		/// <summary>
		/// 代入変数
		/// </summary>
		VARIABLE = 5,
		/// <summary>
		/// 参照変数
		/// </summary>
		REFERENCE = 6,
		/// <summary>
		/// ダミー ()
		/// </summary>
		DUMMY = 7
	}
	/// <summary>
	/// 優先順位タイプを表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(PrecedenceLevels.NONE)]
	public enum PrecedenceLevels
	{
		/// <summary>
		/// NONE is 0 and each level is one above its name, so LEVEL0 is 1 and LEVEL7 is 8;
		/// comparisons on the numeric value keep that order.
		/// </summary>
		NONE = 0,
		LEVEL0 = 1,
		LEVEL1 = 2,
		LEVEL2 = 3,
		LEVEL3 = 4,
		LEVEL4 = 5,
		LEVEL5 = 6,
		LEVEL6 = 7,
		LEVEL7 = 8
	}
	/// <summary>
	/// データタイプを表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(DataTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(DataTypes.Text)]
	public enum DataTypes
	{
		/// <summary>
		/// テキスト
		/// </summary>
		Text		= 0,
		/// <summary>
		/// 外字 <DTI0037.png>
		/// </summary>
		ExChar		= 1,
		/// <summary>
		/// バイナリ <DTI0037.png>
		/// </summary>
		BinaryData  = 2,
		/// <summary>
		/// ユーザー入力 <DTI0037.png>
		/// </summary>
		Input		= 3,
		/// <summary>
		/// 一連テーブル <DataTypeTable.png>
		/// </summary>
		Table		= 4,
		/// <summary>
		/// 結合 <DTI0035A.png>
		/// </summary>
		Joined		= 5,
		/// <summary>
		/// 参照 <DTI0035A.png>
		/// </summary>
		Reference	= 6,
		/// <summary>
		/// ユーザー入力 <DataTypeUserTable.png>
		/// </summary>
		ReferenceInput	= 7,
		/// <summary>
		/// データなし (このバージョンのファイルには保存されない)
		/// </summary>
		None		= -1,
		/// <summary>
		/// 精度 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Precision	= 8,
		/// <summary>
		/// 数値 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Decimal		= 9,
		/// <summary>
		/// 連番の数字 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Number		= 10,
		/// <summary>
		/// 日付時刻 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		DateTime	= 11,
		/// <summary>
		/// 真偽値 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Boolean		= 12,
		/// <summary>
		/// 整数 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Integer		= 13,
		/// <summary>
		/// 数字 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Numeric		= 14,
		/// <summary>
		/// タイムスタンプ (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		TimeStamp	= 15,
	}
	/// <summary>
	/// データ比較を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(DataCompareTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(DataCompareTypes.Numeric)]
	public enum DataCompareTypes
	{
		/// <summary>
		/// Chooses whether compared data is read as a number or as a date; Numeric is 0 and is the
		/// default.
		/// </summary>
		Numeric = 0, 
		Date = 1, 
	}
	/// <summary>
	/// 文字特殊機能を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(TextUseageTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(TextUseageTypes.Default)]
	public enum TextUseageTypes
	{
		/// <summary>
		/// Default is 0; explicit values are stored, so keep them fixed.
		/// </summary>
		Default = 0, 
		Fixed = 1, 
		/// <summary>
		/// 入力 (プロパティの選択肢には表示しない)
		/// </summary>
		[Browsable(false)]
		Input = 2,
	}

	/// <summary>
	/// RoundPointTypes の概要の説明です。数値を四捨五入した結果が整数になる桁位置を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(RoundPointTypesConverter))]
	[DefaultValue(RoundPointTypes.OnePlaceofDecimals)]
	public enum RoundPointTypes
	{
		/// <summary>
		/// １の位
		/// </summary>
		TensPlace,
		/// <summary>
		/// 小数第１位
		/// </summary>
		OnesPlace,
		/// <summary>
		/// 小数第２位
		/// </summary>
		OnePlaceofDecimals,
		/// <summary>
		/// 小数第３位
		/// </summary>
		TwoPlacesofDecimals,
		/// <summary>
		/// 小数第４位
		/// </summary>
		ThreePlacesofDecimals,
	}

	/// <summary>
	/// GraphicTypes の概要の説明です。
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(GraphicTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(GraphicTypes.Direct)]
	public enum GraphicTypes
	{
		/// <summary>
		/// Direct is 0 and Project is 1; these numbers are stored, so keep them fixed.
		/// </summary>
		Direct = 0, 
		Project = 1, 
	}

	/// <summary>
	/// FontOutlineShapeTypes の概要の説明です。
	/// </summary>
	[TypeConverter(typeof(FontOutlineShapeTypesConverter))]
	[DefaultValue(FontOutlineShapeTypes.Standard)]
	public enum FontOutlineShapeTypes
	{
		/// <summary>
		/// Explicit values 0 to 9 are stored with text settings. Combined styles such as
		/// Reverse_Shade_Italic have their own value and are not bit flags, so never OR members
		/// together.
		/// </summary>
		Standard = 0, 
		Reverse = 1, 
		Gray1 = 2, 
		Gray2 = 3, 
		Gray3 = 4, 
		Shade = 5, 
		Reverse_Shade = 6, 
		Mirror = 7, 
		Italic = 8, 
		Reverse_Shade_Italic = 9, 
	}

	/// <summary>
	/// QR_ErrorCollectionTypes の概要の説明です。
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(QR_ErrorCollectionTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(QR_ErrorCollectionTypes.L_7)]
	public enum QR_ErrorCollectionTypes
	{
		/// <summary>
		/// Each value equals the recovery percentage in its name, for example M_15 = 15; code may
		/// use the number directly, so keep it equal to the percent.
		/// </summary>
		L_7 = 7,
		M_15 = 15,
		Q_25 = 25,
		H_30 = 30,
	}

	/// <summary>
	/// 編集の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(EditTypesConverter))]
	[DefaultValue(EditTypes.VariableSize)]
	public enum EditTypes
	{
		/// <summary>
		/// 可変サイズ
		/// </summary>
		VariableSize =  0,
		/// <summary>
		/// データ長取得
		/// </summary>
		GetLength =  1,
		/// <summary>
		/// 数値正規化
		/// </summary>
		NormalizeNumbers = 2,
		/// <summary>
		/// 最大値取得
		/// </summary>
		Maximum =  3,
		/// <summary>
		/// 最小値取得
		/// </summary>
		Minimum =  4,
		/// <summary>
		/// 演算 <PartEditingCalculation.png>
		/// </summary>
		Calculation =  5,
		/// <summary>
		/// CSVの指定列を固定長に変換
		/// </summary>
		CSVToFixedLength = 6,
		/// <summary>
		/// 編集不可 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		NonEdit = 7,
		/// <summary>
		/// 入力 (プロパティの選択肢には出しません)
		/// </summary>
		[Browsable(false)]
		Input = 8,
	}
	/// <summary>
	/// PriceCalculationType の概要の説明です。
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(PriceCalculationTypeConverter))]
	[DefaultValue(PriceCalculationType.NoCalculation)]
	public enum PriceCalculationType
	{
		/// <summary>
		/// 演算しない　 <PriceCalculationTypeNoOperation.png>
		/// </summary>
		NoCalculation = 0,
		/// <summary>
		/// 内税 <PriceCalculationTypeTaxIncluded.png>
		/// </summary>
		TaxIncluded = 1,
		/// <summary>
		/// 内税２ <PriceCalculationTypeTaxIncludedDecimal.png>
		/// </summary>
		TaxIncludedDecimal = 5,
		/// <summary>
		/// 外税 <PriceCalculationTypeTaxExcluded.png>
		/// </summary>
		TaxExcluded = 2,
		/// <summary>
		/// 割引 <PriceCalculationTypeDiscountPercent.png>
		/// </summary>
		DiscountPercent = 3,
	}
	/// <summary>
	/// PriceRoundTypes の概要の説明です。
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(PriceRoundTypesConverter))]
	[DefaultValue(PriceRoundTypes.RoundedNearest)]
	public enum PriceRoundTypes
	{
		/// <summary>
		/// 切捨て
		/// </summary>
		RoundDown = 0,
		/// <summary>
		/// 切上げ
		/// </summary>
		RoundUp = 1,
		/// <summary>
		/// 四捨五入
		/// </summary>
		RoundedNearest = 2,
		/// <summary>
		/// 小数第１位切上げ
		/// </summary>
		RoundUpFirstDecimalPlace = 3,
	}
	/// <summary>
	/// 文字数チェックを表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(InputLengthCheckTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(InputLengthCheckTypes.DontCare)]
	public enum InputLengthCheckTypes
	{
		/// <summary>
		/// 指定しない
		/// </summary>
		DontCare = 0,
		/// <summary>
		/// 規定桁数を満たすまで継続
		/// </summary>
		Completion = 1,
		/// <summary>
		/// 入力必須
		/// </summary>
		InputRequired =	2,
		/// <summary>
		/// 零入力なし
		/// </summary>
		NoZeroInput = 3,
	}
	/// <summary>
	/// 入力文字種チェックを表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(InputCharCheckTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(InputCharCheckTypes.DontCare)]
	public enum InputCharCheckTypes
	{
		/// <summary>
		/// Explicit values 0 to 6 are stored with input checks. Combined sets such as KanaNumeric
		/// are separate values, not flags, so test with equality, never with bit masks.
		/// </summary>
		DontCare = 0, 
		Numeric = 1, 
		AlphaSymbolic = 2, 
		Kana = 3, 
		AlphaNumericSymbolic = 4, 
		KanaNumeric = 5, 
		KanaAlphaSymbolic = 6, 
	}

	/// <summary>
	/// 日付時刻加算の参照範囲を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(DateTimeAddValueReferenceTypesConverter))]
	[DefaultValue(DateTimeAddValueReferenceTypes.All)]
	public enum DateTimeAddValueReferenceTypes
	{
		/// <summary>
		/// 全て
		/// </summary>
		All,
		/// <summary>
		/// 一部
		/// </summary>
		Part,
	}

	/// <summary>
	/// 区切り文字の種類を表す値
	/// </summary>
	public enum DelimiterTypes
	{
		/// <summary>
		/// カンマ
		/// </summary>
		Comma,
		/// <summary>
		/// タブ
		/// </summary>
		Tab,
		/// <summary>
		/// なし
		/// </summary>
		Nothing,
		/// <summary>
		/// スペース
		/// </summary>
		Space,
	}

	/// <summary>
	/// イベントの種類を表す値
	/// </summary>
	public enum EventTypes
	{
		/// <summary>
		/// Numbering starts at 1, so 0 is not a valid event; the values are fixed because callers
		/// receive them as numbers.
		/// </summary>
		eventSelectItem = 1,
		eventChangeLayout = 2,
		eventPrint = 3,
		eventPeeling = 4,
		eventBaseDateTimeChange = 5,
		eventObjectValueConfirm = 6,
		eventHeaderLabelPeeling = 7,
		eventMultipleLabelPeeling = 8,
		eventTailLabelPeeling = 9,
	}

	/// <summary>
	/// 画像の二値化方法を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(GraphicBinarizationMethodTypesConverter))]
	[ComVisible(true)]
	[DefaultValue(GraphicBinarizationMethodTypes.Threshold)]
	public enum GraphicBinarizationMethodTypes
	{
		/// <summary>
		/// しきい値
		/// </summary>
		Threshold,
		/// <summary>
		/// 誤差拡散
		/// </summary>
		ErrorDiffusion,
	}

	/// <summary>
	/// 率の種類を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(RateTypes.Tax)]
	public enum RateTypes
	{
		/// <summary>
		/// 税率
		/// </summary>
		Tax,
		/// <summary>
		/// 割引率
		/// </summary>
		Discount,
	}

	/// <summary>
	/// バーコード検索のモードを表す値
	/// </summary>
	public enum SearchBarcodeModes
	{
		/// <summary>
		/// The values 0 and 1 are fixed and selectPresetTableField is 0, so an unset mode selects
		/// it.
		/// </summary>
		selectPresetTableField = 0,
		compatibilityModeByFItoolPRO = 1,
		NoNeed = 2,
		Numeric = 3,
		OnlyCurrentLayout = 4,
	}

	/// <summary>
	/// 用紙の回転を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[DefaultValue(SheetRotationTypes.Rotation0)]
	public enum SheetRotationTypes
	{
		/// <summary>
		/// Same numbering as RotationTypes: the value times 90 gives the sheet angle in degrees.
		/// </summary>
		Rotation0 = 0,
		Rotation90 = 1,
		Rotation180 = 2,
		Rotation270 = 3,
	}

	/// <summary>
	/// 指定単位を表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(SpecifiedUnitConverter))]
	[DefaultValue(SpecifiedUnit.Days)]
	public enum SpecifiedUnit
	{
		/// <summary>
		/// 分
		/// </summary>
		Minutes,
		/// <summary>
		/// 時間
		/// </summary>
		Hours,
		/// <summary>
		/// 日
		/// </summary>
		Days,
	}

	/// <summary>
	/// テキスト結合の形式を表す値
	/// </summary>
	public enum TextMergeType
	{
		/// <summary>
		/// 固定長
		/// </summary>
		Fixed,
		/// <summary>
		/// タブ区切り
		/// </summary>
		TabSeparated,
		/// <summary>
		/// カンマ区切り
		/// </summary>
		CommaSeparated,
		/// <summary>
		/// データベース
		/// </summary>
		Database,
	}
}
