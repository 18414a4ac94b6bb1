using System;
using System.Windows.Forms;

namespace SylaRio
{
	/// <summary>
	/// スピンボタンの操作を値の変更前に通知する NumericUpDown です。
	/// </summary>
	public class ExtendedNumericUpDown : NumericUpDown
	{
		/// <summary>
		/// スピンボタンが押されたとき、値が変わる前に発生します。
		/// </summary>
		public event EventHandler<UpDownEventArgs> UpDown;

		/// <summary>
		/// 上ボタンの処理
		/// </summary>
		public override void UpButton()
		{
			OnUpDown(new UpDownEventArgs(true));
			base.UpButton();
		}

		/// <summary>
		/// 下ボタンの処理
		/// </summary>
		public override void DownButton()
		{
			OnUpDown(new UpDownEventArgs(false));
			base.DownButton();
		}

		/// <summary>
		/// UpDown イベントを発生させます。
		/// </summary>
		protected virtual void OnUpDown(UpDownEventArgs e)
		{
			EventHandler<UpDownEventArgs> handler = UpDown;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// UpDown イベントの引数
		/// </summary>
		public class UpDownEventArgs : EventArgs
		{
			/// <summary>
			/// 新しいインスタンスを初期化します。
			/// </summary>
			/// <param name="upOrDown">上ボタンなら true</param>
			public UpDownEventArgs(bool upOrDown)
			{
				UpOrDown = upOrDown;
			}

			/// <summary>
			/// 上ボタンなら true、下ボタンなら false
			/// </summary>
			public bool UpOrDown { get; private set; }
		}
	}
}
