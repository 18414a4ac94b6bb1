using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DalleTro.Elements;

namespace DalleTro.Files
{
	/// <summary>
	/// [条件テーブル]
	/// 判定条件値テーブルの判定条件を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(JudgmentConditionTypesConverter))]
	[DefaultValue(ConditionTableJudgmentConditionTypes.BetweenFollowingValues)]
	[ComVisible(true)]
	public enum ConditionTableJudgmentConditionTypes
	{
		/// <summary>
		/// 以下の値の間
		/// </summary>
		BetweenFollowingValues,
		/// <summary>
		/// 以下の値を除く
		/// </summary>
		ExceptForFollowingValues,
		/// <summary>
		/// と等しい
		/// </summary>
		Equals,
		/// <summary>
		/// と等しくない
		/// </summary>
		NotEqual,
		/// <summary>
		/// より大きい
		/// </summary>
		GreaterThan,
		/// <summary>
		/// より小さい
		/// </summary>
		LessThan,
		/// <summary>
		/// 以上
		/// </summary>
		GreaterThanOrEqualTo,
		/// <summary>
		/// 以下
		/// </summary>
		LessThanOrEqualTo,
		/// <summary>
		/// 以下の値を含む
		/// </summary>
		ContainsValue,
		/// <summary>
		/// 以下の値を含まない
		/// </summary>
		NotContainsValue,
		/// <summary>
		/// 以下の値で始まる
		/// </summary>
		StartWithAValue,
		/// <summary>
		/// 以下の値で終わる
		/// </summary>
		EndWithAValue,
	}

	/// <summary>
	/// [条件テーブル]
	/// 判定値テーブルの判定値の表示形式を表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(JudgmentFormatTypesConverter))]
	[DefaultValue(ConditionTableJudgmentFormatTypes.CharacterString)]
	[ComVisible(true)]
	public enum ConditionTableJudgmentFormatTypes
	{
		/// <summary>
		/// 文字列
		/// </summary>
		CharacterString,
		/// <summary>
		/// 数値
		/// </summary>
		Value,
	}

	/// <summary>
	/// [条件テーブル]
	/// 判定値テーブルの判定値の設定タイプを表す値
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(JudgmentValueTypesConverter))]
	[DefaultValue(ConditionTableJudgmentValueTypes.Fixed)]
	[ComVisible(true)]
	public enum ConditionTableJudgmentValueTypes
	{
		/// <summary>
		/// 固定
		/// </summary>
		Fixed,
	}

	/// <summary>
	/// [条件テーブル]
	/// 判定条件値テーブルの調査結果に基づくアクションを表す値
	/// </summary>
	[Serializable]
	[ComVisible(true)]
	[TypeConverter(typeof(JudgmentConditionValueTypesConverter))]
	[DefaultValue(ConditionTableActionValueTypes.Print)]
	public enum ConditionTableActionValueTypes
	{
		/// <summary>
		/// 印刷する
		/// </summary>
		Print,
		/// <summary>
		/// 印刷しない
		/// </summary>
		DoNotPrint,
		/// <summary>
		/// 「印刷」プロパティー使用　が設定されていてたら印刷する
		/// </summary>
		UsePropertyIsPrint,
	}
}
