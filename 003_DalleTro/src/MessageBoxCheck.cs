/*
 * Shows a modal message dialog with a "don't show again" checkbox and remembers, per
 * caller-supplied key, when the user ticked it and closed with the positive button for that button
 * set. Show first gets the positive result from GetPositiveResult. IsSuppressed then looks for a
 * value named by the key under a fixed HKEY_CURRENT_USER subkey, and if one exists the dialog is
 * skipped and that positive result is returned. Otherwise the nested form lays out icon, text,
 * checkbox and buttons, and Show records the key after it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DalleTro
{
	/// <summary>
	/// 「今後このメッセージを表示しない」チェックボックス付きのメッセージボックス。
	/// チェックして肯定 (OK / はい) で閉じたメッセージは、キーごとにユーザーのレジストリに記録され、
	/// 次からは表示せずに肯定の結果を返します。
	/// </summary>
	public static class MessageBoxCheck
	{
		#region 定数
		/// <summary>
		/// 表示しないメッセージのキーを記録するレジストリのキー (HKEY_CURRENT_USER の下)
		/// </summary>
		private const string SuppressedMessagesKey = @"Software\DalleTro\DontShowMeThisDialogAgain";
		#endregion

		#region Show - メッセージを表示します。
		/// <summary>
		/// メッセージを表示します。表示しないように記録されたキーなら、表示せずに肯定の結果を返します。
		/// </summary>
		/// <param name="text">メッセージ</param>
		/// <param name="caption">タイトル</param>
		/// <param name="buttons">ボタン</param>
		/// <param name="icon">アイコン</param>
		/// <param name="key">メッセージを識別するキー</param>
		/// <returns>押されたボタン</returns>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string key)
		{
			// Computed before the suppression check because a suppressed call must still return
			// the result the user chose when suppressing, e.g. Yes for YesNo.
			DialogResult positive = GetPositiveResult(buttons);
			if (IsSuppressed(key))
			{
				return positive;
			}

			using (MessageBoxCheckForm form = new MessageBoxCheckForm(text, caption, buttons, icon))
			{
				DialogResult result = form.ShowDialog();
				// Both conditions are needed: with YesNo, ticking the box and pressing No returns
				// No without recording anything, so the dialog appears again next time.
				if (form.DoNotShowAgain && result == positive)
				{
					// CreateSubKey opens the subkey or creates it on first use; IsSuppressed only
					// tests that the value exists, not what string it holds.
					using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(SuppressedMessagesKey))
					{
						registryKey.SetValue(key, "NO");
					}
				}
				return result;
			}
		}
		#endregion

		#region ClearSuppressedMessages - 表示しないメッセージの記録を消します。
		/// <summary>
		/// 表示しないように記録したメッセージをすべて表示するように戻します。
		/// </summary>
		public static void ClearSuppressedMessages()
		{
			// Passing false makes the delete do nothing instead of throwing when no message was
			// ever suppressed.
			Registry.CurrentUser.DeleteSubKeyTree(SuppressedMessagesKey, false);
		}
		#endregion

		#region 内部メソッド
		/// <summary>
		/// 表示しないように記録されたキーかどうかを判定します。
		/// </summary>
		private static bool IsSuppressed(string key)
		{
			// OpenSubKey returns null when the subkey does not exist yet, which the null test
			// turns into false; a using block accepts a null resource.
			using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(SuppressedMessagesKey))
			{
				return registryKey != null && registryKey.GetValue(key) != null;
			}
		}

		/// <summary>
		/// ボタンの組み合わせの肯定の結果を取得します。
		/// </summary>
		private static DialogResult GetPositiveResult(MessageBoxButtons buttons)
		{
			// Each case returns the first button GetResults places, except AbortRetryIgnore, where
			// Ignore counts as positive; OK, OKCancel and any other value fall to OK.
			switch (buttons)
			{
				case MessageBoxButtons.YesNo:
				case MessageBoxButtons.YesNoCancel:
					return DialogResult.Yes;
				case MessageBoxButtons.RetryCancel:
					return DialogResult.Retry;
				case MessageBoxButtons.AbortRetryIgnore:
					return DialogResult.Ignore;
				default:
					return DialogResult.OK;
			}
		}
		#endregion

		#region MessageBoxCheckForm
		/// <summary>
		/// メッセージ、アイコン、ボタン、チェックボックスを並べたフォーム
		/// </summary>
		private class MessageBoxCheckForm : Form
		{
			/// <summary>
			/// Kept as a field so DoNotShowAgain can read its state after ShowDialog returns and
			/// before the using block disposes the form.
			/// </summary>
			private readonly CheckBox mCheckBox;

			public MessageBoxCheckForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
			{
				this.Text = caption;
				this.FormBorderStyle = FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.CenterParent;
				this.AutoScaleMode = AutoScaleMode.Font;

				PictureBox picture = new PictureBox();
				picture.Location = new Point(12, 12);
				picture.Size = new Size(32, 32);
				picture.Image = GetIcon(icon);
				this.Controls.Add(picture);

				Label label = new Label();
				label.Location = new Point(56, 12);
				label.MaximumSize = new Size(400, 0);
				label.AutoSize = true;
				label.Text = text;
				this.Controls.Add(label);

				// The checkbox sits at least 52 pixels down, below the 32-pixel icon, or 24 pixels
				// under the wrapped text; a 15-pixel label gives max(52, 39) = 52, buttons at 82
				// and a client height of 119.
				int top = Math.Max(52, label.PreferredSize.Height + 24);
				this.mCheckBox = new CheckBox();
				this.mCheckBox.Location = new Point(56, top);
				this.mCheckBox.AutoSize = true;
				this.mCheckBox.Name = "checkBoxDoNotShowAgain";
				this.mCheckBox.Text = "checkBoxDoNotShowAgain";
				this.Controls.Add(this.mCheckBox);

				DialogResult[] results = GetResults(buttons);
				// Buttons are 80 wide on a 90 pitch, so the last one always ends at 460 in the
				// 480-wide client: two start at 290 and 380, three at 200, 290 and 380.
				int left = 470 - results.Length * 90;
				for (int i = 0; i < results.Length; i++)
				{
					Button button = new Button();
					button.DialogResult = results[i];
					button.Location = new Point(left + i * 90, top + 30);
					button.Size = new Size(80, 25);
					button.Text = results[i].ToString();
					this.Controls.Add(button);
					if (i == 0)
					{
						this.AcceptButton = button;
					}
					// Later matches replace earlier ones, so YesNoCancel ends with Cancel on
					// Escape; a single OK button takes both Enter and Escape, and AbortRetryIgnore
					// gets no Escape button.
					if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1)
					{
						this.CancelButton = button;
					}
				}
				this.ClientSize = new Size(480, top + 67);
			}

			/// <summary>
			/// 「今後表示しない」がチェックされているかどうか
			/// </summary>
			public bool DoNotShowAgain
			{
				get { return this.mCheckBox.Checked; }
			}

			private static DialogResult[] GetResults(MessageBoxButtons buttons)
			{
				switch (buttons)
				{
					case MessageBoxButtons.OKCancel:
						return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
					case MessageBoxButtons.YesNo:
						return new DialogResult[] { DialogResult.Yes, DialogResult.No };
					case MessageBoxButtons.YesNoCancel:
						return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
					case MessageBoxButtons.RetryCancel:
						return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
					case MessageBoxButtons.AbortRetryIgnore:
						return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
					default:
						return new DialogResult[] { DialogResult.OK };
				}
			}

			/// <summary>
			/// None maps to null, leaving the picture box empty while the text still starts at x =
			/// 56.
			/// </summary>
			private static Image GetIcon(MessageBoxIcon icon)
			{
				switch (icon)
				{
					case MessageBoxIcon.Error:
						return SystemIcons.Error.ToBitmap();
					case MessageBoxIcon.Warning:
						return SystemIcons.Warning.ToBitmap();
					case MessageBoxIcon.Question:
						return SystemIcons.Question.ToBitmap();
					case MessageBoxIcon.Information:
						return SystemIcons.Information.ToBitmap();
					default:
						return null;
				}
			}
		}
		#endregion
	}
}
