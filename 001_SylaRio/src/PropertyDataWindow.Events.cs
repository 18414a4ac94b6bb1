using System;
using SylaRio.PropertyDataDialog;
using SylaRio.Events;

namespace SylaRio
{
	/// <summary>
	/// <see cref="INotifyPropertyValueChanged"/>の実装
	/// </summary>
	public partial class PropertyDataWindow : INotifyPropertyValueChanged
	{
		/// <summary>
		/// 属性値が変化したときに生成されるイベント
		/// </summary>
		public event EventHandler PropertyValueChanged;

		/// <summary>
		/// プロジェクト側にプロジェクトウィンドウを更新するように要求するときに発生するイベント
		/// </summary>
		public event EventHandler ProjecWindowUpdateRequest;

		/// <summary>
		/// プロジェクト全般の設定ウィンドウを開く要求が発生した時に発生するイベント
		/// </summary>
		public event EventHandler OpenProjectSettingsRequest;

		/// <summary>
		/// 印字情報、ヒストリ情報などの、既定値のテンプレートを作成するウィンドウを開かせる要求が発生した時に発生するイベント
		/// </summary>
		public event EventHandler OpenLayoutDefaultSettingsRequest;

		/// <summary>
		/// 印字情報、ヒストリ情報などの設定ウィンドウを開かせる要求が発生した時に発生するイベント
		/// </summary>
		public event EventHandler<OpenLayoutSettingsEventArgs> OpenLayoutSettingsRequest;

		/// <summary>
		/// 印字ヒストリ情報の設定ウィンドウを開かせる要求が発生した時に発生するイベント
		/// </summary>
		public event EventHandler<OpenLayoutSettingsEventArgs> OpenPrintHistorySettingsRequest;

		/// <summary>
		/// 条件テーブルの設定ウィンドウを開かせる要求が発生した時に発生するイベント
		/// </summary>
		public event EventHandler<OpenLayoutSettingsEventArgs> OpenConditionTableSettingsRequest;

		/// <summary>
		/// 文字フォントの名称を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontName;

		/// <summary>
		/// 文字フォントの高さを設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontHeight;

		/// <summary>
		/// 文字フォントの幅を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontWidth;

		/// <summary>
		/// 文字フォントのピッチを設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontPitch;

		/// <summary>
		/// 文字フォントの水平方向の配置を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontHorizontalAlignment;

		/// <summary>
		/// 数字型の場合のゼロ詰めの有無を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontFillingAlignRightWithZero;

		/// <summary>
		/// 文字フォントの縦方向の表示を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontVertical;

		/// <summary>
		/// 文字フォントの改行を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetAutoLineFeed;

		/// <summary>
		/// 文字の大きさを自動変更する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetAutoAdjust;

		/// <summary>
		/// 文字の幅を自動縮小する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetAutoWidthReduction;

		/// <summary>
		/// 反転印字を有効、無効にする要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetReverse;

		/// <summary>
		/// 印字報の印字するのしないを、有効、無効にする要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetPrintable;

		/// <summary>
		/// 文字に太字属性を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontBold;

		/// <summary>
		/// 文字に斜体属性を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontItalic;

		/// <summary>
		/// 文字に下線属性を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontUnderLine;

		/// <summary>
		/// 文字にプロポーショナル属性を設定する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetFontProportional;

		/// <summary>
		/// 文字の配置を画像要素に対して相対的に増減する要求が発生したときに生成するイベント
		/// </summary>
		public event EventHandler<SetFontEventArgs> SetVerticalAlignmentType;
	}
}
