/*
 * Shows one borderless, topmost splash form during startup, and lets startup dialogs take that
 * form as owner so they appear in front of it. Both ShowSplash overloads build a form and hand it
 * to Show, which first closes any splash already shown, so mSplashForm holds at most one.
 * HideSplash clears the field before closing the form. Owner yields the splash only while it is
 * visible and not disposed, otherwise null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SylaRio
{
	/// <summary>
	/// 起動中に表示するスプラッシュ スクリーンと、起動中に表示するダイアログを扱います。
	/// </summary>
	public static class SplashScreen
	{
		/// <summary>
		/// 表示しているスプラッシュ スクリーン (表示していないときは null)
		/// </summary>
		private static Form mSplashForm;

		#region ShowSplash - スプラッシュ スクリーンを表示します。
		/// <summary>
		/// 画像ファイルをスプラッシュ スクリーンとして表示します。
		/// </summary>
		/// <param name="imagePath">画像ファイルのパス</param>
		public static void ShowSplash(string imagePath)
		{
			// The form's background keeps using this image, so it is disposed only when the form
			// is disposed.
			Image image = Image.FromFile(imagePath);

			Form form = new Form();
			form.FormBorderStyle = FormBorderStyle.None;
			form.ClientSize = image.Size;
			form.BackgroundImage = image;
			form.BackgroundImageLayout = ImageLayout.Stretch;
			form.Disposed += delegate { image.Dispose(); };

			Show(form);
		}

		/// <summary>
		/// 指定のフォームをスプラッシュ スクリーンとして表示します。フォームは bool 型の引数 (スプラッシュ表示なら true) で作成します。
		/// </summary>
		/// <param name="formType">フォームの型</param>
		public static void ShowSplash(Type formType)
		{
			// The type needs a constructor taking one bool, or CreateInstance throws; true asks
			// for splash display.
			Form form = (Form)Activator.CreateInstance(formType, new object[] { true });
			Show(form);
		}

		/// <summary>
		/// スプラッシュ スクリーンを最前面に表示して、すぐに描画します。
		/// </summary>
		private static void Show(Form form)
		{
			// Closes any earlier splash so only one is ever tracked.
			HideSplash();

			form.StartPosition = FormStartPosition.CenterScreen;
			form.ShowInTaskbar = false;
			form.TopMost = true;
			form.Text = Properties.Settings.Default.ApplicationTitle;
			mSplashForm = form;
			form.Show();
			// Refresh paints the form at once instead of waiting for a later paint message.
			form.Refresh();
		}
		#endregion

		#region HideSplash - スプラッシュ スクリーンを閉じます。
		/// <summary>
		/// スプラッシュ スクリーンを閉じます。表示していないときは何もしません。
		/// </summary>
		public static void HideSplash()
		{
			Form form = mSplashForm;
			// Clearing the field first makes Owner return null while the form closes, and makes a
			// second call do nothing.
			mSplashForm = null;
			if (form != null && !form.IsDisposed)
			{
				form.Close();
				form.Dispose();
			}
		}
		#endregion

		#region 起動中のダイアログ
		/// <summary>
		/// スプラッシュ スクリーンより前面にメッセージを表示します。
		/// </summary>
		public static DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(Owner, text, caption, buttons, icon);
		}

		/// <summary>
		/// スプラッシュ スクリーンより前面に、指定のページだけのツール設定ダイアログを表示します。
		/// </summary>
		/// <param name="restrictionType">表示するページ</param>
		public static DialogResult ShowToolSettingsDialog(ToolSettingsDialog.RestrictionTypes restrictionType)
		{
			using (ToolSettingsDialog dialog = new ToolSettingsDialog(restrictionType))
			{
				dialog.StartPosition = FormStartPosition.CenterScreen;
				// With the splash as owner the dialog stays above the topmost splash; with a null
				// owner it is shown unowned.
				return dialog.ShowDialog(Owner);
			}
		}

		/// <summary>
		/// スプラッシュ スクリーンより前面に、起動パスワードの確認ダイアログを表示します。
		/// </summary>
		/// <returns>パスワードが一致したときは OK</returns>
		public static DialogResult ShowAdministratorPassword_ValidateDialog()
		{
			using (AdministratorPassword_ValidateDialog dialog = new AdministratorPassword_ValidateDialog())
			{
				dialog.StartPosition = FormStartPosition.CenterScreen;
				return dialog.ShowDialog(Owner);
			}
		}

		/// <summary>
		/// ダイアログの親 (スプラッシュ スクリーンを表示していないときは null)
		/// </summary>
		private static IWin32Window Owner
		{
			get
			{
				Form form = mSplashForm;
				return (form != null && !form.IsDisposed && form.Visible) ? form : null;
			}
		}
		#endregion
	}
}
