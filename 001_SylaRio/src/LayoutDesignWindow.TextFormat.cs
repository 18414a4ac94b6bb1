/*
 * Applies formatting values chosen in the designer to the currently selected layout items, with
 * each change wrapped in one undo transaction. Most setters follow the same path: gather the
 * selection, return early if nothing qualifies, open a transaction from mLayout.UndoManager, set
 * the property on each item whose matching IsEnabled flag is true, then in a finally block store
 * the touched items on the transaction and commit it, and finally call OnSelectedItemChanged. The
 * vertical font, auto adjust and reverse setters first scan mLayout.UserItems for other items that
 * name the target as an underlying object, and ask the user whether to go on. A Cancel answer
 * returns from inside the try block, so the finally block still commits changes already made to
 * earlier items, but OnSelectedItemChanged is skipped.
 */
#pragma warning disable 1591

namespace SylaRio
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	public partial class LayoutDesignWindow : Form, IMessageFilter
	{
		/// <summary>
		/// Sets the right-align-with-zero filling flag on selected fields that have a font. It
		/// compares the field's Filling before and after the change so that it can warn about
		/// proportional fonts only when the change moves Filling into one of the two listed filling
		/// types.
		/// </summary>
		public void SetFontFillingAlignRightWithZero(bool isFontFillingAlignRightWithZero)
		{
			var items = new List<DalleTro.Elements.LayoutItem>();

			var selectedFields = this.GetSelectedFieldsHavingFont();
			// The loop variable is declared as LayoutItemField, so each element returned by
			// GetSelectedFieldsHavingFont is cast to that type as it is enumerated.
			foreach (DalleTro.Elements.LayoutItemField item in selectedFields)
			{
				if (item.IsEnabledFillingAlignRightWithZeroForGui)
				{
					items.Add(item);
				}
			}
			// Returning here, before StartTransaction, keeps an empty transaction out of the undo
			// history when no selected field allows this setting.
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var field = item as DalleTro.Elements.LayoutItemField;
					if (field != null)
					{
						// Filling is read before the assignment because setting
						// FillingAlignRightWithZeroForGui may change it; the two switches turn the
						// value before and after into flags that can be compared.
						bool fillingBit_Precedent = false;
						switch (field.Filling)
						{
						case DalleTro.PrinterInfos.FillingTypes.IndiscriminateMaximumBit:
						case DalleTro.PrinterInfos.FillingTypes.UnnecessaryBitExceptZeroOrBlank:
							fillingBit_Precedent = true;
							break;
						default:
							break;
						}

						field.FillingAlignRightWithZeroForGui = isFontFillingAlignRightWithZero;

						bool fillingBit_After = false;
						switch (field.Filling)
						{
						case DalleTro.PrinterInfos.FillingTypes.IndiscriminateMaximumBit:
						case DalleTro.PrinterInfos.FillingTypes.UnnecessaryBitExceptZeroOrBlank:
							fillingBit_After = true;
							break;
						default:
							break;
						}

						// The warning is shown only on a false-to-true transition. A field whose
						// Filling was already one of the two types before the call gets no
						// warning, and neither does a field that leaves those types.
						if (!fillingBit_Precedent)
						{
							if (fillingBit_After)
							{
								// isOCR is true only for a LayoutItemBarcode whose OCR is false;
								// every other field gives false. So a proportional plain field, or
								// a barcode with OCR set, gets the message, while a barcode with
								// OCR cleared does not.
								bool isOCR = (field as DalleTro.Elements.LayoutItemBarcode) == null ? false : !(field as DalleTro.Elements.LayoutItemBarcode).OCR;
								if (field.Proportional && !isOCR)
								{
									// The message box sits inside the loop, so selecting several
									// qualifying fields can show it once for each field.
									MessageBox.Show(SylaRio.Language.MessageString.FillingRightAndProportional, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
							}
						}
					}
				}
			}
			finally
			{
				// Because this runs in finally, the transaction is committed whether the loop ends
				// normally, returns early or throws.
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			// This runs only when the try block completes without a return or exception.
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets FontVertical on every selected LayoutItemText. When the layout allows variable
		/// labels and the item is auto-adjustable, turning vertical on first checks whether other
		/// items refer to this one and asks the user before changing it.
		/// </summary>
		public void SetFontVertical(bool fontVertical)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (mLayout.Settings.IsEnabledVariableLabel && itemText.IsEnabledAutoAdjust)
						{
							if (fontVertical)
							{
								// 下位のテンプレートにアンダーレイオブジェクトになっている場合
								// 可変印字物理コンストレイントのチェック
								var dialogResult = System.Windows.Forms.DialogResult.None;
								var isInUnderlyingObject = false;
								var nameInUnderlyingObject = string.Empty;
								// The scan stops at the first user item that refers to the text
								// item by name, either through UnderlyingObject or, for frames and
								// lines, through UnderlyingObjectHeight or UnderlyingObjectLength.
								// For example, a frame whose UnderlyingObjectHeight is "  Price"
								// matches a text item named "  Price", and the dialog shows
								// "Price" because leading spaces are trimmed.
								foreach (DalleTro.Elements.LayoutItem userItem in mLayout.UserItems)
								{
									if (!string.IsNullOrEmpty(userItem.UnderlyingObject) && string.Equals(userItem.UnderlyingObject, itemText.Name))
									{
										// The text item's own UnderlyingObject may equal its name;
										// that self-match is skipped so an item does not count as
										// referring to itself.
										if (ReferenceEquals(userItem, itemText))
											continue;

										isInUnderlyingObject = true;
										nameInUnderlyingObject = itemText.Name.TrimStart(new char[] { ' ' });
										break;
									}

									if (!isInUnderlyingObject)
									{
										var frameUserItem = userItem as DalleTro.Elements.LayoutItemFrame;
										var lineUserItem = userItem as DalleTro.Elements.LayoutItemLine;
										if (frameUserItem != null && !string.IsNullOrEmpty(frameUserItem.UnderlyingObjectHeight) && string.Equals(frameUserItem.UnderlyingObjectHeight, itemText.Name))
										{
											isInUnderlyingObject = true;
											// item and itemText are the same object, so this gives
											// the same name as itemText.Name.
											nameInUnderlyingObject = item.Name.TrimStart(new char[] { ' ' });
											break;
										}
										if (lineUserItem != null && !string.IsNullOrEmpty(lineUserItem.UnderlyingObjectLength) && string.Equals(lineUserItem.UnderlyingObjectLength, itemText.Name))
										{
											isInUnderlyingObject = true;
											nameInUnderlyingObject = item.Name.TrimStart(new char[] { ' ' });
											break;
										}
									}
								}
								// When no reference is found, dialogResult stays None, so neither
								// branch below is taken and the change goes ahead.
								if (isInUnderlyingObject)
								{
									string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, SylaRio.Language.MessageString.FontVerticalLayoutItemRefferedToUnderlyingObject, nameInUnderlyingObject);
									dialogResult = MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
								}
								// No skips only this item and leaves the rest of the selection to
								// be processed; Yes applies the change. The default button is the
								// second one, No.
								if (dialogResult == DialogResult.No)
								{
									continue;
								}
								else if (dialogResult == DialogResult.Cancel)
								{
									// Cancel leaves the whole method. Items already changed in
									// earlier passes of the loop stay changed and are committed by
									// the finally block, and OnSelectedItemChanged is not called.
									return;
								}
							}
						}

						// Only items that reach this point are added to selectedItems, so items
						// skipped with No are left out of the transaction's item list.
						itemText.FontVertical = fontVertical;
						selectedItems.Add(item);
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets AutoLineFeed on selected text items that allow it. Turning it on for a proportional
		/// letter OCR printer font that is not scalable shows one OK/Cancel confirmation for the
		/// whole call.
		/// </summary>
		public void SetAutoLineFeed(bool autoLineFeed)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				// This flag is declared outside the loop so that the confirmation is asked at most
				// once per call; after the user answers OK, later matching items are changed
				// without asking.
				bool messageShowed = false;
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (itemText.IsEnabledAutoLineFeed)
						{
							// 個別仕様につき、自動改行のチェックボックスチェック時にフォントのプロポーショナル考慮
							// フォント種類は標準OCR(プリンターフォント)のみ対応
							bool isShowMessage = false;
							DialogResult dialogResult = DialogResult.None;
							// The check applies only when enabling; turning auto line feed off
							// never shows the message.
							if (autoLineFeed && itemText.FontType == DalleTro.PrinterInfos.FontTypes.LetterOCR && itemText.PrinterFontProportional == true)
							{
								isShowMessage = true;
							}
							if (isShowMessage && !messageShowed && !itemText.IsScalableFont)
							{
								dialogResult = MessageBox.Show(SylaRio.Language.MessageString.RemoveProportionalForAutoLineFeed, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
								messageShowed = true;
							}
							// Cancel returns out of the method, but the finally block still
							// commits items changed before the dialog appeared. Since the dialog
							// can only be shown once, only the first matching item can trigger
							// this return.
							if (dialogResult == DialogResult.Cancel)
							{
								return;
							}

							itemText.AutoLineFeed = autoLineFeed;
							selectedItems.Add(item);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets AutoAdjust on selected text items that allow it. Under variable labels, turning
		/// auto adjust off first checks for other items that refer to the target, which is the
		/// opposite of SetFontVertical, where the check runs when turning the setting on.
		/// </summary>
		public void SetAutoAdjust(bool autoAdjust)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (itemText.IsEnabledAutoAdjust)
						{
							// 可変印字物理コンストレイントを外す場合
							if (mLayout.Settings.IsEnabledVariableLabel)
							{
								if (!autoAdjust)
								{
									// 下位のテンプレートにアンダーレイオブジェクトになっている場合
									// 可変印字物理コンストレイントのチェック
									var dialogResult = System.Windows.Forms.DialogResult.None;
									var isInUnderlyingObject = false;
									var nameInUnderlyingObject = string.Empty;
									// Same reference scan as in SetFontVertical: stop at the first
									// user item whose UnderlyingObject, frame height reference or
									// line length reference names this text item, skipping the
									// item's own self-reference.
									foreach (DalleTro.Elements.LayoutItem userItem in mLayout.UserItems)
									{
										if (!string.IsNullOrEmpty(userItem.UnderlyingObject) && string.Equals(userItem.UnderlyingObject, itemText.Name))
										{
											if (ReferenceEquals(userItem, itemText))
												continue;

											isInUnderlyingObject = true;
											nameInUnderlyingObject = itemText.Name.TrimStart(new char[] { ' ' });
											break;
										}

										if (!isInUnderlyingObject)
										{
											var frameUserItem = userItem as DalleTro.Elements.LayoutItemFrame;
											var lineUserItem = userItem as DalleTro.Elements.LayoutItemLine;
											if (frameUserItem != null && !string.IsNullOrEmpty(frameUserItem.UnderlyingObjectHeight) && string.Equals(frameUserItem.UnderlyingObjectHeight, itemText.Name))
											{
												isInUnderlyingObject = true;
												nameInUnderlyingObject = item.Name.TrimStart(new char[] { ' ' });
												break;
											}
											if (lineUserItem != null && !string.IsNullOrEmpty(lineUserItem.UnderlyingObjectLength) && string.Equals(lineUserItem.UnderlyingObjectLength, itemText.Name))
											{
												isInUnderlyingObject = true;
												nameInUnderlyingObject = item.Name.TrimStart(new char[] { ' ' });
												break;
											}
										}
									}
									if (isInUnderlyingObject)
									{
										string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, SylaRio.Language.MessageString.AutoAdjustLayoutItemRefferedToUnderlyingObject, nameInUnderlyingObject);
										dialogResult = MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
									}
									// No skips only this item; Cancel stops the method with
									// earlier changes still committed in finally and without
									// calling OnSelectedItemChanged.
									if (dialogResult == DialogResult.No)
									{
										continue;
									}
									else if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
									{
										return;
									}
								}
							}
							itemText.AutoAdjust = autoAdjust;

							selectedItems.Add(item);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets AutoWidthReduction on selected text items whose IsEnabledAutoWidthReduction is
		/// true, with no confirmation step.
		/// </summary>
		public void SetAutoWidthReduction(bool autoWidthReduction)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (itemText.IsEnabledAutoWidthReduction)
						{
							itemText.AutoWidthReduction = autoWidthReduction;
							selectedItems.Add(item);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets Reverse on any selected layout item that allows it, not only text items. Under
		/// variable labels, turning reverse on first checks whether other items refer to the item
		/// by name.
		/// </summary>
		public void SetReverse(bool reverse)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					if (item.IsEnabledReverse)
					{
						if (mLayout.Settings.IsEnabledVariableLabel)
						{
							if (reverse)
							{
								// 下位のテンプレートにアンダーレイオブジェクトになっている場合
								// 可変印字物理コンストレイントのチェック
								var dialogResult = System.Windows.Forms.DialogResult.None;
								var isInUnderlyingObject = false;
								var nameInUnderlyingObject = string.Empty;
								// Unlike the other two scans, the self-reference skip is repeated
								// in the frame and line branches, so a frame or line that refers
								// to itself does not trigger the prompt.
								foreach (DalleTro.Elements.LayoutItem userItem in mLayout.UserItems)
								{
									if (!string.IsNullOrEmpty(userItem.UnderlyingObject) && string.Equals(userItem.UnderlyingObject, item.Name))
									{
										if (ReferenceEquals(userItem, item))
											continue;

										isInUnderlyingObject = true;
										nameInUnderlyingObject = item.Name.TrimStart(new char[] { ' ' });
										break;
									}

									if (!isInUnderlyingObject)
									{
										var frameUserItem = userItem as DalleTro.Elements.LayoutItemFrame;
										var lineUserItem = userItem as DalleTro.Elements.LayoutItemLine;
										if (frameUserItem != null && !string.IsNullOrEmpty(frameUserItem.UnderlyingObjectHeight) && string.Equals(frameUserItem.UnderlyingObjectHeight, item.Name))
										{
											if (ReferenceEquals(userItem, item))
												continue;

											isInUnderlyingObject = true;
											nameInUnderlyingObject = item.Name.TrimStart(new char[] { ' ' });
											break;
										}
										if (lineUserItem != null && !string.IsNullOrEmpty(lineUserItem.UnderlyingObjectLength) && string.Equals(lineUserItem.UnderlyingObjectLength, item.Name))
										{
											if (ReferenceEquals(userItem, item))
												continue;

											isInUnderlyingObject = true;
											nameInUnderlyingObject = item.Name.TrimStart(new char[] { ' ' });
											break;
										}
									}
								}
								if (isInUnderlyingObject)
								{
									string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, SylaRio.Language.MessageString.ReverseLayoutItemRefferedToUnderlyingObject, nameInUnderlyingObject);
									dialogResult = MessageBox.Show(message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
								}
								// No leaves this item unchanged and goes on to the next; Cancel
								// returns, leaving earlier changes committed by the finally block.
								if (dialogResult == DialogResult.No)
								{
									continue;
								}
								else if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
								{
									return;
								}
							}
						}
						item.Reverse = reverse;
						selectedItems.Add(item);
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets Printable on each selected item whose IsEnabledPrintable is true; items that do not
		/// allow it are neither changed nor recorded in the transaction.
		/// </summary>
		public void SetPrintable(bool printable)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					if (item.IsEnabledPrintable)
					{
						item.Printable = printable;
						selectedItems.Add(item);
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Builds one list from two sources, fields that have a font and graphic items among the
		/// selected layout items, and applies the same vertical alignment to both kinds.
		/// </summary>
		public void SetVerticalAlignment(DalleTro.Files.VerticalAlignmentTypes verticalAlignmentType)
		{
			var items = new List<DalleTro.Elements.LayoutItem>();

			// フィールド
			var selectedFields = this.GetSelectedFieldsHavingFont();
			// As in SetFontFillingAlignRightWithZero, each element is cast to LayoutItemField by
			// the foreach declaration.
			foreach (DalleTro.Elements.LayoutItemField item in selectedFields)
			{
				if (item.IsEnabledVerticalAlignment)
				{
					items.Add(item);
				}
			}

			// 印字情報オブジェクト
			var selectedItems = this.GetSelectedLayoutItems();
			foreach (DalleTro.Elements.LayoutItem item in selectedItems)
			{
				var graphic = item as DalleTro.Elements.LayoutItemGraphic;
				if (graphic != null && graphic.IsEnabledVerticalAlignment)
				{
					items.Add(graphic);
				}
			}

			// The early return happens only when neither the field list nor the graphic list
			// contributed anything.
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			// 選択情報の退避
			var selected = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					// An item that is a LayoutItemField takes this branch first, so the graphic
					// branch is reached only for items that are not fields.
					if (item is DalleTro.Elements.LayoutItemField)
					{
						DalleTro.Elements.LayoutItemField itemText = (DalleTro.Elements.LayoutItemField)item;
						itemText.VerticalAlignment = verticalAlignmentType;
						selected.Add(itemText);
					}
					else if (item is DalleTro.Elements.LayoutItemGraphic)
					{
						DalleTro.Elements.LayoutItemGraphic graphic = (DalleTro.Elements.LayoutItemGraphic)item;
						graphic.VerticalAlignment = verticalAlignmentType;
						selected.Add(graphic);
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selected;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets LineFeedType on selected text items that allow it; the value is applied as given.
		/// </summary>
		public void SetLineFeedType(DalleTro.Files.LineFeedTypes lineFeedType)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (itemText.IsEnabledLineFeedType)
						{
							itemText.LineFeedType = lineFeedType;
							selectedItems.Add(itemText);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// charsPerLine is written unchanged to each enabled text item; this method does no range
		/// check, so zero or negative values reach the CharsPerLine setter as they are.
		/// </summary>
		public void SetCharsPerLine(int charsPerLine)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (itemText.IsEnabledCharsPerLine)
						{
							itemText.CharsPerLine = charsPerLine;
							selectedItems.Add(itemText);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// The decimal is stored in LineFeedPitchPt without conversion, so the caller must pass it
		/// in the unit that property expects.
		/// </summary>
		public void SetLineFeedPitch(decimal lineFeedPitch)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (itemText.IsEnabledLineFeedPitch)
						{
							itemText.LineFeedPitchPt = lineFeedPitch;
							selectedItems.Add(itemText);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// The string is assigned as given, so null or empty values are passed straight to each
		/// enabled text item's LineFeedString.
		/// </summary>
		public void SetLineFeedString(string lineFeedString)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (itemText.IsEnabledLineFeedString)
						{
							itemText.LineFeedString = lineFeedString;
							selectedItems.Add(itemText);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets LineFeedableChars on enabled text items, passing the given string through
		/// unchanged.
		/// </summary>
		public void SetLineFeedableChars(string lineFeedableChars)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemText = item as DalleTro.Elements.LayoutItemText;
					if (itemText != null)
					{
						if (itemText.IsEnabledLineFeedableChars)
						{
							itemText.LineFeedableChars = lineFeedableChars;
							selectedItems.Add(itemText);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Works on LayoutItemField rather than LayoutItemText, so any selected field that allows
		/// it has UseRectangleAdjust set.
		/// </summary>
		public void SetUseRectangleAdjust(bool useRectangleAdjust)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemField = item as DalleTro.Elements.LayoutItemField;
					if (itemField != null)
					{
						if (itemField.IsEnabledUseRectangleAdjust)
						{
							itemField.UseRectangleAdjust = useRectangleAdjust;
							selectedItems.Add(itemField);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

		/// <summary>
		/// Sets the RectangleAdjust amount on enabled fields. It is independent of
		/// SetUseRectangleAdjust: the amount is stored even when the use flag is off.
		/// </summary>
		public void SetRectangleAdjust(decimal rectangleAdjust)
		{
			var items = this.GetSelectedLayoutItems();
			if (items.Count <= 0)
			{
				return;
			}

			var undoManager = mLayout.UndoManager;
			var undoTransaction = undoManager.StartTransaction();
			var selectedItems = new List<DalleTro.Elements.ILayoutLocatedItem>();
			try
			{
				foreach (DalleTro.Elements.LayoutItem item in items)
				{
					var itemField = item as DalleTro.Elements.LayoutItemField;
					if (itemField != null)
					{
						if (itemField.IsEnabledRectangleAdjust)
						{
							itemField.RectangleAdjust = rectangleAdjust;
							selectedItems.Add(itemField);
						}
					}
				}
			}
			finally
			{
				undoTransaction.SelectedLocatedItems = selectedItems;
				undoManager.CommitTransaction(undoTransaction);
			}
			this.OnSelectedItemChanged();
		}

	}
}
