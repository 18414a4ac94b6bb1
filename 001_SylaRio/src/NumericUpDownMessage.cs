using System;
using System.Windows.Forms;

namespace SylaRio
{
	/// <summary>
	/// NumericUpDown の入力エラーを吹き出しで知らせるクラスです。
	/// </summary>
	/// <remarks>
	/// モーダルなメッセージボックスは値の変更中 (スピンボタンの押し続けなど) に表示されると
	/// 操作を妨げるため、入力値を元に戻してから対象のコントロールの横に吹き出しを表示します。
	/// </remarks>
	public class NumericUpDownMessage
	{
		/// <summary>
		/// 吹き出しの表示時間 (ミリ秒)
		/// </summary>
		private const int BalloonDuration = 5000;

		/// <summary>
		/// 吹き出し
		/// </summary>
		private ToolTip mToolTip;

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public NumericUpDownMessage()
		{
			mToolTip = new ToolTip();
			mToolTip.IsBalloon = true;
		}

		/// <summary>
		/// 入力値を元に戻し、コントロールの横に吹き出しでメッセージを表示します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="title">タイトル</param>
		/// <param name="icon">アイコン</param>
		/// <param name="target">対象のコントロール</param>
		/// <param name="oldValue">元の値</param>
		public void Show(string message, string title, MessageBoxIcon icon, Control target, decimal oldValue)
		{
			NumericUpDown upDown = target as NumericUpDown;
			if (upDown != null)
			{
				upDown.Value = Math.Min(Math.Max(oldValue, upDown.Minimum), upDown.Maximum);
				// 値の表示を元の値に合わせる
				upDown.Text = upDown.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
			}
			if (target == null || !target.IsHandleCreated)
			{
				MessageBox.Show(message, title, MessageBoxButtons.OK, icon);
				return;
			}
			mToolTip.Hide(target);
			mToolTip.ToolTipTitle = title ?? string.Empty;
			mToolTip.ToolTipIcon = GetToolTipIcon(icon);
			mToolTip.Show(message, target, target.Width / 2, target.Height, BalloonDuration);
		}

		/// <summary>
		/// メッセージを表示します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="title">タイトル</param>
		/// <param name="buttons">ボタン</param>
		/// <param name="icon">アイコン</param>
		/// <returns>押されたボタン</returns>
		public DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(message, title, buttons, icon);
		}

		private static ToolTipIcon GetToolTipIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error:
					return ToolTipIcon.Error;
				case MessageBoxIcon.Warning:
					return ToolTipIcon.Warning;
				case MessageBoxIcon.Information:
					return ToolTipIcon.Info;
				default:
					return ToolTipIcon.None;
			}
		}
	}
}
