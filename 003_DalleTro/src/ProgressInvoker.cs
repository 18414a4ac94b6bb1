/*
 * Wraps another IProgress so any thread can drive it: each member looks up the inner progress's
 * Control and, when InvokeRequired is true, runs the same call on that control's thread through
 * Control.Invoke, otherwise calls the inner progress directly. Control.Invoke is synchronous, so a
 * worker waits until the UI thread has run the call, and getters return the value produced there.
 * The UI thread must therefore keep pumping messages while workers report progress. The private
 * delegate types exist because Control.Invoke needs a concrete delegate type for each anonymous
 * method's signature.
 */
using System;
using System.Windows.Forms;


namespace DalleTro
{
	/// <summary>
	/// プログレスの呼び出し側クラス。
	/// </summary>
	/// <remarks>
	/// 表示・入力コントロール単位でスレッド・セーフ。
	/// Control.Invoke メソッドを実行して処理する。
	/// </remarks>
	public class ProgressInvoker : IProgress
	{
		// ブール値の取得デリゲート
		private delegate bool BoolValueGetter();
		// ブール値の設定デリゲート
		private delegate void BoolValueSetter(bool value);

		// 整数値の取得デリゲート
		private delegate int IntValueGetter();
		// 整数値の設定デリゲート
		private delegate void IntValueSetter(int value);

		// 文字列値の取得デリゲート
		private delegate string StringValueGetter();
		// 文字列値の設定デリゲート
		private delegate void StringValueSetter(string value);

		// 引数なしかつ戻り値なしの実行デリゲート
		private delegate void VoidMethod();

		// 内包している本当のプログレスコントロールインスタンス
		private IProgress mInnerProgress;


		/// <summary>
		/// 指定プログレスで初期化する。
		/// </summary>
		/// <param name="innerProgress">内包するプログレスインスタンス</param>
		public ProgressInvoker(IProgress innerProgress)
		{
			// The inner progress is stored unchecked; a null here fails with
			// NullReferenceException on the first member call.
			this.mInnerProgress = innerProgress;
		}


		/// <summary>
		/// 基のプログレスコントロールを取得する。
		/// </summary>
		public Control Control
		{
			get
			{
				// Read directly without marshaling; this Control is the one every other member
				// checks InvokeRequired on.
				return this.mInnerProgress.Control;
			}
		}


		/// <summary>
		/// プログレスを表示して強制的に再描画する。
		/// </summary>
		public void Show()
		{
			Control innerControl = this.mInnerProgress.Control;
			// InvokeRequired is false when the control has no window handle yet, in which case the
			// call runs on the current thread.
			if (innerControl.InvokeRequired)
			{
				ProgressInvoker.VoidMethod method = delegate()
				{
					this.mInnerProgress.Show();
				};
				// Blocks until the UI thread has shown the progress; an exception thrown there
				// comes back to this caller.
				innerControl.Invoke(method);
			}
			else
			{
				this.mInnerProgress.Show();
			}
		}


		/// <summary>
		/// プログレスを非表示にする。
		/// </summary>
		public void Hide()
		{
			Control innerControl = this.mInnerProgress.Control;
			if (innerControl.InvokeRequired)
			{
				ProgressInvoker.VoidMethod method = delegate()
				{
					this.mInnerProgress.Hide();
				};
				innerControl.Invoke(method);
			}
			else
			{
				this.mInnerProgress.Hide();
			}
		}


		/// <summary>
		/// プログレスバーが表示されているかを判定する。
		/// </summary>
		public bool Visible
		{
			get
			{
				bool visible;
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.BoolValueGetter method = delegate()
					{
						return this.mInnerProgress.Visible;
					};
					// Invoke returns the delegate's result boxed as object, hence the cast back to
					// bool.
					visible = (bool)innerControl.Invoke(method);
				}
				else
				{
					visible = this.mInnerProgress.Visible;
				}

				return visible;
			}

