/*
 * Builds the header commands for a layout, one command string per row of the command table, in row
 * order. For each format, every parameter is filled by name from the layout settings, the printer
 * and input device info, the project layout and the field list. Strings are registered through the
 * binary command table. For the upper and lower base-date limit reference fields, the code finds
 * the referenced layout fields and checks them before it accepts the field number: their text must
 * be present, parse as an integer and lie within -999..999, and must not contradict the other
 * limit. Any failed check, or an unknown parameter name, throws a CommandFormatException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;

using DalleTro.Language;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.CommandBuilder;
using DalleTro.Files;
using DalleTro.Projects;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace DalleTro.PrinterCommands
{
	/// <summary>
	/// プリンタへの送信コマンドを作成するクラスです。
	/// </summary>
	public class InputDeviceCommandHeader : PrinterCommand
	{
		/// <summary>
		/// These values are the parameter names matched against each format's parameters; the
		/// strings must match the names in the command table exactly.
		/// </summary>
		const string FormatNo = "FormatNo";
		const string Encoding = "Encoding";
		const string TaxDiscountRate = "TaxDiscountRate";
		const string TaxDiscountRate2 = "Tax2";
		const string ZeroPricePrinting = "ZeroPricePrinting";
		const string VariableSize = "VariableSize";
		const string Height = "Height";
		const string Width = "Width";
		const string FormatName = "FormatName";
		const string ProductName = "ProductName";
		const string ProductVersion = "ProductVersion";
		const string CreationTime = "CreationTime";
		const string LabelGapV = "LabelGapV";
		const string LabelGapL = "LabelGapL";
		const string LabelGapR = "LabelGapR";
		const string CornerRadious = "CornerRadious";
		const string PrintDirection = "PrintDirection";
		const string BaseDateChangeRange = "BaseDateChangeRange";
		const string SpecifiedUnit = "SpecifiedUnit";
		const string UpperLimitCheck = "UpperLimitCheck";
		const string UpperLimitCheckType = "UpperLimitCheckType";
		const string UpperLimitValue = "UpperLimitValue";
		const string UpperLimitReferenceFieldNo = "UpperLimitReferenceFieldNo";
		const string LowerLimitCheck = "LowerLimitCheck";
		const string LowerLimitCheckType = "LowerLimitCheckType";
		const string LowerLimitValue = "LowerLimitValue";
		const string LowerLimitReferenceFieldNo = "LowerLimitReferenceFieldNo";
		const string ContainerMasteter = "ContainerMasteter";
		const string IsEnabledVariableLabel = "IsEnabledVariableLabel";
		const string LabelMarginV = "LabelMarginV";
		const string IsEnabledHeadLabel = "IsEnabledHeadLabel";
		const string IsEnabledTailLabel = "IsEnabledTailLabel";
		const string SetPrintCount = "SetPrintCount";
		const string CutterAction = "CutterAction";
		const string InvalidHeight = "InvalidHeight";

		/// <summary>
		/// プロパティテーブルで初期化します。
		/// </summary>
		/// <param name="dataCommand">プロパティテーブル</param>
		public InputDeviceCommandHeader(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// プリンタコマンドを作成します。
		/// </summary>
		/// <param name="projectLayout">帳票ファイル</param>
		/// <param name="layout">帳票設定</param>
		/// <param name="binaryCommandTable">コマンドテーブル</param>
		/// <param name="fieldList">フィールドフィールドリスト</param>
		/// <returns>プリンタコマンド</returns>
		public string[] FormatCommand(ProjectLayout projectLayout, Layout layout, BinaryCommandTable binaryCommandTable, ExtendedFieldList fieldList)
		{
			// Collects one formatted command per format row; the returned array keeps the row
			// order.
			List<string> sCmds = new List<string>();

			LayoutSettings settings = layout.Settings;
			PrinterInfo printer = settings.PrinterInfo;
			InputDeviceInfo inputDevice = settings.InputDeviceInfo;

			//センサによるラベル判別方式を判定する
			settings.ValidateSensorType();

			//コマンドフォーマットのリストを取得
			PrinterCommandFormat[] formatList = GetCommandFormat();

			//コマンドフォーマットのリストが無い場合、コマンド作成エラー
			if (formatList == null)
			{
				// Stops the build with 50002 when no format list is available.
				int nErrCd = 50002;
				BuildStatus okStatus = new BuildStatus(nErrCd, string.Empty, ErrorMessage.CommandBuildErrorHeader);
				throw new CommandFormatException(okStatus);
			}//if

			//フォーマットごとにコマンドの文字列を作成する
			foreach (PrinterCommandFormat format in formatList)
			{
				//パラメータの値（Value）を設定する
				foreach (PrinterCommandParameter parameter in format.Parameters)
				{
					switch (parameter.Name)
					{
						// A preset layout always sends format number 0; other layouts send their
						// own No.
						case FormatNo:
							//プリセットの場合は、フォーマットNoをゼロとする
							if (projectLayout is ProjectPresetLayout)
							{
								parameter.Value = 0;
							}
							else
							{
								parameter.Value = projectLayout.No;
							}
							break;
						case Encoding:
							// The printer's encoding is sent by its WebName string, registered in
							// the binary table.
							parameter.Value = binaryCommandTable.AddString(printer.Encoding.WebName);
							break;
						case TaxDiscountRate:
							// For the tax rate type, the first rate comes from the project's
							// common setting when the layout refers to it, and otherwise from the
							// layout's own TaxRate. For any other rate type, the discount rate is
							// used.
							if (settings.RateType == RateTypes.Tax)
							{
								if (settings.IsReferenceCommonSettingsTaxRate)
								{
									parameter.Value = (double)projectLayout.ProjectFinder.VariableTaxRate1Value;
								}
								else
								{
									parameter.Value = (double)settings.TaxRate;
								}//if~else
							}
							else
							{
								parameter.Value = (double)settings.TaxDiscountRate;
							}//if~else
							break;
						case TaxDiscountRate2:
							// Same selection as the first rate, but using the second rate values;
							// for a non-tax rate type this parameter also gets TaxDiscountRate.
							if (settings.RateType == RateTypes.Tax)
							{
								if (settings.IsReferenceCommonSettingsTaxRate)
								{
									parameter.Value = (double)projectLayout.ProjectFinder.VariableTaxRate2Value;
								}
								else
								{
									parameter.Value = (double)settings.TaxRate2;
								}//if~else
							}
							else
							{
								parameter.Value = (double)settings.TaxDiscountRate;
							}//if~else
							break;
						case ZeroPricePrinting:
							if (settings.ZeroPricePrinting)
							{
								parameter.Value = 1;
							}
							else
							{
								parameter.Value = 0;
							}//if~else
							break;
						case VariableSize:
							// Only the journal variable-size sheet type gives 1.
							if (settings.SheetType == SheetTypes.JournalVariableSize)
							{
								parameter.Value = 1;
							}
							else
							{
								parameter.Value = 0;
							}
							break;
						case Height:
							// The height is read from a clone of the settings; nothing here
							// modifies the original settings.
							LayoutSettings setCloneForHeight = (LayoutSettings)settings.Clone();

							int height = setCloneForHeight.SheetHeightDot;

							//可変印字で逆方向印字の場合は、用紙長を有効範囲の最大値に仮設定する
							if (setCloneForHeight.IsEnabledVariableLabel
								&& setCloneForHeight.PrintDirection == PrintDirections.Backward)
							{
								PrinterBasicInfo printerBasic = setCloneForHeight.PrinterInfo.BasicInfo;
								// With variable labels printed backward, the maximum sheet height
								// in mm is converted to dots and used instead of the sheet height;
								// Math.Max keeps it at least 1 dot, so a conversion that gives 0
								// is sent as 1.
								height = Math.Max(printerBasic.MmToDot((float)setCloneForHeight.SheetHeightMax), 1);
							}//if

							parameter.Value = height;
							break;
						case Width:
							parameter.Value = settings.SheetWidthDot;
							break;
						case FormatName:
							//プリセットの場合は、フォーマット名を'PRESET'とする
							if (projectLayout is ProjectPresetLayout)
							{
								parameter.Value = binaryCommandTable.AddString("PRESET");
							}
							else
							{
								string formatName = projectLayout.Name;

								//入力装置の設定で帳票IDの長さとフォーマット名表示文字数を判定し制御する
								InputDeviceFormatInfo inputDeviceFormatInfo = inputDevice.FormatInfo;
								// The name is trimmed only when the input device turns on the
								// length limit and gives a positive maximum; a maximum of 0 leaves
								// the name unchanged.
								if (inputDeviceFormatInfo.FormatNameLengthOutputLimitation
									&& inputDeviceFormatInfo.FormatNameLengthMax > 0)
								{
									formatName = printer.TrimByte(formatName, inputDeviceFormatInfo.FormatNameLengthMax, true);
								}//if

								parameter.Value = binaryCommandTable.AddString(formatName);
							}
							break;
						case ProductName:
							// Product name and version come from the Windows Forms Application of
							// the running program.
							parameter.Value = binaryCommandTable.AddString(Application.ProductName);
							break;
						case ProductVersion:
							parameter.Value = binaryCommandTable.AddString(Application.ProductVersion);
							break;
						case CreationTime:
							StringBuilder builder = new StringBuilder();
							using (StringWriter writer = new StringWriter(builder))
							{
								using(XmlTextWriter xmlWriter = new XmlTextWriter(writer))
								{
									// The current time is rebuilt from its date plus whole hours,
									// minutes and seconds, so the fractional seconds are dropped
									// before the XML writer writes it in XML Schema dateTime form.
									DateTime now = System.DateTime.Now;
									TimeSpan time = new TimeSpan(now.Hour, now.Minute, now.Second);
									DateTime todayWithTime = now.Date.Add(time);

									xmlWriter.WriteValue(todayWithTime);
								}//using
							}//using
							parameter.Value = builder.ToString();
							break;
						case LabelGapV:
							parameter.Value = settings.LabelGapVDot;
							break;
						case LabelGapL:
							parameter.Value = settings.LabelGapLDot;
							break;
						case LabelGapR:
							parameter.Value = settings.LabelGapRDot;
							break;
						case CornerRadious:
							// Corner rounding is 1 only for the I-mark label, gap label and
							// rounded-corner tag sheet types, and only when separator-less
							// printing is off; every other case is 0.
							bool radious = false;

							switch (settings.SheetType)
							{
								case SheetTypes.ImarkLabel:			//Ｉ-マークを付けたラベル
								case SheetTypes.GapLabel:			//お互いに離し貼ってあるラベル
								case SheetTypes.RAngleTag:			//てさげの角を丸くしたタグ
									radious = !settings.NonSeparatorLabel;
									break;
								default:
									radious = false;
									break;
							}//switch

							if(radious)
							{
								parameter.Value = 1;
							}
							else
							{
								parameter.Value = 0;
							}//if~else
							break;
						case PrintDirection:
							// Forward printing is 0, and any other direction is 1.
							if (settings.PrintDirection == PrintDirections.Forward)
							{
								parameter.Value = 0;
							}
							else
							{
								parameter.Value = 1;
							}//if~else
							break;
						case SpecifiedUnit:
							parameter.Value = settings.SpecifiedUnit;
							break;
						case UpperLimitCheck:
							if (settings.UpperLimitCheck)
							{
								parameter.Value = 1;
							}
							else
							{
								parameter.Value = 0;
							}//if~else
							break;
						case UpperLimitCheckType:
							parameter.Value = settings.UpperLimitCheckType;
							break;
						case UpperLimitValue:
							parameter.Value = settings.UpperLimitValue;
							break;
						case UpperLimitReferenceFieldNo:
							// The field number is always looked up. When the upper check is off,
							// or its type is not Reference, the result is sent without any checks.
							int upperLimitFieldNo = fieldList.SearchFieldNo(settings.UpperLimitReferenceFieldName,	//基準日付表示欄名
								FieldNode.Owner);		//帳票フィールド
							if (!settings.UpperLimitCheck
								|| settings.UpperLimitCheckType != DateTimeAddValueInputRangeTypes.Reference)
							{
								parameter.Value = upperLimitFieldNo;
							}
							else
							{
								// A configured name that resolves to no positive field number
								// fails at once with 50031.
								if (upperLimitFieldNo <= 0
									&& !string.IsNullOrEmpty(settings.UpperLimitReferenceFieldName))
								{
									int nErrCd = 50031;
									BuildStatus okStatus = new BuildStatus(
										nErrCd,
										DisplayString.ItemBaseDateRangeCheck,
										ErrorMessage.CommandBuildErrorExCommandUpperLimit);
									throw new CommandFormatException(okStatus);
								}
								else
								{
									//参照先チェック(フィールドがない場合はExceptionを発行)
									bool isUpperLimitRerenceError = false;
									bool isUpperLimitConflictErerr = false;
									string errorFieldName = "";

									//フィールドリファレンス取得
									LayoutItemField UpperLimitField = null;	//上限
									LayoutItemField LowerLimitField = null;	//下限

									// With an empty reference name this test is false, so the
									// Reference check still fails with 50031 in the else branch
									// below.
									if (!string.IsNullOrEmpty(settings.UpperLimitReferenceFieldName))
									{
										// Matching is by substring, so a field is picked up if its
										// name contains the reference name; when several fields
										// match, the last one in AllFields wins. The lower
										// reference field is captured in the same pass for the
										// conflict check.
										foreach (LayoutItemField ownerField in layout.AllFields)
										{
											if (ownerField.Name.Contains(settings.UpperLimitReferenceFieldName))
											{
												UpperLimitField = ownerField;
											}//if

											if (!string.IsNullOrEmpty(settings.LowerLimitReferenceFieldName)
												&& ownerField.Name.Contains(settings.LowerLimitReferenceFieldName))
											{
												LowerLimitField = ownerField;
											}//if

										}//foreach

										if (UpperLimitField != null)
										{
											// Only fields that are not data-set and are of Decimal
											// type are checked; any other referenced field skips
											// the checks and its number is accepted.
											if (!UpperLimitField.DataSet 
												&& UpperLimitField.DataType == DataTypes.Decimal)
											{

												// A checked field with empty text has no value to
												// compare, so it is reported as having no data.
												if (string.IsNullOrEmpty(UpperLimitField.Text))
												{
													isUpperLimitRerenceError = true;
													errorFieldName = UpperLimitField.Name;
												}
												else
												{
													try
													{
														// Non-numeric text throws a FormatException, which
														// is turned into error 40331 in the catch below.
														int upperLimitFieldValue = int.Parse(UpperLimitField.Text);
														
														//下限の矛盾チェック
														if (settings.LowerLimitCheck)
														{
															if (settings.LowerLimitCheckType == DateTimeAddValueInputRangeTypes.Fixed)
															{
																int convLowerLimitValue = settings.LowerLimitValue;

																//単位が日の場合時に置換する
																if (settings.SpecifiedUnit == DalleTro.Files.SpecifiedUnit.Days)
																{
																	// Example: with the Days unit, a fixed lower value
																	// of 2880 becomes 2880/24/60 = 2; with the Hours
																	// unit, 48 becomes 48/24 = 2. Integer division drops
																	// any remainder.
																	convLowerLimitValue = convLowerLimitValue / 24 / 60;
																}
																else if (settings.SpecifiedUnit == DalleTro.Files.SpecifiedUnit.Hours)
																{
																	//単位が時の場合に時に置換する
																	convLowerLimitValue = convLowerLimitValue / 24;
																}

																// Example: a fixed lower value of 5 against an upper
																// field value of 3 marks a conflict.
																if (convLowerLimitValue > upperLimitFieldValue)
																{
																	isUpperLimitConflictErerr = true;
																}

															}
															else if (LowerLimitField != null
																	 && !LowerLimitField.DataSet
																	 && LowerLimitField.DataType == DataTypes.Decimal
																	 && !string.IsNullOrEmpty(LowerLimitField.Text))
															{
																errorFieldName = LowerLimitField.Name;
																int lowerLimitFieldValue = int.Parse(LowerLimitField.Text);

																if (lowerLimitFieldValue > upperLimitFieldValue)
																{
																	isUpperLimitConflictErerr = true;
																}//if

															}//if~else

														}

														// Values outside -999..999, e.g. 1000 or -1000, are
														// reported as a reference error on the upper field.
														if(999 < upperLimitFieldValue
															|| -999 > upperLimitFieldValue)
														{
															isUpperLimitRerenceError = true;
															errorFieldName = UpperLimitField.Name;
														}//if~else

													}
													catch (FormatException fe)
													{
														int nErrCd = 40331;

														BuildStatus okStatus = new BuildStatus(
																nErrCd,
																DisplayString.ItemBaseDateRangeCheck,
																errorFieldName + ":" + fe.Message);

														throw new CommandFormatException(okStatus);
													}//try~catch

												}//if~else

											}//if

											// The conflict is tested before the range error, so
											// when both are set, the conflict error (40331) is
											// thrown.
											if (isUpperLimitConflictErerr)
											{
												int nErrCd = 40331;

												string strError = string.Format(
														CultureInfo.InvariantCulture,
														ErrorMessage.CommandBuildErrorExCommandBaseDateConsistency);

												BuildStatus okStatus = new BuildStatus(
															nErrCd,
															DisplayString.ItemBaseDateRangeCheck,
															strError);
												throw new CommandFormatException(okStatus);
											}

											if (isUpperLimitRerenceError)
											{
												int nErrCd = 50031;
												string strError = string.Format(
														CultureInfo.InvariantCulture,
														ErrorMessage.CommandBuildErrorExCommandBaseDateUpperLimitNoData,
														errorFieldName);

												BuildStatus okStatus = new BuildStatus(
														nErrCd,
														DisplayString.ItemBaseDateRangeCheck,
														strError);
												throw new CommandFormatException(okStatus);
											}//if

										}//if

									}
									else
									{
										int nErrCd = 50031;
										BuildStatus okStatus = new BuildStatus(
											nErrCd,
											DisplayString.ItemBaseDateRangeCheck,
											ErrorMessage.CommandBuildErrorExCommandUpperLimit);
										throw new CommandFormatException(okStatus);
									}//if~else

								}//if

								// Reached only when every check above passes, or when the
								// referenced field was not found or is not a checked kind.
								parameter.Value = upperLimitFieldNo;
							}//if~else
							break;
						case LowerLimitCheck:
							if (settings.LowerLimitCheck)
							{
								parameter.Value = 1;
							}
							else
							{
								parameter.Value = 0;
							}//if~else
							break;
						case LowerLimitCheckType:
							parameter.Value = settings.LowerLimitCheckType;
							break;
						case LowerLimitValue:
							parameter.Value = settings.LowerLimitValue;
							break;
						case LowerLimitReferenceFieldNo:
							// Mirrors the upper limit reference handling, with the roles of the
							// two limits swapped.
							int lowerLimitFieldNo = fieldList.SearchFieldNo(settings.LowerLimitReferenceFieldName,	//基準日付表示欄名
								FieldNode.Owner);		//帳票フィールド
							if (!settings.LowerLimitCheck
								|| settings.LowerLimitCheckType != DateTimeAddValueInputRangeTypes.Reference)
							{
								parameter.Value = lowerLimitFieldNo;
							}
							else
							{
								if (lowerLimitFieldNo <= 0
									&& !string.IsNullOrEmpty(settings.LowerLimitReferenceFieldName))
								{
									int nErrCd = 50031;
									BuildStatus okStatus = new BuildStatus(
										nErrCd,
										DisplayString.ItemBaseDateRangeCheck,
										ErrorMessage.CommandBuildErrorExCommandLowerLimit);
									throw new CommandFormatException(okStatus);
								}
								else
								{
									//参照先チェック(フィールドがない場合はExceptionを発行)
									bool isLowerLimitRerenceError = false;
									bool isLowerLimitConflictErerr = false;
									string errorFieldName = "";

									//フィールドリファレンス取得
									LayoutItemField UpperLimitField = null;	//上限
									LayoutItemField LowerLimitField = null;	//下限

									if (!string.IsNullOrEmpty(settings.LowerLimitReferenceFieldName))
									{
										foreach (LayoutItemField ownerField in layout.AllFields)
										{
											// The last field whose name contains the lower
											// reference name wins; the upper reference field is
											// captured in the same pass.
											if (ownerField.Name.Contains(settings.LowerLimitReferenceFieldName))
											{
												LowerLimitField = ownerField;
											}//if

											if (!string.IsNullOrEmpty(settings.UpperLimitReferenceFieldName)
												&& ownerField.Name.Contains(settings.UpperLimitReferenceFieldName))
											{
												UpperLimitField = ownerField;
											}//if
										}//foreach

										if (LowerLimitField != null)
										{
											if (!LowerLimitField.DataSet 
												&& LowerLimitField.DataType == DataTypes.Decimal)
											{
												// An empty text on the checked lower field is
												// reported as having no data.
												if (string.IsNullOrEmpty(LowerLimitField.Text))
												{
													isLowerLimitRerenceError = true;
													errorFieldName = LowerLimitField.Name;
												}//if
												else
												{
													try
													{
														int lowerLimitFieldValue = int.Parse(LowerLimitField.Text);
														
														//矛盾チェック：上限値（規定値）
														if (settings.UpperLimitCheck)
														{
															if (settings.UpperLimitCheckType == DateTimeAddValueInputRangeTypes.Fixed)
															{
																int convUpperLimitValue = settings.UpperLimitValue;

																//単位が日の場合時に置換する
																if (settings.SpecifiedUnit == DalleTro.Files.SpecifiedUnit.Days)
																{
																	// Same unit conversion as for the upper limit, e.g.
																	// a fixed upper value of 1440 with the Days unit
																	// becomes 1.
																	convUpperLimitValue = convUpperLimitValue / 24 / 60;
																}
																else if (settings.SpecifiedUnit == DalleTro.Files.SpecifiedUnit.Hours)
																{
																	//単位が時の場合に時に置換する
																	convUpperLimitValue = convUpperLimitValue / 24;
																}

																// Example: a fixed upper value of 2 against a lower
																// field value of 4 marks a conflict.
																if (convUpperLimitValue < lowerLimitFieldValue)
																{
																	isLowerLimitConflictErerr = true;
																}

															}
															//矛盾チェック：上限値（参照）
															else if (UpperLimitField != null
																	&& !UpperLimitField.DataSet 
																	&& UpperLimitField.DataType == DataTypes.Decimal
																	&& !string.IsNullOrEmpty(UpperLimitField.Text))
															{
																errorFieldName = UpperLimitField.Name;
																int upperLimitFieldValue = int.Parse(UpperLimitField.Text);

																if (lowerLimitFieldValue > upperLimitFieldValue)
																{
																	isLowerLimitConflictErerr = true;
																}

															}
														}//if

														// A lower field value outside -999..999 is reported
														// as a reference error on the lower field.
														if (999 < lowerLimitFieldValue
															|| -999 > lowerLimitFieldValue)
														{
															isLowerLimitRerenceError = true;
															errorFieldName = LowerLimitField.Name;
														}//if

													}
													catch (FormatException fe)
													{
														int nErrCd = 40331;

														BuildStatus okStatus = new BuildStatus(
																nErrCd,
																DisplayString.ItemBaseDateRangeCheck,
																errorFieldName + ":" + fe.Message);

														throw new CommandFormatException(okStatus);
													}
												}//if~else

											}//if

											// As with the upper limit, a conflict is thrown ahead
											// of the range error.
											if (isLowerLimitConflictErerr)
											{
												int nErrCd = 40331;

												string strError = string.Format(
														CultureInfo.InvariantCulture,
														ErrorMessage.CommandBuildErrorExCommandBaseDateConsistency);

												BuildStatus okStatus = new BuildStatus(
															nErrCd,
															DisplayString.ItemBaseDateRangeCheck,
															strError);
												throw new CommandFormatException(okStatus);
											}

											if (isLowerLimitRerenceError)
											{
												int nErrCd = 50031;
												string strError = string.Format(
														CultureInfo.InvariantCulture,
														ErrorMessage.CommandBuildErrorExCommandBaseDateLowerLimitNoData,
														errorFieldName);

												BuildStatus okStatus = new BuildStatus(
														nErrCd,
														DisplayString.ItemBaseDateRangeCheck,
														strError);
												throw new CommandFormatException(okStatus);
											}//if

										}//if

									}
									else
									{
										int nErrCd = 50031;
										BuildStatus okStatus = new BuildStatus(
											nErrCd,
											DisplayString.ItemBaseDateRangeCheck,
											ErrorMessage.CommandBuildErrorExCommandLowerLimit);
										throw new CommandFormatException(okStatus);
									}//if~else

								}//if
								parameter.Value = lowerLimitFieldNo;
							}//if~else
							break;
						case ContainerMasteter:
							//プリセットの場合は、空文字を設定
							if (projectLayout is ProjectPresetLayout)
							{
								// Preset layouts and projects that do not both enable and use the
								// container master table send an empty string.
								parameter.Value = string.Empty;
							}
							else
							{
								if (projectLayout.ProjectFinder.IsEnableSettingContainMaster &&
								    projectLayout.ProjectFinder.UseContainerMasterTable)
								{
									//容器マスタテーブルを参照する場合で、
									//容器マスタが選択されていない場合は処理を進めない
									string containerMaster = projectLayout.ContainerMaster;

									// The container master table is in use, so a layout with no
									// container master selected fails with 11631.
									if (string.IsNullOrEmpty(containerMaster))
									{
										int nErrCd = 11631;
										string strError = string.Format(CultureInfo.InvariantCulture,
											ErrorMessage.ContainMasterRegistrationNoNotSpecified);

										BuildStatus okStatus = new BuildStatus(nErrCd, DisplayString.PresetTableContainerMaster, strError);
										throw new CommandFormatException(okStatus);
									}//if

									//帳票で指定されている容器マスタのレコードを取得する
									StringTableRecord rec = projectLayout.ProjectFinder.GetContainMasterRecord(containerMaster);
									// A selected master with no matching record also fails with
									// 11631, using the "does not exist" message.
									if (rec == null)
									{
										int nErrCd = 11631;
										string strError = string.Format(CultureInfo.InvariantCulture,
											ErrorMessage.ContainMasterRegistrationNoNotExist);

										BuildStatus okStatus = new BuildStatus(nErrCd, DisplayString.PresetTableContainerMaster, strError);
										throw new CommandFormatException(okStatus);
									}//if

									// The record's registration number is sent, not the master
									// name held by the layout.
									parameter.Value = rec.RegistrationNo;
								}
								else
								{
									parameter.Value = string.Empty;
								}
							}
							break;
						case IsEnabledVariableLabel:
							parameter.Value = settings.IsEnabledVariableLabel;
							break;
						case LabelMarginV:
							parameter.Value = settings.LabelMarginVDot;
							break;
						case IsEnabledHeadLabel:
							parameter.Value = settings.IsHeadLabel;
							break;
						case IsEnabledTailLabel:
							parameter.Value = settings.IsTailLabel;
							break;
						case SetPrintCount:
							// Without set printing the count is always 1; with it, the configured
							// SetPrintCount is sent.
							parameter.Value = settings.IsSetPrint ? settings.SetPrintCount : 1;
							break;
						case CutterAction:
							parameter.Value = settings.CutterAction;
							break;
						case InvalidHeight:
							// The invalid height is 0 unless separator-less printing is on. In
							// that case the printer's invalid height in mm is converted to dots,
							// and Math.Max keeps it from going below 0.
							int invalidHeight = 0;

							//センサ座標によるセパレーターレス印字の場合は、プリンタ情報から無効印字範囲を取得する
							if (settings.NonSeparatorLabel)
							{
								invalidHeight = Math.Max(
									printer.BasicInfo.MmToDot((float)printer.AreaInfo.InvalidHeight), 0);
							}

							parameter.Value = invalidHeight;
							break;
						default:
							// A parameter name with no case above stops the build with 50098.
							int errCd = 50098;
							BuildStatus status = new BuildStatus(errCd, string.Empty, ErrorMessage.CommandBuildErrorHeader);
							throw new CommandFormatException(status);
					}//switch
				}//foreach

				//コマンドフォーマットを作成する
				string sCmd = format.FormatCommand();
				sCmds.Add(sCmd);
			}//foreach

			return sCmds.ToArray();
		}

		/// <summary>
		/// プリンタコマンドフォーマットを取得します。
		/// </summary>
		/// <returns>プリンタコマンドフォーマットのリスト</returns>
		protected PrinterCommandFormat[] GetCommandFormat()
		{
			// One format is made for each row of the command table, through the static
			// PrinterCommand.GetCommandFormat, in row order; an empty table gives an empty array.
			List<PrinterCommandFormat> formatList = new List<PrinterCommandFormat>();

			foreach (DataRow dataRow in this.mCommand.Rows)
			{
				PrinterCommandFormat format = PrinterCommand.GetCommandFormat(dataRow);
				formatList.Add(format);
			}//foreach

			return formatList.ToArray();
		}//GetCommandFormat
	}//InputDeviceCommandHeader
}
