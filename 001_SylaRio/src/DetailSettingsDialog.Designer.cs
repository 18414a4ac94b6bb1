using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Help;
using DalleTro.PrinterInfos;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
	/// <summary>
	/// FD詳細設定ダイアログ
	/// </summary>
	public class DetailSettingsDialog : Form
	{
		/// <summary>
		/// ラベルGAP寸法の最大値[mm]を取得する。
		/// </summary>
		private decimal LabelGapMmMax
		{
			get { return new decimal(9999, 0, 0, false, 2); }
		}
		/// <summary>
		/// ラベルGAP寸法の最小値[mm]を取得する。
		/// </summary>
		private decimal LabelGapMmMin
		{
			get { return 0m; }
		}
		/// <summary>
		/// ラベルマージン寸法の最大値[mm]を取得する。
		/// </summary>
		private decimal LabelMarginMmMax
		{
			get { return mLayoutSettings.SheetHeightMax - mLayoutSettings.MaxHeightForSetPrintHeadTailVariableLabel + mLayoutSettings.LabelMarginV; }
		}
		/// <summary>
		/// オフセット寸法の最大値[mm]を取得する。
		/// </summary>
		private decimal OffsetMmMax
		{
			get { return new decimal(9999, 0, 0, false, 2); }
		}
		/// <summary>
		/// オフセット寸法の最小値[mm]を取得する。
		/// </summary>
		private decimal OffsetMmMin
		{
			get { return new decimal(9999, 0, 0, true, 2); }
		}
		/// <summary>
		/// レイアウト情報
		/// </summary>
		private LayoutSettings mLayoutSettings;
		/// <summary>
		/// 以前の設定値のレイアウト情報
		/// </summary>
		private LayoutSettings mOldLayoutSettings;
		/// <summary>
		/// レイアウト情報がデフォルトかどうか
		/// </summary>
		private bool mIsLayoutDefault;

		#region プロパティ

		/// <summary>
		/// レイアウトを取得する
		/// </summary>
		public LayoutSettings Settings
		{
			get { return mLayoutSettings; }
		}

		#endregion

		// ==================================================
		// コンストラクタ
		// ==================================================

		/// <summary>
		/// FD詳細設定ダイアログを生成する。
		/// </summary>
		public DetailSettingsDialog(LayoutSettings settings, bool readOnly, bool isLayoutDefault)
		{
			InitializeComponent();
			mLayoutSettings = settings;
			mOldLayoutSettings = (LayoutSettings)(settings.Clone());
			mIsLayoutDefault = isLayoutDefault;
			this.buttonOK.Enabled = !readOnly;
		}

		/// <summary>
		/// FD詳細設定ダイアログをロードした時のイベント
		/// </summary>
		private void DetailSettingsDialog_Load(object sender, EventArgs e)
		{
			try
			{
				// ダイアログを初期化する
				this.InitializeForm();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// ヘルプ表示関係
		// ==================================================

		/// <summary>
		/// ヘルプボタンがクリックされたイベント
		/// </summary>
		private void DetailSettingsDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				e.Cancel = true;
				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// ヘルプメッセージが要求されたイベント
		/// </summary>
		/// <remarks>
		/// F１ボタンの押下時にも発生する
		/// </remarks>
		private void DetailSettingsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			try
			{
				hlpevent.Handled = true;
				ShowHelp();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// テキストボックス系のイベント
		// ==================================================

		/// <summary>
		/// TextBoxにフォーカスが移った時のイベント
		/// </summary>
		private void TextBox_Enter(object sender, EventArgs e)
		{
			try
			{
				TextBox textBox = sender as TextBox;
				if (textBox != null) textBox.SelectAll();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// ボタン系のイベント
		// ==================================================

		/// <summary>
		/// OKボタンをクリックした時のイベント
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				// 変更前と変更後のラベル削除が必要な場合、警告を発する
				if (!mIsLayoutDefault)
				{
					bool isSetPrintResetted = mOldLayoutSettings.IsSetPrint && !mLayoutSettings.IsSetPrint;
					bool isHeadLabelResetted = mOldLayoutSettings.IsHeadLabel && !checkBoxUseHeadLabel.Checked;
					bool isTailLabelResetted = mOldLayoutSettings.IsTailLabel && !checkBoxUseTailLabel.Checked;
					int setPrintCountAfterChange = Convert.ToInt32(numericUpDownSetPrintCount.Value);
					bool setPrintCountResetted = mOldLayoutSettings.SetPrintCount > setPrintCountAfterChange;
					if (isSetPrintResetted || isHeadLabelResetted || isTailLabelResetted || setPrintCountResetted)
					{
						DialogResult result = MessageBox.Show(global::SylaRio.Language.MessageString.WarningDeleteLabelForSheetSettings, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
						if (result == DialogResult.Cancel)
						{
							return;
						}
					}
				}
				this.CheckDetailSettings();
				this.SaveDetailSettings();
				DialogResult = DialogResult.OK;
			}
			catch (InvalidValueException exc)
			{
				MessageBox.Show(exc.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// キャンセルボタンをクリックした時のイベント
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			try
			{
				DialogResult = DialogResult.Cancel;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// トレースバー系
		// ==================================================
		
		/// <summary>
		/// スピードチェックボックスをクリックした時のイベント
		/// </summary>
		private void checkBoxSpeedEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				this.SetSpeedEnable(this.checkBoxSpeedEnabled.Checked);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// デプスチェックボックスをクリックした時のイベント
		/// </summary>
		private void checkBoxDepthEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				this.SetDepthEnable(this.checkBoxDepthEnabled.Checked);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// スピード値を変更した時のイベント
		/// </summary>
		private void trackBarSpeed_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				ShowSpeedState();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// デプス値を変更した時のイベント
		/// </summary>
		private void trackBarDepth_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				ShowDepthState();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// ラベルギャップ系
		// ==================================================
		
		/// <summary>
		/// 集合連続判定ラベルチェックボックスをクリックした時のイベント
		/// </summary>
		private void checkBoxNonSeparatorLabel_Click(object sender, EventArgs e)
		{
			try
			{
				// 設定

				this.mLayoutSettings.NonSeparatorLabel = this.checkBoxNonSeparatorLabel.Checked;

				// 表示を更新

				UpdateLabelGap();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// テキストボックス系のイベント
		// ==================================================

		/// <summary>
		/// テキストボックスをValidatingした時のイベント
		/// </summary>
		private void TextBoxLength_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				TextBox target;
				decimal oldValue;
				if (sender == this.textBoxLabelGapV)
				{
					target = this.textBoxLabelGapV;
					oldValue = mLayoutSettings.LabelGapV;
				}
				else if (sender == this.textBoxLabelGapL)
				{
					target = this.textBoxLabelGapL;
					oldValue = mLayoutSettings.LabelGapL;
				}
				else if (sender == this.textBoxLabelGapR)
				{
					target = this.textBoxLabelGapR;
					oldValue = mLayoutSettings.LabelGapR;
				}
				else if (sender == this.textBoxPrintOffsetV)
				{
					target = this.textBoxPrintOffsetV;
					oldValue = mLayoutSettings.OffsetY;
				}
				else if (sender == this.textBoxPrintOffsetH)
				{
					target = this.textBoxPrintOffsetH;
					oldValue = mLayoutSettings.OffsetX;
				}
				else if (sender == this.textBoxCutPosition)
				{
					target = this.textBoxCutPosition;
					oldValue = mLayoutSettings.CutPosition;
				}
				else if (sender == this.textBoxLabelMarginV)
				{
					target = this.textBoxLabelMarginV;
					oldValue = mLayoutSettings.LabelMarginV;
				}
				else
				{
					target = null;
					oldValue = 0;
				}

				// もし対象でない場合は何もしない
				if (target == null) return;

				// テキストボックスのテキストを変換して取る

				decimal value;
				bool ret = decimal.TryParse(target.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out value);
				if (ret)
				{
					// もし以前の値から変わっていないなら、そのままにする
					decimal newValue;
					if (value != oldValue)
					{
						// 丸め処理

						MeasureTypes unit;
						PrinterInfo printer = this.mLayoutSettings.PrinterInfo;
						if (printer == null)
						{
							unit = MeasureTypes.Mm;
						}
						else
						{
							unit = LibraryConfiguration.Default.UnitOfLength;
						}

						int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(unit);
						newValue = Math.Round(value, decimalPlaces, MidpointRounding.AwayFromZero);
					}
					else
					{
						newValue = value;
					}
					// 表示を書き換える
					SetDecimalValueToTextBox(target, newValue);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// プリンタ特化
		// ==================================================

		// --------------------------------------------------
		// カッター関係
		// --------------------------------------------------

		/// <summary>
		/// カッターアクションのコンボボックスの値を変更した時のイベント
		/// </summary>
		private void comboBoxCutterAction_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				object selectedItem = this.comboBoxCutterAction.SelectedItem;
				if (selectedItem != null)
				{
					if (selectedItem is CutterActions)
					{
						this.mLayoutSettings.CutterAction = (CutterActions)selectedItem;
					}
					else
					{
						PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this.mLayoutSettings, "CutterAction", false);
						TypeConverter typeConverter = (property == null) ? null : property.Converter;
						if (typeConverter != null)
						{
							TypeDescriptorContext context = new TypeDescriptorContext(this.Site, mLayoutSettings, property);
							this.mLayoutSettings.CutterAction = (CutterActions)typeConverter.ConvertFrom(context, CultureInfo.CurrentUICulture, selectedItem);
						}
					}
				}
				UpdateCutter();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 装着排出カットチェックボックスをクリックした時のイベント
		/// </summary>
		private void checkBoxEjectionCut_Click(object sender, EventArgs e)
		{
			try
			{
				this.mLayoutSettings.EjectionCut = this.checkBoxEjectionCut.Checked;

				UpdateCutter();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// 印字の向き
		// ==================================================

		/// <summary>
		/// 印字の向きのコンボボックスの値を変更した時のイベント
		/// </summary>
		private void comboBoxPrintDirection_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				// コンボボックスの内容を保存したいので、コンボボックスの値を変更した時に保存する
				object selectedItem = comboBoxPrintDirection.SelectedItem;
				if (selectedItem != null)
				{
					if (selectedItem is PrintDirections)
					{
						mLayoutSettings.PrintDirection = (PrintDirections)selectedItem;
					}
					else
					{
						PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mLayoutSettings, "PrintDirection", false);
						TypeConverter converter = (property == null) ? null : property.Converter;
						if (converter != null)
						{
							TypeDescriptorContext typeDescriptorContext = new TypeDescriptorContext(Site, mLayoutSettings, property);
							mLayoutSettings.PrintDirection = (PrintDirections)converter.ConvertFrom(typeDescriptorContext, CultureInfo.CurrentUICulture, selectedItem);
						}
					}
				}
				UpdatePrintDirection();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// --------------------------------------------------
		// 集合印刷
		// --------------------------------------------------
		
		/// <summary>
		/// 集合印刷チェックボックスのクリックイベント
		/// </summary>
		private void checkBoxSetPrint_Click(object sender, EventArgs e)
		{
			numericUpDownSetPrintCount.Enabled = this.checkBoxSetPrint.Checked;
			mLayoutSettings.IsSetPrint = this.numericUpDownSetPrintCount.Enabled;

			UpdateCutter();
		}

		// ==================================================
		// 表示の初期化と更新
		// ==================================================

		/// <summary>
		/// ダイアログを初期化する。
		/// </summary>
		private void InitializeForm()
		{
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer != null)
			{
				trackBarSpeed.Maximum = printer.OperationInfo.Speeds.Count - 1;
				trackBarDepth.Maximum = printer.OperationInfo.Depths.Count - 1;
				comboBoxSortingMark.Enabled = printer.OperationInfo.IsAvailableSortMark;
			}
			UpdateLabelGap();
			UpdateLabelMargin();
			UpdateCutter();
			UpdatePrintDirection();
			UpdateSetPrint();
			SetDefaultValue();
		}

		/// <summary>
		/// 設定値を表示に反映する。
		/// </summary>
		private void SetDefaultValue()
		{
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer == null)
			{
				throw new InvalidOperationException(global::SylaRio.Language.ErrorMessage.PrinterIsNotSelected);
			}
			PrinterBasicInfo basicInfo = printer.BasicInfo;

			// スピード
			if (mLayoutSettings.IsEnabledSpeedEnabled)
			{
				checkBoxSpeedEnabled.Checked = mLayoutSettings.IsSpeedEnabled;
				trackBarSpeed.Value = Math.Min(mLayoutSettings.Speed, trackBarSpeed.Maximum);
				SetSpeedEnable(checkBoxSpeedEnabled.Checked);
			}
			else
			{
				checkBoxSpeedEnabled.Checked = false;
				checkBoxSpeedEnabled.Enabled = false;
				SetSpeedEnable(false);
			}

			// デプス
			if (mLayoutSettings.IsEnabledDepthEnabled)
			{
				checkBoxDepthEnabled.Checked = mLayoutSettings.IsDepthEnabled;
				trackBarDepth.Value = Math.Min(mLayoutSettings.Depth, trackBarDepth.Maximum);
				SetDepthEnable(checkBoxDepthEnabled.Checked);
			}
			else
			{
				checkBoxDepthEnabled.Checked = false;
				checkBoxDepthEnabled.Enabled = false;
				SetDepthEnable(false);
			}

			// 仕分けマーク
			comboBoxSortingMark.SelectedIndex = mLayoutSettings.IsSortingMark ? 1 : 0;

			// オフセット
			MeasureTypes unit = LibraryConfiguration.Default.UnitOfLength;
			int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(unit);
			string unitString = LayoutSettings.GetUnitStringOfLength(unit);

			decimal offsetV = ConvertMmToUnit(basicInfo, unit, mLayoutSettings.OffsetY);
			decimal offsetH = ConvertMmToUnit(basicInfo, unit, mLayoutSettings.OffsetX);
			offsetV = Math.Round(offsetV, decimalPlaces, MidpointRounding.AwayFromZero);
			offsetH = Math.Round(offsetH, decimalPlaces, MidpointRounding.AwayFromZero);
			SetDecimalValueToTextBox(textBoxPrintOffsetV, offsetV);
			SetDecimalValueToTextBox(textBoxPrintOffsetH, offsetH);
			labelPrintOffsetVUnit.Text = unitString;
			labelPrintOffsetHUnit.Text = unitString;
		}

		/// <summary>
		/// スピードの状態を表示する。
		/// </summary>
		private void ShowSpeedState()
		{
			string text;
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer == null)
			{
				text = string.Empty;
			}
			else
			{
				PrinterOperationInfo operationInfo = printer.OperationInfo;
				if (LibraryConfiguration.Default.UnitOfLength == MeasureTypes.Inch)
				{
					text = operationInfo.Speeds[trackBarSpeed.Value].DescriptionForEnglishUnits;
				}
				else
				{
					text = operationInfo.Speeds[trackBarSpeed.Value].Description;
				}
			}
			labelSpeed.Text = text;
			labelSpeed.Enabled = true;
		}

		/// <summary>
		/// デプスの状態を表示する。
		/// </summary>
		private void ShowDepthState()
		{
			string text;
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer == null)
			{
				text = string.Empty;
			}
			else
			{
				text = printer.OperationInfo.Depths[trackBarDepth.Value].Description;
			}
			labelDepth.Text = text;
			labelDepth.Enabled = true;
		}

		/// <summary>
		/// スピードの有効・無効を設定する。
		/// </summary>
		private void SetSpeedEnable(bool enable)
		{
			trackBarSpeed.Enabled = enable;
			labelSpeed.Enabled = enable;
			if (enable)
			{
				ShowSpeedState();
				return;
			}
			labelSpeed.Text = global::SylaRio.Language.Strings.Unused;
		}

		/// <summary>
		/// デプスの有効・無効を設定する。
		/// </summary>
		private void SetDepthEnable(bool enable)
		{
			trackBarDepth.Enabled = enable;
			labelDepth.Enabled = enable;
			if (enable)
			{
				ShowDepthState();
				return;
			}
			labelDepth.Text = global::SylaRio.Language.Strings.Unused;
		}

		/// <summary>
		/// ラベルギャップの表示を更新する。
		/// </summary>
		private void UpdateLabelGap()
		{
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer == null)
			{
				throw new InvalidOperationException(global::SylaRio.Language.ErrorMessage.PrinterIsNotSelected);
			}
			PrinterBasicInfo basicInfo = printer.BasicInfo;

			checkBoxNonSeparatorLabel.Checked = mLayoutSettings.NonSeparatorLabel;
			checkBoxNonSeparatorLabel.Enabled = mLayoutSettings.IsEnabledNonSeparatorLabel;

			MeasureTypes unit = LibraryConfiguration.Default.UnitOfLength;
			int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(unit);
			string unitString = LayoutSettings.GetUnitStringOfLength(unit);

			decimal gapV = ConvertMmToUnit(basicInfo, unit, mLayoutSettings.LabelGapV);
			decimal gapL = ConvertMmToUnit(basicInfo, unit, mLayoutSettings.LabelGapL);
			decimal gapR = ConvertMmToUnit(basicInfo, unit, mLayoutSettings.LabelGapR);
			gapV = Math.Round(gapV, decimalPlaces, MidpointRounding.AwayFromZero);
			gapL = Math.Round(gapL, decimalPlaces, MidpointRounding.AwayFromZero);
			gapR = Math.Round(gapR, decimalPlaces, MidpointRounding.AwayFromZero);
			SetDecimalValueToTextBox(textBoxLabelGapV, gapV);
			SetDecimalValueToTextBox(textBoxLabelGapL, gapL);
			SetDecimalValueToTextBox(textBoxLabelGapR, gapR);
			labelLabelGapVUnit.Text = unitString;
			labelLabelGapLUnit.Text = unitString;
			labelLabelGapRUnit.Text = unitString;

			bool enabled = mLayoutSettings.IsEnabledLabelGap;
			textBoxLabelGapV.Enabled = enabled;
			textBoxLabelGapL.Enabled = enabled;
			textBoxLabelGapR.Enabled = enabled;
		}

		/// <summary>
		/// ラベルマージンの表示を更新する。
		/// </summary>
		private void UpdateLabelMargin()
		{
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer == null)
			{
				throw new InvalidOperationException(global::SylaRio.Language.ErrorMessage.PrinterIsNotSelected);
			}
			PrinterBasicInfo basicInfo = printer.BasicInfo;

			MeasureTypes unit = LibraryConfiguration.Default.UnitOfLength;
			int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(unit);
			string unitString = LayoutSettings.GetUnitStringOfLength(unit);

			decimal marginV = ConvertMmToUnit(basicInfo, unit, mLayoutSettings.LabelMarginV);
			marginV = Math.Round(marginV, decimalPlaces, MidpointRounding.AwayFromZero);
			SetDecimalValueToTextBox(textBoxLabelMarginV, marginV);
			labelLabelMarginVUnit.Text = unitString;
			textBoxLabelMarginV.Enabled = mLayoutSettings.IsEnabledLabelMargin;
		}

		/// <summary>
		/// カッター関係の表示を更新する。
		/// </summary>
		private void UpdateCutter()
		{
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer == null)
			{
				throw new InvalidOperationException(global::SylaRio.Language.ErrorMessage.PrinterIsNotSelected);
			}
			PrinterBasicInfo basicInfo = printer.BasicInfo;

			// カッターアクション
			CutterActions cutterAction = mLayoutSettings.CutterAction;
			TypeDescriptorContext context = null;
			PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mLayoutSettings, "CutterAction", false);
			TypeConverter converter = (property == null) ? null : property.Converter;
			if (converter != null)
			{
				context = new TypeDescriptorContext(null, this, property);
			}
			if (comboBoxCutterAction.SelectedItem != null)
			{
				if (context != null)
				{
					cutterAction = (CutterActions)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, comboBoxCutterAction.SelectedItem);
				}
				if (cutterAction == CutterActions.EachSetCut && !mLayoutSettings.IsSetPrint)
				{
					cutterAction = CutterActions.EachCut;
					mLayoutSettings.CutterAction = cutterAction;
				}
				if (cutterAction == CutterActions.SetHalfCut && !mLayoutSettings.IsSetPrint)
				{
					cutterAction = CutterActions.EachCut;
					mLayoutSettings.CutterAction = cutterAction;
				}
				if (cutterAction == CutterActions.HalfCut && mLayoutSettings.IsSetPrint)
				{
					cutterAction = CutterActions.EachCut;
					mLayoutSettings.CutterAction = cutterAction;
				}
			}
			ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxCutterAction, mLayoutSettings, "CutterAction", this.Site, mLayoutSettings.CutterAction, true);
			comboBoxCutterAction.Enabled = mLayoutSettings.IsEnabledCutterAction;
			if (context != null)
			{
				string selectedText = (string)converter.ConvertTo(context, CultureInfo.CurrentUICulture, cutterAction, typeof(string));
				comboBoxCutterAction.SelectedItem = selectedText;
			}

			// カット枚数
			string cutSheets = mLayoutSettings.CutSheets.ToString(CultureInfo.InvariantCulture);
			if (textBoxCutSheets.Text != cutSheets)
			{
				textBoxCutSheets.Text = cutSheets;
			}
			textBoxCutSheets.Enabled = mLayoutSettings.IsEnabledCutSheet;

			// 排出カット
			checkBoxEjectionCut.Checked = mLayoutSettings.EjectionCut;
			checkBoxEjectionCut.Enabled = mLayoutSettings.IsEnabledEjectionCut;

			// カット位置
			MeasureTypes unit = LibraryConfiguration.Default.UnitOfLength;
			int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(unit);
			string unitString = LayoutSettings.GetUnitStringOfLength(unit);

			decimal cutPosition = ConvertMmToUnit(basicInfo, unit, mLayoutSettings.CutPosition);
			cutPosition = Math.Round(cutPosition, decimalPlaces, MidpointRounding.AwayFromZero);
			SetDecimalValueToTextBox(textBoxCutPosition, cutPosition);
			labelCutPositionUnit.Text = unitString;
			textBoxCutPosition.Enabled = mLayoutSettings.IsEnabledCutPosition;
		}

		/// <summary>
		/// 印字の向きの表示を更新する。
		/// </summary>
		private void UpdatePrintDirection()
		{
			ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxPrintDirection, mLayoutSettings, "PrintDirection", this.Site, mLayoutSettings.PrintDirection, true);
			comboBoxPrintDirection.Enabled = mLayoutSettings.IsEnabledPrintDirection;
		}

		/// <summary>
		/// 集合印刷の表示を更新する。
		/// </summary>
		private void UpdateSetPrint()
		{
			checkBoxSetPrint.Enabled = mLayoutSettings.IsEnabledSetPrint;
			checkBoxSetPrint.Checked = mLayoutSettings.IsSetPrint;
			numericUpDownSetPrintCount.Enabled = mLayoutSettings.IsSetPrint;
			InputDeviceInfo inputDeviceInfo = mLayoutSettings.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				numericUpDownSetPrintCount.Maximum = inputDeviceInfo.FormatInfo.SetPrintMaxCount;
				numericUpDownSetPrintCount.Minimum = inputDeviceInfo.FormatInfo.SetPrintMinCount;
			}
			numericUpDownSetPrintCount.Value = mLayoutSettings.SetPrintCount;
			checkBoxUseHeadLabel.Enabled = mLayoutSettings.IsEnableHeadAndTailLabel;
			checkBoxUseHeadLabel.Checked = mLayoutSettings.IsHeadLabel;
			checkBoxUseTailLabel.Enabled = mLayoutSettings.IsEnableHeadAndTailLabel;
			checkBoxUseTailLabel.Checked = mLayoutSettings.IsTailLabel;
		}

		// ==================================================
		// 入力チェックと保存
		// ==================================================

		/// <summary>
		/// 入力値をチェックする。
		/// </summary>
		private void CheckDetailSettings()
		{
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer == null)
			{
				throw new InvalidOperationException(global::SylaRio.Language.ErrorMessage.PrinterIsNotSelected);
			}
			PrinterBasicInfo basicInfo = printer.BasicInfo;
			MeasureTypes unit = LibraryConfiguration.Default.UnitOfLength;
			int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(unit);

			// ラベルギャップ
			if (mLayoutSettings.IsEnabledLabelGap)
			{
				decimal gapV = ParseLengthText(textBoxLabelGapV, unit, global::SylaRio.Language.ErrorMessage.InvalidLabelGapV);
				decimal gapL = ParseLengthText(textBoxLabelGapL, unit, global::SylaRio.Language.ErrorMessage.InvalidLabelGapL);
				decimal gapR = ParseLengthText(textBoxLabelGapR, unit, global::SylaRio.Language.ErrorMessage.InvalidLabelGapR);
				decimal min = ConvertMmToUnit(basicInfo, unit, LabelGapMmMin);
				decimal max = ConvertMmToUnit(basicInfo, unit, LabelGapMmMax);

				gapV = Math.Round(gapV, decimalPlaces, MidpointRounding.AwayFromZero);
				gapL = Math.Round(gapL, decimalPlaces, MidpointRounding.AwayFromZero);
				gapR = Math.Round(gapR, decimalPlaces, MidpointRounding.AwayFromZero);
				min = Math.Round(min, decimalPlaces, MidpointRounding.AwayFromZero);
				max = Math.Round(max, decimalPlaces, MidpointRounding.AwayFromZero);

				CheckLengthRange(textBoxLabelGapV, gapV, min, max, global::SylaRio.Language.ErrorMessage.OutOfLabelGapV);
				CheckLengthRange(textBoxLabelGapL, gapL, min, max, global::SylaRio.Language.ErrorMessage.OutOfLabelGapL);
				CheckLengthRange(textBoxLabelGapR, gapR, min, max, global::SylaRio.Language.ErrorMessage.OutOfLabelGapR);
			}

			// ラベルマージン
			if (mLayoutSettings.IsEnabledLabelMargin)
			{
				decimal marginV = ParseLengthText(textBoxLabelMarginV, unit, global::SylaRio.Language.ErrorMessage.InvalidLabelMarginV);
				decimal min = ConvertMmToUnit(basicInfo, unit, LabelGapMmMin);
				decimal max = ConvertMmToUnit(basicInfo, unit, LabelMarginMmMax);

				marginV = Math.Round(marginV, decimalPlaces, MidpointRounding.AwayFromZero);
				min = Math.Round(min, decimalPlaces, MidpointRounding.AwayFromZero);
				max = Math.Round(max, decimalPlaces, MidpointRounding.AwayFromZero);

				CheckLengthRange(textBoxLabelMarginV, marginV, min, max, global::SylaRio.Language.ErrorMessage.OutOfLabelMarginV);
			}

			// オフセット
			{
				decimal offsetV = ParseLengthText(textBoxPrintOffsetV, unit, global::SylaRio.Language.ErrorMessage.InvalidOffsetY);
				decimal offsetH = ParseLengthText(textBoxPrintOffsetH, unit, global::SylaRio.Language.ErrorMessage.InvalidOffsetX);
				decimal min = ConvertMmToUnit(basicInfo, unit, OffsetMmMin);
				decimal max = ConvertMmToUnit(basicInfo, unit, OffsetMmMax);

				offsetV = Math.Round(offsetV, decimalPlaces, MidpointRounding.AwayFromZero);
				offsetH = Math.Round(offsetH, decimalPlaces, MidpointRounding.AwayFromZero);
				min = Math.Round(min, decimalPlaces, MidpointRounding.AwayFromZero);
				max = Math.Round(max, decimalPlaces, MidpointRounding.AwayFromZero);

				CheckLengthRange(textBoxPrintOffsetV, offsetV, min, max, global::SylaRio.Language.ErrorMessage.OutOfOffsetY);
				CheckLengthRange(textBoxPrintOffsetH, offsetH, min, max, global::SylaRio.Language.ErrorMessage.OutOfOffsetX);
			}

			// カット枚数
			if (mLayoutSettings.IsEnabledCutSheet)
			{
				int cutSheets;
				try
				{
					cutSheets = int.Parse(textBoxCutSheets.Text, NumberStyles.Integer, CultureInfo.InvariantCulture);
				}
				catch (Exception ex)
				{
					textBoxCutSheets.Select();
					textBoxCutSheets.Select(0, textBoxCutSheets.Text.Length);
					throw new InvalidValueException(global::SylaRio.Language.ErrorMessage.InvalidCutSheets, ex);
				}
				int min = 1;
				int max = (printer == null) ? min : printer.OperationInfo.SheetCutMax;
				if (cutSheets < min || cutSheets > max)
				{
					textBoxCutSheets.Select();
					textBoxCutSheets.Select(0, textBoxCutSheets.Text.Length);
					string message = string.Format(CultureInfo.InvariantCulture, global::SylaRio.Language.ErrorMessage.OutOfCutSheets, min, max);
					throw new InvalidValueException(message);
				}
			}

			// カット位置
			if (mLayoutSettings.IsEnabledCutPosition)
			{
				PrinterOperationInfo operationInfo = printer.OperationInfo;
				int minDot = operationInfo.CutPositionMin;
				int maxDot = operationInfo.CutPositionMax;

				decimal cutPosition = ParseLengthText(textBoxCutPosition, unit, global::SylaRio.Language.ErrorMessage.InvalidCutPosition);
				decimal min;
				decimal max;
				switch (unit)
				{
					case MeasureTypes.Dot:
						min = minDot;
						max = maxDot;
						break;
					case MeasureTypes.Inch:
						min = (decimal)basicInfo.DotToInch(minDot);
						max = (decimal)basicInfo.DotToInch(maxDot);
						break;
					default:
						min = (decimal)basicInfo.DotToMm(minDot);
						max = (decimal)basicInfo.DotToMm(maxDot);
						break;
				}

				cutPosition = Math.Round(cutPosition, decimalPlaces, MidpointRounding.AwayFromZero);
				min = Math.Round(min, decimalPlaces, MidpointRounding.AwayFromZero);
				max = Math.Round(max, decimalPlaces, MidpointRounding.AwayFromZero);

				CheckLengthRange(textBoxCutPosition, cutPosition, min, max, global::SylaRio.Language.ErrorMessage.OutOfCutPosition);
			}
		}

		/// <summary>
		/// 入力値を設定に保存する。
		/// </summary>
		private void SaveDetailSettings()
		{
			PrinterInfo printer = mLayoutSettings.PrinterInfo;
			if (printer == null)
			{
				throw new InvalidOperationException(global::SylaRio.Language.ErrorMessage.PrinterIsNotSelected);
			}
			PrinterBasicInfo basicInfo = printer.BasicInfo;

			// スピード
			if (mLayoutSettings.IsEnabledSpeedEnabled)
			{
				mLayoutSettings.IsSpeedEnabled = checkBoxSpeedEnabled.Checked;
				mLayoutSettings.Speed = trackBarSpeed.Value;
			}

			// デプス
			if (mLayoutSettings.IsEnabledDepthEnabled)
			{
				mLayoutSettings.IsDepthEnabled = checkBoxDepthEnabled.Checked;
				mLayoutSettings.Depth = trackBarDepth.Value;
			}

			// 仕分けマーク
			if (comboBoxSortingMark.SelectedIndex == 0 || !comboBoxSortingMark.Enabled)
			{
				mLayoutSettings.IsSortingMark = false;
			}
			else
			{
				mLayoutSettings.IsSortingMark = true;
			}

			MeasureTypes unit = LibraryConfiguration.Default.UnitOfLength;
			int decimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(unit);
			int mmDecimalPlaces = LayoutSettings.GetDecimalPlacesOfSheetSize(MeasureTypes.Mm);

			// オフセット
			decimal offsetY = ConvertTextToMm(basicInfo, unit, decimalPlaces, textBoxPrintOffsetV.Text, mLayoutSettings.OffsetY, OffsetMmMin, OffsetMmMax);
			decimal offsetX = ConvertTextToMm(basicInfo, unit, decimalPlaces, textBoxPrintOffsetH.Text, mLayoutSettings.OffsetX, OffsetMmMin, OffsetMmMax);
			mLayoutSettings.OffsetY = Math.Round(offsetY, mmDecimalPlaces, MidpointRounding.AwayFromZero);
			mLayoutSettings.OffsetX = Math.Round(offsetX, mmDecimalPlaces, MidpointRounding.AwayFromZero);

			// ラベルギャップ
			if (mLayoutSettings.IsEnabledLabelGap)
			{
				decimal gapV = ConvertTextToMm(basicInfo, unit, decimalPlaces, textBoxLabelGapV.Text, mLayoutSettings.LabelGapV, LabelGapMmMin, LabelGapMmMax);
				decimal gapL = ConvertTextToMm(basicInfo, unit, decimalPlaces, textBoxLabelGapL.Text, mLayoutSettings.LabelGapL, LabelGapMmMin, LabelGapMmMax);
				decimal gapR = ConvertTextToMm(basicInfo, unit, decimalPlaces, textBoxLabelGapR.Text, mLayoutSettings.LabelGapR, LabelGapMmMin, LabelGapMmMax);
				mLayoutSettings.LabelGapV = Math.Round(gapV, mmDecimalPlaces, MidpointRounding.AwayFromZero);
				mLayoutSettings.LabelGapL = Math.Round(gapL, mmDecimalPlaces, MidpointRounding.AwayFromZero);
				mLayoutSettings.LabelGapR = Math.Round(gapR, mmDecimalPlaces, MidpointRounding.AwayFromZero);
			}

			// ラベルマージン
			if (mLayoutSettings.IsEnabledLabelMargin)
			{
				decimal marginV = ConvertTextToMm(basicInfo, unit, decimalPlaces, textBoxLabelMarginV.Text, mLayoutSettings.LabelMarginV, LabelGapMmMin, LabelMarginMmMax);
				mLayoutSettings.LabelMarginV = Math.Round(marginV, mmDecimalPlaces, MidpointRounding.AwayFromZero);
			}

			// カット枚数
			if (mLayoutSettings.IsEnabledCutSheet)
			{
				mLayoutSettings.CutSheets = int.Parse(textBoxCutSheets.Text, NumberStyles.Integer, CultureInfo.InvariantCulture);
			}

			// カット位置
			PrinterOperationInfo operationInfo = printer.OperationInfo;
			decimal cutPositionMin = (decimal)basicInfo.DotToMm(operationInfo.CutPositionMin);
			decimal cutPositionMax = (decimal)basicInfo.DotToMm(operationInfo.CutPositionMax);
			decimal cutPosition = ConvertTextToMm(basicInfo, unit, decimalPlaces, textBoxCutPosition.Text, mLayoutSettings.CutPosition, cutPositionMin, cutPositionMax);
			mLayoutSettings.CutPosition = Math.Round(cutPosition, mmDecimalPlaces, MidpointRounding.AwayFromZero);

			// 集合印刷
			if (mLayoutSettings.IsEnabledSetPrint)
			{
				mLayoutSettings.IsSetPrint = checkBoxSetPrint.Checked;
				mLayoutSettings.SetPrintCount = (int)numericUpDownSetPrintCount.Value;
			}
			if (mLayoutSettings.IsEnableHeadAndTailLabel)
			{
				mLayoutSettings.IsHeadLabel = checkBoxUseHeadLabel.Checked;
				mLayoutSettings.IsTailLabel = checkBoxUseTailLabel.Checked;
			}
		}

		/// <summary>
		/// mm単位の長さを表示単位に変換する。
		/// </summary>
		private static decimal ConvertMmToUnit(PrinterBasicInfo basicInfo, MeasureTypes unit, decimal valueMm)
		{
			switch (unit)
			{
				case MeasureTypes.Dot:
					return basicInfo.MmToDot((float)valueMm);
				case MeasureTypes.Inch:
					return (decimal)basicInfo.MmToInch((float)valueMm);
				default:
					return valueMm;
			}
		}

		/// <summary>
		/// 表示単位のテキストをmm単位の長さに変換する。値が変わっていなければ元の値を返す。
		/// </summary>
		private static decimal ConvertTextToMm(PrinterBasicInfo basicInfo, MeasureTypes unit, int decimalPlaces, string text, decimal currentMm, decimal minMm, decimal maxMm)
		{
			decimal valueMm;
			switch (unit)
			{
				case MeasureTypes.Dot:
					int dot = int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
					if (basicInfo.MmToDot((float)currentMm) == dot)
					{
						return currentMm;
					}
					valueMm = (decimal)basicInfo.DotToMm(dot);
					break;
				case MeasureTypes.Inch:
					decimal inch = decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture);
					decimal currentInch = Math.Round((decimal)basicInfo.MmToInch((float)currentMm), decimalPlaces, MidpointRounding.AwayFromZero);
					if (currentInch == inch)
					{
						return currentMm;
					}
					valueMm = (decimal)basicInfo.InchToMm((float)inch);
					break;
				default:
					return decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture);
			}
			valueMm = Math.Max(valueMm, minMm);
			return Math.Min(valueMm, maxMm);
		}

		/// <summary>
		/// テキストボックスの長さを読み取る。読み取れない場合は例外を投げる。
		/// </summary>
		private static decimal ParseLengthText(TextBox textBox, MeasureTypes unit, string errorMessage)
		{
			try
			{
				if (unit == MeasureTypes.Dot)
				{
					return int.Parse(textBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture);
				}
				return decimal.Parse(textBox.Text, NumberStyles.Number, CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				textBox.Select();
				textBox.Select(0, textBox.Text.Length);
				throw new InvalidValueException(errorMessage, ex);
			}
		}

		/// <summary>
		/// 長さが範囲内かチェックする。範囲外の場合は例外を投げる。
		/// </summary>
		private static void CheckLengthRange(TextBox textBox, decimal value, decimal min, decimal max, string messageFormat)
		{
			if (value < min || value > max)
			{
				textBox.Text = value.ToString(CultureInfo.InvariantCulture);
				textBox.Select();
				textBox.Select(0, textBox.Text.Length);
				string message = string.Format(CultureInfo.InvariantCulture, messageFormat, min, max);
				throw new InvalidValueException(message);
			}
		}

		/// <summary>
		/// 末尾の不要な0を取り除いてテキストボックスに値を表示する。
		/// </summary>
		private static void SetDecimalValueToTextBox(TextBox textBox, decimal value)
		{
			string text = value.ToString(CultureInfo.InvariantCulture);
			string separator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;
			if (text.Contains(separator))
			{
				while (text.EndsWith("0"))
				{
					text = text.Remove(text.Length - 1);
				}
				while (text.EndsWith(separator))
				{
					text = text.Remove(text.Length - separator.Length);
				}
			}
			textBox.Text = text;
		}
		
		// ==================================================
		// その他の動作
		// ==================================================

		/// <summary>
		/// ヘルプを表示する。
		/// </summary>
		private static void ShowHelp()
		{
			HelpInfo.ShowHelp("DetailSettingsDialog");
		}

		/// <summary>
		/// ボックスにフォーカスが入ったときに全部選択する
		/// </summary>
		private void NumericUpDown_Enter(object sender, EventArgs e)
		{
			try
			{
				var obj = sender as NumericUpDown;
				if (obj != null)
				{
					obj.Select(0, obj.Text.Length);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, global::SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// ==================================================
		// デザイナ
		// ==================================================

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailSettingsDialog));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.checkBoxSpeedEnabled = new System.Windows.Forms.CheckBox();
			this.trackBarSpeed = new System.Windows.Forms.TrackBar();
			this.checkBoxDepthEnabled = new System.Windows.Forms.CheckBox();
			this.trackBarDepth = new System.Windows.Forms.TrackBar();
			this.labelSortingMark = new System.Windows.Forms.Label();
			this.comboBoxSortingMark = new System.Windows.Forms.ComboBox();
			this.labelCutterAction = new System.Windows.Forms.Label();
			this.comboBoxCutterAction = new System.Windows.Forms.ComboBox();
			this.labelCutSheets = new System.Windows.Forms.Label();
			this.textBoxCutSheets = new System.Windows.Forms.TextBox();
			this.comboBoxPrintDirection = new System.Windows.Forms.ComboBox();
			this.labelPrintDirection = new System.Windows.Forms.Label();
			this.groupBoxPrintOffset = new System.Windows.Forms.GroupBox();
			this.labelPrintOffsetHUnit = new System.Windows.Forms.Label();
			this.textBoxPrintOffsetH = new System.Windows.Forms.TextBox();
			this.labelPrintOffsetH = new System.Windows.Forms.Label();
			this.labelPrintOffsetVUnit = new System.Windows.Forms.Label();
			this.textBoxPrintOffsetV = new System.Windows.Forms.TextBox();
			this.labelPrintOffsetV = new System.Windows.Forms.Label();
			this.labelCutPositionUnit = new System.Windows.Forms.Label();
			this.textBoxCutPosition = new System.Windows.Forms.TextBox();
			this.labelCutPosition = new System.Windows.Forms.Label();
			this.groupBoxLabelGap = new System.Windows.Forms.GroupBox();
			this.checkBoxNonSeparatorLabel = new System.Windows.Forms.CheckBox();
			this.labelLabelGapRUnit = new System.Windows.Forms.Label();
			this.textBoxLabelGapR = new System.Windows.Forms.TextBox();
			this.labelLabelGapR = new System.Windows.Forms.Label();
			this.labelLabelGapVUnit = new System.Windows.Forms.Label();
			this.textBoxLabelGapV = new System.Windows.Forms.TextBox();
			this.labelLabelGapV = new System.Windows.Forms.Label();
			this.labelLabelGapLUnit = new System.Windows.Forms.Label();
			this.textBoxLabelGapL = new System.Windows.Forms.TextBox();
			this.labelLabelGapL = new System.Windows.Forms.Label();
			this.labelSpeed = new System.Windows.Forms.Label();
			this.labelDepth = new System.Windows.Forms.Label();
			this.checkBoxEjectionCut = new System.Windows.Forms.CheckBox();
			this.groupBoxLabelMargin = new System.Windows.Forms.GroupBox();
			this.textBoxLabelMarginV = new System.Windows.Forms.TextBox();
			this.labelLabelMarginVUnit = new System.Windows.Forms.Label();
			this.labelLabelMarginV = new System.Windows.Forms.Label();
			this.checkBoxSetPrint = new System.Windows.Forms.CheckBox();
			this.labelSetPrintUnit = new System.Windows.Forms.Label();
			this.checkBoxUseHeadLabel = new System.Windows.Forms.CheckBox();
			this.checkBoxUseTailLabel = new System.Windows.Forms.CheckBox();
			this.numericUpDownSetPrintCount = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarDepth)).BeginInit();
			this.groupBoxPrintOffset.SuspendLayout();
			this.groupBoxLabelGap.SuspendLayout();
			this.groupBoxLabelMargin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSetPrintCount)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// checkBoxSpeedEnabled
			// 
			resources.ApplyResources(this.checkBoxSpeedEnabled, "checkBoxSpeedEnabled");
			this.checkBoxSpeedEnabled.Checked = true;
			this.checkBoxSpeedEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSpeedEnabled.Name = "checkBoxSpeedEnabled";
			this.checkBoxSpeedEnabled.UseVisualStyleBackColor = true;
			this.checkBoxSpeedEnabled.CheckedChanged += new System.EventHandler(this.checkBoxSpeedEnabled_CheckedChanged);
			// 
			// trackBarSpeed
			// 
			resources.ApplyResources(this.trackBarSpeed, "trackBarSpeed");
			this.trackBarSpeed.Maximum = 5;
			this.trackBarSpeed.Name = "trackBarSpeed";
			this.trackBarSpeed.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBarSpeed.ValueChanged += new System.EventHandler(this.trackBarSpeed_ValueChanged);
			// 
			// checkBoxDepthEnabled
			// 
			resources.ApplyResources(this.checkBoxDepthEnabled, "checkBoxDepthEnabled");
			this.checkBoxDepthEnabled.Checked = true;
			this.checkBoxDepthEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDepthEnabled.Name = "checkBoxDepthEnabled";
			this.checkBoxDepthEnabled.UseVisualStyleBackColor = true;
			this.checkBoxDepthEnabled.CheckedChanged += new System.EventHandler(this.checkBoxDepthEnabled_CheckedChanged);
			// 
			// trackBarDepth
			// 
			resources.ApplyResources(this.trackBarDepth, "trackBarDepth");
			this.trackBarDepth.Maximum = 5;
			this.trackBarDepth.Name = "trackBarDepth";
			this.trackBarDepth.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBarDepth.ValueChanged += new System.EventHandler(this.trackBarDepth_ValueChanged);
			// 
			// labelSortingMark
			// 
			resources.ApplyResources(this.labelSortingMark, "labelSortingMark");
			this.labelSortingMark.Name = "labelSortingMark";
			// 
			// comboBoxSortingMark
			// 
			this.comboBoxSortingMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSortingMark.FormattingEnabled = true;
			this.comboBoxSortingMark.Items.AddRange(new object[] {
			resources.GetString("comboBoxSortingMark.Items"),
			resources.GetString("comboBoxSortingMark.Items1")});
			resources.ApplyResources(this.comboBoxSortingMark, "comboBoxSortingMark");
			this.comboBoxSortingMark.Name = "comboBoxSortingMark";
			// 
			// labelCutterAction
			// 
			resources.ApplyResources(this.labelCutterAction, "labelCutterAction");
			this.labelCutterAction.Name = "labelCutterAction";
			// 
			// comboBoxCutterAction
			// 
			this.comboBoxCutterAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCutterAction.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxCutterAction, "comboBoxCutterAction");
			this.comboBoxCutterAction.Name = "comboBoxCutterAction";
			this.comboBoxCutterAction.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCutterAction_SelectionChangeCommitted);
			// 
			// labelCutSheets
			// 
			resources.ApplyResources(this.labelCutSheets, "labelCutSheets");
			this.labelCutSheets.Name = "labelCutSheets";
			// 
			// textBoxCutSheets
			// 
			resources.ApplyResources(this.textBoxCutSheets, "textBoxCutSheets");
			this.textBoxCutSheets.Name = "textBoxCutSheets";
			this.textBoxCutSheets.Enter += new System.EventHandler(this.TextBox_Enter);
			// 
			// comboBoxPrintDirection
			// 
			this.comboBoxPrintDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPrintDirection.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxPrintDirection, "comboBoxPrintDirection");
			this.comboBoxPrintDirection.Name = "comboBoxPrintDirection";
			this.comboBoxPrintDirection.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrintDirection_SelectionChangeCommitted);
			// 
			// labelPrintDirection
			// 
			resources.ApplyResources(this.labelPrintDirection, "labelPrintDirection");
			this.labelPrintDirection.Name = "labelPrintDirection";
			// 
			// groupBoxPrintOffset
			// 
			this.groupBoxPrintOffset.Controls.Add(this.labelPrintOffsetHUnit);
			this.groupBoxPrintOffset.Controls.Add(this.textBoxPrintOffsetH);
			this.groupBoxPrintOffset.Controls.Add(this.labelPrintOffsetH);
			this.groupBoxPrintOffset.Controls.Add(this.labelPrintOffsetVUnit);
			this.groupBoxPrintOffset.Controls.Add(this.textBoxPrintOffsetV);
			this.groupBoxPrintOffset.Controls.Add(this.labelPrintOffsetV);
			resources.ApplyResources(this.groupBoxPrintOffset, "groupBoxPrintOffset");
			this.groupBoxPrintOffset.Name = "groupBoxPrintOffset";
			this.groupBoxPrintOffset.TabStop = false;
			// 
			// labelPrintOffsetHUnit
			// 
			resources.ApplyResources(this.labelPrintOffsetHUnit, "labelPrintOffsetHUnit");
			this.labelPrintOffsetHUnit.Name = "labelPrintOffsetHUnit";
			// 
			// textBoxPrintOffsetH
			// 
			resources.ApplyResources(this.textBoxPrintOffsetH, "textBoxPrintOffsetH");
			this.textBoxPrintOffsetH.Name = "textBoxPrintOffsetH";
			this.textBoxPrintOffsetH.Enter += new System.EventHandler(this.TextBox_Enter);
			this.textBoxPrintOffsetH.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxLength_Validating);
			// 
			// labelPrintOffsetH
			// 
			resources.ApplyResources(this.labelPrintOffsetH, "labelPrintOffsetH");
			this.labelPrintOffsetH.Name = "labelPrintOffsetH";
			// 
			// labelPrintOffsetVUnit
			// 
			resources.ApplyResources(this.labelPrintOffsetVUnit, "labelPrintOffsetVUnit");
			this.labelPrintOffsetVUnit.Name = "labelPrintOffsetVUnit";
			// 
			// textBoxPrintOffsetV
			// 
			resources.ApplyResources(this.textBoxPrintOffsetV, "textBoxPrintOffsetV");
			this.textBoxPrintOffsetV.Name = "textBoxPrintOffsetV";
			this.textBoxPrintOffsetV.Enter += new System.EventHandler(this.TextBox_Enter);
			this.textBoxPrintOffsetV.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxLength_Validating);
			// 
			// labelPrintOffsetV
			// 
			resources.ApplyResources(this.labelPrintOffsetV, "labelPrintOffsetV");
			this.labelPrintOffsetV.Name = "labelPrintOffsetV";
			// 
			// labelCutPositionUnit
			// 
			resources.ApplyResources(this.labelCutPositionUnit, "labelCutPositionUnit");
			this.labelCutPositionUnit.Name = "labelCutPositionUnit";
			// 
			// textBoxCutPosition
			// 
			resources.ApplyResources(this.textBoxCutPosition, "textBoxCutPosition");
			this.textBoxCutPosition.Name = "textBoxCutPosition";
			this.textBoxCutPosition.Enter += new System.EventHandler(this.TextBox_Enter);
			this.textBoxCutPosition.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxLength_Validating);
			// 
			// labelCutPosition
			// 
			resources.ApplyResources(this.labelCutPosition, "labelCutPosition");
			this.labelCutPosition.Name = "labelCutPosition";
			// 
			// groupBoxLabelGap
			// 
			this.groupBoxLabelGap.Controls.Add(this.checkBoxNonSeparatorLabel);
			this.groupBoxLabelGap.Controls.Add(this.labelLabelGapRUnit);
			this.groupBoxLabelGap.Controls.Add(this.textBoxLabelGapR);
			this.groupBoxLabelGap.Controls.Add(this.labelLabelGapR);
			this.groupBoxLabelGap.Controls.Add(this.labelLabelGapVUnit);
			this.groupBoxLabelGap.Controls.Add(this.textBoxLabelGapV);
			this.groupBoxLabelGap.Controls.Add(this.labelLabelGapV);
			this.groupBoxLabelGap.Controls.Add(this.labelLabelGapLUnit);
			this.groupBoxLabelGap.Controls.Add(this.textBoxLabelGapL);
			this.groupBoxLabelGap.Controls.Add(this.labelLabelGapL);
			resources.ApplyResources(this.groupBoxLabelGap, "groupBoxLabelGap");
			this.groupBoxLabelGap.Name = "groupBoxLabelGap";
			this.groupBoxLabelGap.TabStop = false;
			// 
			// checkBoxNonSeparatorLabel
			// 
			resources.ApplyResources(this.checkBoxNonSeparatorLabel, "checkBoxNonSeparatorLabel");
			this.checkBoxNonSeparatorLabel.Name = "checkBoxNonSeparatorLabel";
			this.checkBoxNonSeparatorLabel.UseVisualStyleBackColor = true;
			this.checkBoxNonSeparatorLabel.Click += new System.EventHandler(this.checkBoxNonSeparatorLabel_Click);
			// 
			// labelLabelGapRUnit
			// 
			resources.ApplyResources(this.labelLabelGapRUnit, "labelLabelGapRUnit");
			this.labelLabelGapRUnit.Name = "labelLabelGapRUnit";
			// 
			// textBoxLabelGapR
			// 
			resources.ApplyResources(this.textBoxLabelGapR, "textBoxLabelGapR");
			this.textBoxLabelGapR.Name = "textBoxLabelGapR";
			this.textBoxLabelGapR.Enter += new System.EventHandler(this.TextBox_Enter);
			this.textBoxLabelGapR.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxLength_Validating);
			// 
			// labelLabelGapR
			// 
			resources.ApplyResources(this.labelLabelGapR, "labelLabelGapR");
			this.labelLabelGapR.Name = "labelLabelGapR";
			// 
			// labelLabelGapVUnit
			// 
			resources.ApplyResources(this.labelLabelGapVUnit, "labelLabelGapVUnit");
			this.labelLabelGapVUnit.Name = "labelLabelGapVUnit";
			// 
			// textBoxLabelGapV
			// 
			resources.ApplyResources(this.textBoxLabelGapV, "textBoxLabelGapV");
			this.textBoxLabelGapV.Name = "textBoxLabelGapV";
			this.textBoxLabelGapV.Enter += new System.EventHandler(this.TextBox_Enter);
			this.textBoxLabelGapV.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxLength_Validating);
			// 
			// labelLabelGapV
			// 
			resources.ApplyResources(this.labelLabelGapV, "labelLabelGapV");
			this.labelLabelGapV.Name = "labelLabelGapV";
			// 
			// labelLabelGapLUnit
			// 
			resources.ApplyResources(this.labelLabelGapLUnit, "labelLabelGapLUnit");
			this.labelLabelGapLUnit.Name = "labelLabelGapLUnit";
			// 
			// textBoxLabelGapL
			// 
			resources.ApplyResources(this.textBoxLabelGapL, "textBoxLabelGapL");
			this.textBoxLabelGapL.Name = "textBoxLabelGapL";
			this.textBoxLabelGapL.Enter += new System.EventHandler(this.TextBox_Enter);
			this.textBoxLabelGapL.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxLength_Validating);
			// 
			// labelLabelGapL
			// 
			resources.ApplyResources(this.labelLabelGapL, "labelLabelGapL");
			this.labelLabelGapL.Name = "labelLabelGapL";
			// 
			// labelSpeed
			// 
			resources.ApplyResources(this.labelSpeed, "labelSpeed");
			this.labelSpeed.Name = "labelSpeed";
			// 
			// labelDepth
			// 
			resources.ApplyResources(this.labelDepth, "labelDepth");
			this.labelDepth.Name = "labelDepth";
			// 
			// checkBoxEjectionCut
			// 
			resources.ApplyResources(this.checkBoxEjectionCut, "checkBoxEjectionCut");
			this.checkBoxEjectionCut.Name = "checkBoxEjectionCut";
			this.checkBoxEjectionCut.UseVisualStyleBackColor = true;
			this.checkBoxEjectionCut.Click += new System.EventHandler(this.checkBoxEjectionCut_Click);
			// 
			// groupBoxLabelMargin
			// 
			this.groupBoxLabelMargin.Controls.Add(this.textBoxLabelMarginV);
			this.groupBoxLabelMargin.Controls.Add(this.labelLabelMarginVUnit);
			this.groupBoxLabelMargin.Controls.Add(this.labelLabelMarginV);
			resources.ApplyResources(this.groupBoxLabelMargin, "groupBoxLabelMargin");
			this.groupBoxLabelMargin.Name = "groupBoxLabelMargin";
			this.groupBoxLabelMargin.TabStop = false;
			// 
			// textBoxLabelMarginV
			// 
			resources.ApplyResources(this.textBoxLabelMarginV, "textBoxLabelMarginV");
			this.textBoxLabelMarginV.Name = "textBoxLabelMarginV";
			// 
			// labelLabelMarginVUnit
			// 
			resources.ApplyResources(this.labelLabelMarginVUnit, "labelLabelMarginVUnit");
			this.labelLabelMarginVUnit.Name = "labelLabelMarginVUnit";
			// 
			// labelLabelMarginV
			// 
			resources.ApplyResources(this.labelLabelMarginV, "labelLabelMarginV");
			this.labelLabelMarginV.Name = "labelLabelMarginV";
			// 
			// checkBoxSetPrint
			// 
			resources.ApplyResources(this.checkBoxSetPrint, "checkBoxSetPrint");
			this.checkBoxSetPrint.Name = "checkBoxSetPrint";
			this.checkBoxSetPrint.UseVisualStyleBackColor = true;
			this.checkBoxSetPrint.Click += new System.EventHandler(this.checkBoxSetPrint_Click);
			// 
			// labelSetPrintUnit
			// 
			resources.ApplyResources(this.labelSetPrintUnit, "labelSetPrintUnit");
			this.labelSetPrintUnit.Name = "labelSetPrintUnit";
			// 
			// checkBoxUseHeadLabel
			// 
			resources.ApplyResources(this.checkBoxUseHeadLabel, "checkBoxUseHeadLabel");
			this.checkBoxUseHeadLabel.Name = "checkBoxUseHeadLabel";
			this.checkBoxUseHeadLabel.UseVisualStyleBackColor = true;
			// 
			// checkBoxUseTailLabel
			// 
			resources.ApplyResources(this.checkBoxUseTailLabel, "checkBoxUseTailLabel");
			this.checkBoxUseTailLabel.Name = "checkBoxUseTailLabel";
			this.checkBoxUseTailLabel.UseVisualStyleBackColor = true;
			// 
			// numericUpDownSetPrintCount
			// 
			resources.ApplyResources(this.numericUpDownSetPrintCount, "numericUpDownSetPrintCount");
			this.numericUpDownSetPrintCount.Maximum = new decimal(new int[] {
			4,
			0,
			0,
			0});
			this.numericUpDownSetPrintCount.Minimum = new decimal(new int[] {
			2,
			0,
			0,
			0});
			this.numericUpDownSetPrintCount.Name = "numericUpDownSetPrintCount";
			this.numericUpDownSetPrintCount.Value = new decimal(new int[] {
			2,
			0,
			0,
			0});
			this.numericUpDownSetPrintCount.Enter += new System.EventHandler(this.NumericUpDown_Enter);
			// 
			// DetailSettingsDialog
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.numericUpDownSetPrintCount);
			this.Controls.Add(this.checkBoxUseTailLabel);
			this.Controls.Add(this.checkBoxUseHeadLabel);
			this.Controls.Add(this.labelSetPrintUnit);
			this.Controls.Add(this.checkBoxSetPrint);
			this.Controls.Add(this.groupBoxLabelMargin);
			this.Controls.Add(this.checkBoxEjectionCut);
			this.Controls.Add(this.labelDepth);
			this.Controls.Add(this.labelSpeed);
			this.Controls.Add(this.labelCutPositionUnit);
			this.Controls.Add(this.textBoxCutPosition);
			this.Controls.Add(this.labelCutPosition);
			this.Controls.Add(this.groupBoxLabelGap);
			this.Controls.Add(this.comboBoxPrintDirection);
			this.Controls.Add(this.labelPrintDirection);
			this.Controls.Add(this.groupBoxPrintOffset);
			this.Controls.Add(this.textBoxCutSheets);
			this.Controls.Add(this.labelCutSheets);
			this.Controls.Add(this.comboBoxCutterAction);
			this.Controls.Add(this.labelCutterAction);
			this.Controls.Add(this.comboBoxSortingMark);
			this.Controls.Add(this.labelSortingMark);
			this.Controls.Add(this.trackBarDepth);
			this.Controls.Add(this.checkBoxDepthEnabled);
			this.Controls.Add(this.trackBarSpeed);
			this.Controls.Add(this.checkBoxSpeedEnabled);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DetailSettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.DetailSettingsDialog_HelpButtonClicked);
			this.Load += new System.EventHandler(this.DetailSettingsDialog_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DetailSettingsDialog_HelpRequested);
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarDepth)).EndInit();
			this.groupBoxPrintOffset.ResumeLayout(false);
			this.groupBoxPrintOffset.PerformLayout();
			this.groupBoxLabelGap.ResumeLayout(false);
			this.groupBoxLabelGap.PerformLayout();
			this.groupBoxLabelMargin.ResumeLayout(false);
			this.groupBoxLabelMargin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSetPrintCount)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox checkBoxSpeedEnabled;
		private System.Windows.Forms.TrackBar trackBarSpeed;
		private System.Windows.Forms.CheckBox checkBoxDepthEnabled;
		private System.Windows.Forms.TrackBar trackBarDepth;
		private System.Windows.Forms.Label labelSortingMark;
		private System.Windows.Forms.ComboBox comboBoxSortingMark;
		private System.Windows.Forms.Label labelCutterAction;
		private System.Windows.Forms.ComboBox comboBoxCutterAction;
		private System.Windows.Forms.Label labelCutSheets;
		private System.Windows.Forms.TextBox textBoxCutSheets;
		private System.Windows.Forms.ComboBox comboBoxPrintDirection;
		private System.Windows.Forms.Label labelPrintDirection;
		private System.Windows.Forms.GroupBox groupBoxPrintOffset;
		private System.Windows.Forms.Label labelPrintOffsetHUnit;
		private System.Windows.Forms.TextBox textBoxPrintOffsetH;
		private System.Windows.Forms.Label labelPrintOffsetH;
		private System.Windows.Forms.Label labelPrintOffsetVUnit;
		private System.Windows.Forms.TextBox textBoxPrintOffsetV;
		private System.Windows.Forms.Label labelPrintOffsetV;
		private System.Windows.Forms.Label labelCutPositionUnit;
		private System.Windows.Forms.TextBox textBoxCutPosition;
		private System.Windows.Forms.Label labelCutPosition;
		private System.Windows.Forms.GroupBox groupBoxLabelGap;
		private System.Windows.Forms.Label labelLabelGapRUnit;
		private System.Windows.Forms.TextBox textBoxLabelGapR;
		private System.Windows.Forms.Label labelLabelGapR;
		private System.Windows.Forms.Label labelLabelGapVUnit;
		private System.Windows.Forms.TextBox textBoxLabelGapV;
		private System.Windows.Forms.Label labelLabelGapV;
		private System.Windows.Forms.Label labelLabelGapLUnit;
		private System.Windows.Forms.TextBox textBoxLabelGapL;
		private System.Windows.Forms.Label labelLabelGapL;
		private System.Windows.Forms.Label labelSpeed;
		private System.Windows.Forms.Label labelDepth;
		private System.Windows.Forms.CheckBox checkBoxEjectionCut;
		private System.Windows.Forms.CheckBox checkBoxNonSeparatorLabel;
		private System.Windows.Forms.GroupBox groupBoxLabelMargin;
		private System.Windows.Forms.TextBox textBoxLabelMarginV;
		private System.Windows.Forms.Label labelLabelMarginVUnit;
		private System.Windows.Forms.Label labelLabelMarginV;
		private System.Windows.Forms.CheckBox checkBoxSetPrint;
		private System.Windows.Forms.Label labelSetPrintUnit;
		private System.Windows.Forms.CheckBox checkBoxUseHeadLabel;
		private System.Windows.Forms.CheckBox checkBoxUseTailLabel;
		private System.Windows.Forms.NumericUpDown numericUpDownSetPrintCount;
	}
}