			set
			{
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.BoolValueSetter method = delegate(bool propertyValue)
					{
						this.mInnerProgress.Visible = propertyValue;
					};
					// The value travels in the argument array and must match the single bool
					// parameter of BoolValueSetter, received as propertyValue.
					innerControl.Invoke(method, new object[] { value });
				}
				else
				{
					this.mInnerProgress.Visible = value;
				}
			}
		}


		/// <summary>
		/// プログレスの最小値を取得、設定する。
		/// </summary>
		public int Minimum
		{
			get
			{
				int minimum;
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.IntValueGetter method = delegate()
					{
						return this.mInnerProgress.Minimum;
					};
					// Same marshaling as Visible, typed through IntValueGetter; Maximum, Step and
					// Value repeat this pattern.
					minimum = (int)innerControl.Invoke(method);
				}
				else
				{
					minimum = this.mInnerProgress.Minimum;
				}

				return minimum;
			}

			set
			{
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.IntValueSetter method = delegate(int propertyValue)
					{
						this.mInnerProgress.Minimum = propertyValue;
					};
					// Each property is marshaled separately, so setting Minimum and then Maximum
					// from a worker costs two round trips to the UI thread, and other calls may
					// run in between.
					innerControl.Invoke(method, new object[] { value });
				}
				else
				{
					this.mInnerProgress.Minimum = value;
				}
			}
		}


		/// <summary>
		/// プログレスの最大値を取得、設定する。
		/// </summary>
		public int Maximum
		{
			get
			{
				int maximum;
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.IntValueGetter method = delegate()
					{
						return this.mInnerProgress.Maximum;
					};
					maximum = (int)innerControl.Invoke(method);
				}
				else
				{
					maximum = this.mInnerProgress.Maximum;
				}

				return maximum;
			}

			set
			{
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.IntValueSetter method = delegate(int propertyValue)
					{
						this.mInnerProgress.Maximum = propertyValue;
					};
					innerControl.Invoke(method, new object[] { value });
				}
				else
				{
					this.mInnerProgress.Maximum = value;
				}
			}
		}


		/// <summary>
		/// PerformStepメソッドが呼び出されるたびに現在値を増加させる値を取得、設定する。
		/// </summary>
		public int Step
		{
			get
			{
				int maximum;
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.IntValueGetter method = delegate()
					{
						return this.mInnerProgress.Step;
					};
					maximum = (int)innerControl.Invoke(method);
				}
				else
				{
					maximum = this.mInnerProgress.Step;
				}

				return maximum;
			}

			set
			{
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.IntValueSetter method = delegate(int propertyValue)
					{
						this.mInnerProgress.Step = propertyValue;
					};
					innerControl.Invoke(method, new object[] { value });
				}
				else
				{
					this.mInnerProgress.Step = value;
				}
			}
		}


		/// <summary>
		/// プログレス バーの現在値を取得、設定する。
		/// </summary>
		public int Value
		{
			get
			{
				int maximum;
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.IntValueGetter method = delegate()
					{
						return this.mInnerProgress.Value;
					};
					maximum = (int)innerControl.Invoke(method);
				}
				else
				{
					maximum = this.mInnerProgress.Value;
				}

				return maximum;
			}

			set
			{
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.IntValueSetter method = delegate(int propertyValue)
					{
						this.mInnerProgress.Value = propertyValue;
					};
					innerControl.Invoke(method, new object[] { value });
				}
				else
				{
					this.mInnerProgress.Value = value;
				}
			}
		}


		/// <summary>
		/// プログレス表示テキストを取得、設定する。
		/// </summary>
		public string Text
		{
			get
			{
				string text;
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.StringValueGetter method = delegate()
					{
						return this.mInnerProgress.Text;
					};
					// A null Text from the inner progress casts to a null string without error.
					text = (string)innerControl.Invoke(method);
				}
				else
				{
					text = this.mInnerProgress.Text;
				}

				return text;
			}

			set
			{
				Control innerControl = this.mInnerProgress.Control;
				if (innerControl.InvokeRequired)
				{
					ProgressInvoker.StringValueSetter method = delegate(string propertyValue)
					{
						this.mInnerProgress.Text = propertyValue;
					};
					innerControl.Invoke(method, new object[] { value });
				}
				else
				{
					this.mInnerProgress.Text = value;
				}
			}
		}


		/// <summary>
		/// プログレスバーを Step プロパティに指定した数量だけ前進させる。
		/// </summary>
		public void PerformStep()
		{
			Control innerControl = this.mInnerProgress.Control;
			if (innerControl.InvokeRequired)
			{
				ProgressInvoker.VoidMethod method = delegate()
				{
					// PerformStep is forwarded as-is; the step size is the inner progress's own
					// Step, not a value cached here.
					this.mInnerProgress.PerformStep();
				};
				innerControl.Invoke(method);
			}
			else
			{
				this.mInnerProgress.PerformStep();
			}
		}


		/// <summary>
		/// 現在値を指定した値だけ増加し、描画を更新する。
		/// </summary>
		/// <param name="value">増加値</param>
		public void Increment(int value)
		{
			Control innerControl = this.mInnerProgress.Control;
			if (innerControl.InvokeRequired)
			{
				ProgressInvoker.IntValueSetter method = delegate(int parameter)
				{
					this.mInnerProgress.Increment(parameter);
				};
				// Increment reuses the IntValueSetter delegate type because it shares the one-int,
				// no-result signature.
				innerControl.Invoke(method, new object[] { value });
			}
			else
			{
				this.mInnerProgress.Increment(value);
			}
		}
	}
}
