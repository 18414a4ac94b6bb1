/*
 * Lets the user edit the print count of a sequence layout item in one NumericUpDown, which the
 * designer limits to 1 through 999. LoadProperty copies the layout's value into the control while
 * mDataLoading is set, so ValueChanged and Validating skip their work during that fill. After an
 * edit, both handlers call ValidateNumericUpDown, which writes the value back to the layout and
 * raises a change notice only when it differs. A failure in ValueChanged is shown as a balloon
 * with message boxes suppressed, while a failure in Validating shows an OK/Cancel box and keeps
 * focus on the control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Help;


namespace SylaRio.PropertyDataDialog
{
	/// <summary>
	/// 連番投入数指定ダイアログ
	/// </summary>
	public partial class SequenceCountDialog : DetailForm
	{
		// データロード中
		bool mDataLoading;
		/// <summary>
		/// Shows ValueChanged errors next to the control, and is given the value held before the
		/// failed write.
		/// </summary>
		NumericUpDownMessage mNumericUpDownMessage;


		#region コンストラクタ

		/// <summary>
		/// 連番投入数指定ダイアログ
		/// </summary>
		/// <param name="price">連番レイアウト</param>
		/// <param name="notify">編集側通知オブジェクト</param>
		public SequenceCountDialog( LayoutItemSequence price, INotifyPropertyValueChanged notify )
			: base( price, notify )
		{

			// フォーム部品初期化
			this.InitializeComponent();

			// データロード無し
			this.mDataLoading = false;

			// NumericUpDown変更時のメッセージ表示
			this.mNumericUpDownMessage = new NumericUpDownMessage();


			// 最小件数を記憶
			this.MinimumSize = this.Size;

			// プロパティ項目をセット
			this.LoadProperty();
		}

		#endregion


		#region フォーム部品イベント

		private void PriceInputRangeDialog_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			try
			{
				// Cancelling stops the form from entering its built-in context-help mode, so only
				// the help topic opens.
				e.Cancel = true;
				this.ShowHelp();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle,
								 MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		private void PriceInputRangeDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			try
			{
				// Marking the event handled keeps it from being passed on to a parent control.
				hlpevent.Handled = true;
				this.ShowHelp();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle,
								 MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void NumericUpDown_Enter(object sender, EventArgs e)
		{
			try
			{
				NumericUpDown control = sender as NumericUpDown;
				if ( control == null )
				{
					return;
				}
				// Selects all of the text so that typed digits replace the current value.
				control.Select(0, control.Text.Length);
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle,
								 MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		private void NumericUpDown_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				Keys key = e.KeyData;
				// エスケープ
				if ( key == Keys.Escape )
				{
					// Escape refills the control from the layout, and then puts focus back on the
					// same control.
					this.LoadProperty();
					((NumericUpDown)sender).Select();
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle,
								 MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		private void NumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			// ロード中は処理を行わない。
			if ( this.mDataLoading == true )
			{
				// Setting Value inside LoadProperty raises this event; without this guard, the
				// loaded value would be written straight back to the layout.
				return;
			}

			NumericUpDown control = sender as NumericUpDown;
			if ( control == null )
			{
				return;
			}

			// 非表示のときは処理を行わない。
			if ( !control.Visible )
			{
				return;
			}

			decimal oldValue = 0;
			// The finally block turns message boxes back on even when validation throws.
			try
			{
				// エラーメッセージを抑止する
				MessageUtility.Enabled = false;

				// NumericUpDownの値を検証し、レイアウトへ反映
				ValidateNumericUpDown( control, out oldValue );
			}
			catch ( Exception ex )
			{
				// 吹き出で誘導する
				this.mNumericUpDownMessage.Show( ex.Message, Properties.Settings.Default.ApplicationTitle,
												 MessageBoxIcon.Warning,
												 control, oldValue );
			}
			finally
			{
				// エラーメッセージを抑止を解除する
				MessageUtility.Enabled = true;
			}
		}
		private void NumericUpDown_Validating(object sender, CancelEventArgs e)
		{
			// ロード中は処理を行わない。
			if ( this.mDataLoading == true )
			{
				return;
			}

			// NumericUpDownのみ対応
			if ( !( sender is NumericUpDown ) )
			{
				return;
			}
			NumericUpDown control = (NumericUpDown)sender;

			// 非表示のときは処理を行わない。
			if ( !control.Visible )
			{
				return;
			}

			decimal oldValue = 0;
			try
			{
				// NumericUpDownの値を検証し、エラーならMessageBoxを表示
				this.ValidateNumericUpDown( control, out oldValue );
			}
			catch ( Exception ex )
			{
				// フォーカス移動を抑止
				e.Cancel = true;

				// メッセージを表示
				DialogResult res = MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle,
													MessageBoxButtons.OKCancel, MessageBoxIcon.Warning );

				// キャンセルの場合は、boxをもとの値に戻す
				if ( res == DialogResult.Cancel )
				{
					// Restores the layout's earlier count, which ValidateNumericUpDown read before
					// its write failed.
					control.Value = oldValue;
				}

				// 再編集で選択状態にしておく
				control.Select();
			}
		}

		/// <summary>
		/// NumericUpDownの値を検証し、レイアウトへ反映
		/// </summary>
		/// <param name="sender">NumericUpDown</param>
		/// <param name="oldValue">元値</param>
		private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue)
		{
			oldValue = 0;

			LayoutItemSequence layout = this.CurrentObject as LayoutItemSequence;

			// layoutに値がなければ何もしない
			if ( layout == null )
			{
				return;
			}

			decimal value = sender.Value;
			// The old count is read before the write so the comparison is against the earlier
			// value. For example, old 3 and new 5 gives a notice, and 5 with 5 gives none.
			oldValue = layout.NumberOfPrints;

			// The cast drops any fraction, so 7.9 would be stored as 7.
			layout.NumberOfPrints = (int)value;

			// 元値と変更値が違えば値変更通知
			if ( oldValue != value )
			{
				this.OnPropertyValueChanged();
			}
		}

		#endregion

		#region コマンドボタンイベント

		// 閉じる
		private void buttonClose_Click(object sender, EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle,
								 MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		#endregion


		#region プロパティ値 → DetailForm へロード

		/// <summary>
		/// プロパティ項目をセット
		/// </summary>
		public override void LoadProperty()
		{
			this.mDataLoading = true;
			try
			{
				LayoutItemSequence layout = this.CurrentObject as LayoutItemSequence;

				// layoutに値がなければ非活性
				if ( layout == null )
				{
					// With no sequence layout attached there is nothing to edit, so the input is
					// disabled. The finally block still clears the loading flag after this early
					// return.
					this.numericNumberOfPrints.Enabled = false;
					return;
				}

				// 連番発行枚数
				this.numericNumberOfPrints.Enabled = true;
				this.numericNumberOfPrints.Value = layout.NumberOfPrints;
			}
			finally
			{
				this.mDataLoading = false;
			}
		}

		#endregion


		/// <summary>
		/// ヘルプ表示
		/// </summary>
		private void ShowHelp()
		{
			// Opens the help topic keyed by this dialog's name.
			HelpInfo.ShowHelp( "SequenceCountDialog" );
		}
	}
}
