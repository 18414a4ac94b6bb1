/*
 * Exposes the per-join settings of a layout field (referenced field name, copy start and copy
 * length) as numbered properties, each forwarding to one index of the Join array. Readers rebuild
 * a whole array from Join on every access. They translate stored file-form names into display
 * names through LayoutFinder and blank names that match no field in AllFields. Setters compare
 * with the current value and store changes on the join entry through SetFieldValue, inside an undo
 * transaction or, in the NoTransaction variant, with a null one. They then refresh the search
 * barcode before committing. Helpers decide whether copy start may be edited and what range it may
 * take, from the referenced field's type and the input device's field length limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
	public abstract partial class LayoutItemField : LayoutItem
	{
		#region "FieldName Property"
		/// <summary>
		/// Join21FieldName to Join30FieldName map the join number to index number minus one, so
		/// Join21 reads and writes element 20. Each setter passes setDefaultCopyBytes as false, so
		/// changing the name here keeps the stored copy start, length and filling. The attributes
		/// hide them from the property grid and attach the join field name converter.
		/// </summary>
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin21FieldName")]
		public string Join21FieldName
		{
			get
			{
				return this.JoinFieldName[20];
			}

			set
			{
				this.SetJoinFieldName(20, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin22FieldName")]
		public string Join22FieldName
		{
			get
			{
				return this.JoinFieldName[21];
			}

			set
			{
				this.SetJoinFieldName(21, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin23FieldName")]
		public string Join23FieldName
		{
			get
			{
				return this.JoinFieldName[22];
			}

			set
			{
				this.SetJoinFieldName(22, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin24FieldName")]
		public string Join24FieldName
		{
			get
			{
				return this.JoinFieldName[23];
			}

			set
			{
				this.SetJoinFieldName(23, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin25FieldName")]
		public string Join25FieldName
		{
			get
			{
				return this.JoinFieldName[24];
			}

			set
			{
				this.SetJoinFieldName(24, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin26FieldName")]
		public string Join26FieldName
		{
			get
			{
				return this.JoinFieldName[25];
			}

			set
			{
				this.SetJoinFieldName(25, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin27FieldName")]
		public string Join27FieldName
		{
			get
			{
				return this.JoinFieldName[26];
			}

			set
			{
				this.SetJoinFieldName(26, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin28FieldName")]
		public string Join28FieldName
		{
			get
			{
				return this.JoinFieldName[27];
			}

			set
			{
				this.SetJoinFieldName(27, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin29FieldName")]
		public string Join29FieldName
		{
			get
			{
				return this.JoinFieldName[28];
			}

			set
			{
				this.SetJoinFieldName(28, value, false);
			}
		}
		[TypeConverter(typeof(JoinFieldNameConverter)), Browsable(false), LocalizedDisplayName("DisplayNameFieldJoin30FieldName")]
		public string Join30FieldName
		{
			get
			{
				return this.JoinFieldName[29];
			}

			set
			{
				this.SetJoinFieldName(29, value, false);
			}
		}
		/// <summary>
		/// Display names for every join entry, rebuilt from Join on each read, so code that indexes
		/// it repeatedly runs the whole loop each time. The result has the same length as Join and
		/// never holds null; unresolved or unknown names become empty strings.
		/// </summary>
		[Browsable(false)]
		public string[] JoinFieldName
		{
			get
			{
				// AllFields is read only when a finder exists. With no finder both are null, so no
				// conversion or existence check runs and the raw stored name is returned.
				var layoutItemFinder = this.LayoutFinder;
				var allFields = layoutItemFinder == null ? null : layoutItemFinder.AllFields;
				var joinList = this.Join;
				var joinCount = joinList.Length;
				var joinFieldNames = new string[joinCount];

				var joinInputs = this.SubItemJoinInputs;
				for (int i = 0; i < joinCount; i++)
				{
					string fieldName = null;
					var fileItem = joinList[i];

					switch (fileItem.JoinType)
					{
					// Input joins take their name from the SubItemJoinInputs element at the same
					// index, and unlike the default branch the converted name is not checked
					// against AllFields.
					case JoinTypes.Input:
						{
							LayoutItemJoinInput input = joinInputs[i];
							fieldName = input == null ? string.Empty : input.Name;

							if (!(string.IsNullOrEmpty(fieldName) || layoutItemFinder == null || allFields == null))
							{
								fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, layoutItemFinder, allFields);
							}

							break;
						}
					default:
						{
							// Other join types store the referenced field's name in file form on
							// the join entry; it is converted to display form before the existence
							// check.
							fieldName = fileItem.FieldName;

							if (!(string.IsNullOrEmpty(fieldName) || layoutItemFinder == null || allFields == null))
							{
								fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, layoutItemFinder, allFields);
							}

							// A name with no field of exactly the same Name in AllFields becomes
							// an empty string; the string comparison is ordinal and
							// case-sensitive.
							if (!(string.IsNullOrEmpty(fieldName) || allFields == null))
							{
								bool found = false;
								foreach (var field in allFields)
								{
									if (fieldName == field.Name)
									{
										found = true;
										break;
									}
								}

								if (!found)
								{
									fieldName = string.Empty;
								}
							}

							break;
						}
					}
					// A null stored name skips both checks above and is turned into an empty
					// string here, which keeps the no-null rule for the array.
					if (fieldName == null)
					{
						fieldName = "";
					}
					joinFieldNames[i] = fieldName;
				}

				return joinFieldNames;
			}
		}

		/// <summary>
		/// Resolved field objects for each join entry, using the finder's AllFields. With no
		/// finder, GetJoinField receives null and only Input entries can resolve.
		/// </summary>
		[Browsable(false)]
		public LayoutItemField[] JoinField
		{
			get
			{
				var layoutItemFinder = this.LayoutFinder;
				var allFields = layoutItemFinder == null ? null : layoutItemFinder.AllFields;
				var joinFields = GetJoinField(allFields);
				return joinFields;
			}
		}

		/// <summary>
		/// Returns one element per Join entry. Input joins give the join input object; other
		/// entries give the first field in allFields whose Name equals the converted stored name.
		/// The element is null when the name is empty, allFields is null or nothing matches.
		/// </summary>
		public LayoutItemField[] GetJoinField(IList<LayoutItemField> allFields)
		{
			var joinList = this.Join;
			var joinCount = joinList.Length;
			var joinFields = new LayoutItemField[joinCount];

			var joinInputs = this.SubItemJoinInputs;
			for (int i = 0; i < joinCount; i++)
			{
				LayoutItemField joinField;
				var fileItem = joinList[i];
				// LayoutFinder is read per entry; when it is null the stored name is compared
				// without conversion.
				var layoutItemFinder = this.LayoutFinder;

				switch (fileItem.JoinType)
				{
				case JoinTypes.Input:
					{
						joinField = joinInputs[i];
						break;
					}
				default:
					{
						var fieldName = fileItem.FieldName;
						if (!(string.IsNullOrEmpty(fieldName) || layoutItemFinder == null || allFields == null))
						{
							fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, layoutItemFinder, allFields);
						}

						joinField = null;

						if (!(string.IsNullOrEmpty(fieldName) || allFields == null))
						{
							foreach (var field in allFields)
							{
								if (fieldName == field.Name)
								{
									// A scan data set field counts as a match only while
									// IsAvailableReferre is true. Otherwise the loop stops at this
									// first name match and the entry stays null, so a later field
									// with the same name is never considered.
									if (field is LayoutItemScanDataSetField)
									{
										if (!(field as LayoutItemScanDataSetField).IsAvailableReferre)
										{
											break;
										}
										joinField = field;
										break;
									}
									joinField = field;
									break;
								}
							}
						}
						break;
					}
				}
				joinFields[i] = joinField;
			}

			return joinFields;
		}
		
		/// <summary>
		/// Changes the referenced field of join entry index, given a display name, inside one undo
		/// transaction. When setDefaultCopyBytes is true and the name resolves to a field, copy
		/// start resets to 1 and copy length becomes the smaller of ReferenceFieldLength and
		/// GetJoinFieldCopyLengthMax. Filling then follows the field type. Otherwise the stored
		/// start, length and filling are written back as they were.
		/// </summary>
		public void SetJoinFieldName(int index, string value, bool setDefaultCopyBytes)
		{
			// Compares against the display form, so setting the name already shown does nothing
			// and opens no transaction.
			if (this.JoinFieldName[index] != value)
			{
				var transaction = this.StartTransaction();
				try
				{
					// ファイルからJoinのデータを取り出して置く
					var joinData = this.Join[index];
					var fieldName = joinData.FieldName;
					var copyStart = joinData.FieldCopyStart;
					var copyLength = joinData.FieldCopyLength;
					var filling = joinData.Filling;

					// 新しいFieldNameを設定する
					var fileFieldName = ConvertReferenceFieldNameFromDisplayToFile(value, this.LayoutFinder);
					
					SetFieldValue(transaction, joinData, "FieldName", fileFieldName);

					// FieldCopyStart、FieldCopyLengthを、デフォルトの抜き出し位置/桁数にする処理
					var copyField = this.LayoutFinder.GetLayoutItem(value) as LayoutItemField;

					// The lookup uses the display name; a value that does not resolve to a
					// LayoutItemField leaves copyField null and skips the defaults below.
					if (setDefaultCopyBytes && copyField != null)
					{
						var setJoinFieldCopyBytes = this as LayoutItemBarcode;
						// For a barcode in wizard mode the existing copy length is kept, and only
						// start and filling are reset.
						var setJoinFieldCopyBytesWizard = (setJoinFieldCopyBytes != null && setJoinFieldCopyBytes.Wizard) ? true : false;

						copyStart = 1;
						if (!setJoinFieldCopyBytesWizard)
						{
							// For example, a referenced field with ReferenceFieldLength 13 and a
							// join maximum of 10 gives copyLength 10.
							copyLength = Math.Min(copyField.ReferenceFieldLength, this.GetJoinFieldCopyLengthMax(index));
						}

						// Sequence, date-time additional value, preset number and printer number
						// sources are zero-padded and right-aligned, binary data is not filled,
						// and any other type keeps the stored filling.
						if (copyField is LayoutItemSequence || copyField is LayoutItemDateTimeAdditionalValue || copyField is LayoutItemPresetNo || copyField is LayoutItemPrinterNo)
						{
							filling = FillingTypes.AlignRightWithZero;
						}
						else if (copyField is LayoutItemBinaryData)
						{
							filling = FillingTypes.NotFill;
						}
					}
					// All four values go through SetFieldValue with the same transaction,
					// including those left unchanged.
					SetFieldValue(transaction, joinData, "FieldName", fileFieldName);
					SetFieldValue(transaction, joinData, "FieldCopyStart", copyStart);
					SetFieldValue(transaction, joinData, "FieldCopyLength", copyLength);
					SetFieldValue(transaction, joinData, "Filling", filling);

					try
					{
						// Refreshes the search barcode after the join data changes. A
						// WarningException only shows a warning box and the change stays; any
						// other exception rolls the transaction back and is rethrown, skipping
						// SetSize.
						UpdateSearchBarcode(false);
					}
					catch (WarningException ex)
					{
						MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					catch
					{
						this.RollbackTransaction(transaction);
						throw;
					}
					this.SetSize();
				}
				finally
				{
					// CommitTransaction runs on every exit from the try block, including after the
					// rollback above and when an exception propagates.
					this.CommitTransaction(transaction);
				}
			}
		}

		/// <summary>
		/// Same update as SetJoinFieldName but with a caller-supplied copy length and no
		/// transaction of its own: null is passed wherever a transaction is expected. It proceeds
		/// when either the displayed name or the copy length differs, and writes only the values
		/// that differ from the current ones.
		/// </summary>
		public void SetJoinFieldNameNoTransaction(int index, string value, bool setDefaultCopyBytes, int length)
		{
			if (this.JoinFieldName[index] != value || this.JoinFieldCopyLength[index] != length)
			{

				LayoutUndoTransaction transaction = null;

				try
				{
					// ファイルからJoinのデータを取り出して置く
					var joinData = this.Join[index];
					var fieldName = joinData.FieldName;
					var copyStart = joinData.FieldCopyStart;
					var filling = joinData.Filling;

					// 新しいFieldNameを設定する
					var fileFieldName = ConvertReferenceFieldNameFromDisplayToFile(value, this.LayoutFinder);

					// The name is rewritten only when it changed, so a call that alters only the
					// length leaves FieldName untouched.
					if (this.JoinFieldName[index] != value)
					{
						SetFieldValue(transaction, joinData, "FieldName", fileFieldName);
					}

					// FieldCopyStartを、デフォルトの抜き出し位置にする処理
					var copyField = this.LayoutFinder.GetLayoutItem(value) as LayoutItemField;

					// Unlike SetJoinFieldName, copy length is never derived here; the length
					// argument is used as given, and only start and filling get defaults.
					if (setDefaultCopyBytes && copyField != null)
					{
						var setJoinFieldCopyBytes = this as LayoutItemBarcode;
						var setJoinFieldCopyBytesWizard = (setJoinFieldCopyBytes != null && setJoinFieldCopyBytes.Wizard) ? true : false;

						copyStart = 1;

						if (copyField is LayoutItemSequence || copyField is LayoutItemDateTimeAdditionalValue || copyField is LayoutItemPresetNo || copyField is LayoutItemPrinterNo)
						{
							filling = FillingTypes.AlignRightWithZero;
						}
						else if (copyField is LayoutItemBinaryData)
						{
							filling = FillingTypes.NotFill;
						}
					}

					// Each comparison uses the display arrays. Because JoinFieldCopyStart reports
					// 1 for Input, Text, BinaryData, ExChar and PriceCheckDigit joins, a reset to
					// 1 on those types writes nothing.
					if (this.JoinFieldCopyStart[index] != copyStart)
					{
						SetFieldValue(transaction, joinData, "FieldCopyStart", copyStart);
					}

					if (this.JoinFieldCopyLength[index] != length)
					{
						SetFieldValue(transaction, joinData, "FieldCopyLength", length);
					}
					if (this.JoinFilling[index] != filling)
					{
						SetFieldValue(transaction, joinData, "Filling", filling);
					}

					try
					{
						// Warnings from the barcode refresh are shown and swallowed; other
						// exceptions go to RollbackTransaction with the null transaction and are
						// rethrown. SetSize is not called in this variant.
						UpdateSearchBarcode(false);
					}
					catch (WarningException ex)
					{
						MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					catch
					{
						this.RollbackTransaction(transaction);
						throw;
					}
				}
				finally
				{
					// CommitTransaction receives null here on every exit path.
					this.CommitTransaction(transaction);
				}
			}
		}
		#endregion

		#region "FieldCopyStart Property"
		/// <summary>
		/// Join1FieldCopyStart to Join30FieldCopyStart each read element number minus one of
		/// JoinFieldCopyStart and write through SetJoinFieldCopyStart with that index; all are
		/// hidden from the property grid.
		/// </summary>
		[LocalizedDisplayName("DisplayNameFieldJoin1FieldCopyStart"), Browsable(false)]
		public int Join1FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[0];
			}

			set
			{
				this.SetJoinFieldCopyStart(0, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin2FieldCopyStart"), Browsable(false)]
		public int Join2FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[1];
			}

			set
			{
				this.SetJoinFieldCopyStart(1, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin3FieldCopyStart"), Browsable(false)]
		public int Join3FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[2];
			}

			set
			{
				this.SetJoinFieldCopyStart(2, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin4FieldCopyStart"), Browsable(false)]
		public int Join4FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[3];
			}

			set
			{
				this.SetJoinFieldCopyStart(3, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin5FieldCopyStart"), Browsable(false)]
		public int Join5FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[4];
			}

			set
			{
				this.SetJoinFieldCopyStart(4, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin6FieldCopyStart"), Browsable(false)]
		public int Join6FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[5];
			}

			set
			{
				this.SetJoinFieldCopyStart(5, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin7FieldCopyStart"), Browsable(false)]
		public int Join7FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[6];
			}

			set
			{
				this.SetJoinFieldCopyStart(6, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin8FieldCopyStart"), Browsable(false)]
		public int Join8FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[7];
			}

			set
			{
				this.SetJoinFieldCopyStart(7, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin9FieldCopyStart"), Browsable(false)]
		public int Join9FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[8];
			}

			set
			{
				this.SetJoinFieldCopyStart(8, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin10FieldCopyStart"), Browsable(false)]
		public int Join10FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[9];
			}

			set
			{
				this.SetJoinFieldCopyStart(9, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin11FieldCopyStart"), Browsable(false)]
		public int Join11FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[10];
			}

			set
			{
				this.SetJoinFieldCopyStart(10, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin12FieldCopyStart"), Browsable(false)]
		public int Join12FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[11];
			}

			set
			{
				this.SetJoinFieldCopyStart(11, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin13FieldCopyStart"), Browsable(false)]
		public int Join13FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[12];
			}

			set
			{
				this.SetJoinFieldCopyStart(12, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin14FieldCopyStart"), Browsable(false)]
		public int Join14FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[13];
			}

			set
			{
				this.SetJoinFieldCopyStart(13, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin15FieldCopyStart"), Browsable(false)]
		public int Join15FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[14];
			}

			set
			{
				this.SetJoinFieldCopyStart(14, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin16FieldCopyStart"), Browsable(false)]
		public int Join16FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[15];
			}

			set
			{
				this.SetJoinFieldCopyStart(15, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin17FieldCopyStart"), Browsable(false)]
		public int Join17FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[16];
			}

			set
			{
				this.SetJoinFieldCopyStart(16, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin18FieldCopyStart"), Browsable(false)]
		public int Join18FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[17];
			}

			set
			{
				this.SetJoinFieldCopyStart(17, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin19FieldCopyStart"), Browsable(false)]
		public int Join19FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[18];
			}

			set
			{
				this.SetJoinFieldCopyStart(18, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin20FieldCopyStart"), Browsable(false)]
		public int Join20FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[19];
			}

			set
			{
				this.SetJoinFieldCopyStart(19, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin21FieldCopyStart"), Browsable(false)]
		public int Join21FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[20];
			}

			set
			{
				this.SetJoinFieldCopyStart(20, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin22FieldCopyStart"), Browsable(false)]
		public int Join22FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[21];
			}

			set
			{
				this.SetJoinFieldCopyStart(21, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin23FieldCopyStart"), Browsable(false)]
		public int Join23FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[22];
			}

			set
			{
				this.SetJoinFieldCopyStart(22, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin24FieldCopyStart"), Browsable(false)]
		public int Join24FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[23];
			}

			set
			{
				this.SetJoinFieldCopyStart(23, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin25FieldCopyStart"), Browsable(false)]
		public int Join25FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[24];
			}

			set
			{
				this.SetJoinFieldCopyStart(24, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin26FieldCopyStart"), Browsable(false)]
		public int Join26FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[25];
			}

			set
			{
				this.SetJoinFieldCopyStart(25, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin27FieldCopyStart"), Browsable(false)]
		public int Join27FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[26];
			}

			set
			{
				this.SetJoinFieldCopyStart(26, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin28FieldCopyStart"), Browsable(false)]
		public int Join28FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[27];
			}

			set
			{
				this.SetJoinFieldCopyStart(27, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin29FieldCopyStart"), Browsable(false)]
		public int Join29FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[28];
			}

			set
			{
				this.SetJoinFieldCopyStart(28, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin30FieldCopyStart"), Browsable(false)]
		public int Join30FieldCopyStart
		{
			get
			{
				return this.JoinFieldCopyStart[29];
			}

			set
			{
				this.SetJoinFieldCopyStart(29, value);
			}
		}
		/// <summary>
		/// Effective copy start of each join entry, rebuilt on each read. Input, Text, BinaryData,
		/// ExChar and PriceCheckDigit joins report 1 whatever is stored; every other type reports
		/// the stored FieldCopyStart.
		/// </summary>
		[Browsable(false)]
		public int[] JoinFieldCopyStart
		{
			get
			{
                var join = this.Join;
                var count = join.Length;
                var copyStarts = new int[count];

                for (int i = 0; i < count; i++)
			    {
                    int copyStart;

                    var item = join[i];
                    switch (item.JoinType)
                    {
                    case JoinTypes.Input:

                    case JoinTypes.Text:

                    case JoinTypes.BinaryData:

                    case JoinTypes.ExChar:

                    case JoinTypes.PriceCheckDigit:
					    {
						    copyStart = 1;
						    break;
					    }
                    default:
                        copyStart = item.FieldCopyStart;
                        break;
                    }

                    copyStarts[i] = copyStart;
			    }

                return copyStarts;
			}
		}

		/// <summary>
		/// Shifts the copy start by a date-time part source's FieldStart. For example, copy start 2
		/// on a part with FieldStart 5 gives 2 + 5 - 1 = 6; other sources return the plain copy
		/// start.
		/// </summary>
		public int GetJoinFieldCopyStartForCommand(int index)
		{
			var copyStart = this.JoinFieldCopyStart[index];
			// JoinField rebuilds the whole resolved array just to read this one element.
			var dtPart = this.JoinField[index] as LayoutItemDateTimePart;
			if (dtPart != null)
			{
				copyStart += dtPart.FieldStart - 1;
			}
			return copyStart;
		}

		/// <summary>
		/// Sets the copy start of join entry index inside one undo transaction. The no-change test
		/// uses the raw stored value, not the JoinFieldCopyStart view, so types that display 1 can
		/// still be written. The value is checked against the descriptor named
		/// GetJoinPropertyName(index) plus FieldCopyStart before anything is written. If that check
		/// throws, nothing is set and the finally block still commits.
		/// </summary>
		public void SetJoinFieldCopyStart(int index, int value)
		{
			var joinData = this.Join[index];
			var tempValue = joinData.FieldCopyStart;
			if (tempValue != value)
			{
				var transaction = this.StartTransaction();
				try
				{
					var pName = GetJoinPropertyName(index) + "FieldCopyStart";
					var property = TypeDescriptorUtility.GetProperty(this, pName, false);
					PropertyInputCheck.CheckInputJoinFieldCopyStart(index, value, this, property);
					SetFieldValue(transaction, joinData, "FieldCopyStart", value);


					try
					{
						// As in SetJoinFieldName, a WarningException from the barcode refresh is
						// only shown. Other exceptions roll back and rethrow, so SetSize runs only
						// when the refresh succeeded or merely warned.
						UpdateSearchBarcode(false);
					}
					catch (WarningException ex)
					{
						MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					catch
					{
						this.RollbackTransaction(transaction);
						throw;
					}
					this.SetSize();
				}
				finally
				{
					this.CommitTransaction(transaction);
				}
			}
		}

		/// <summary>
		/// Copy start is editable only for an enabled join of type FieldCopy, or of type
		/// FieldCopyUserDefinition whose edit type is not Calculation. A sequence source whose
		/// length is taken by reference is always editable; any other source goes to the static
		/// overload with the current copy start.
		/// </summary>
		public bool IsEnabledJoinFieldCopyStart(int index)
		{
			bool enabled = false;
			if (this.JoinEnabled[index])
			{
				var joinType = this.JoinType[index];
				var editType = this.GetJoinFieldCopyEditType(index);
				if (joinType == JoinTypes.FieldCopy || (joinType == JoinTypes.FieldCopyUserDefinition && editType != EditTypes.Calculation))
				{
					var joinField = this.JoinField[index];
					var copyStart = this.JoinFieldCopyStart[index];
					if (joinField is LayoutItemSequence && this.IsReferenceGetLength(index))
					{
						enabled = true;
					}
					else
					{
						enabled = IsEnabledJoinFieldCopyStart((LayoutItem)joinField, copyStart);
					}
				}
			}
			return enabled;
		}

		/// <summary>
		/// Non-field items, null included, are never editable. For the listed source types editing
		/// is allowed only while the value is not 1, so a start of 1 is locked and a start of 3
		/// stays editable; other field types are always editable.
		/// </summary>
		public static bool IsEnabledJoinFieldCopyStart(LayoutItem referenceItem, int currentValue)
		{
			bool enabled;
			if (referenceItem is LayoutItemField)
			{
				if (referenceItem is LayoutItemLayoutNo
					|| referenceItem is LayoutItemPresetNo
					|| referenceItem is LayoutItemPrinterNo
					|| referenceItem is LayoutItemScanDataSetField
					|| referenceItem is LayoutItemPrintQuantity
					|| referenceItem is LayoutItemTableInput
					|| referenceItem is LayoutItemPrice
					|| referenceItem is LayoutItemPriceCalcResult
					|| referenceItem is LayoutItemDateTimeAdditionalValue
					|| referenceItem is LayoutItemDateTimePart
					|| referenceItem is LayoutItemSequence
					|| referenceItem is LayoutItemBinaryData)
				{
					enabled = currentValue != 1;
				}
				else
				{
					enabled = true;
				}
			}
			else
			{
				enabled = false;
			}
			return enabled;
		}

		/// <summary>
		/// Lower bound of the copy start range, the same for every index.
		/// </summary>
		public int GetJoinFieldCopyStartMin(int index)
		{
			return 1;
		}

		/// <summary>
		/// Upper bound of the copy start: 1 when no field resolves or a sequence is not read by
		/// reference length, otherwise the source's ReferenceFieldLength. That value is capped by
		/// the device limit and raised to at least the minimum. For example, length 20 with a
		/// device limit of 16 gives 16.
		/// </summary>
		public int GetJoinFieldCopyStartMax(int index)
		{
			int max;
			var joinField = this.JoinField[index];
			if (joinField == null)
			{
				max = 1;
			}
			else if (joinField is LayoutItemSequence && !this.IsReferenceGetLength(index))
			{
				max = 1;
			}
			else
			{
				max = joinField.ReferenceFieldLength;
			}

			var deviceInfo = this.InputDeviceInfo;
			if (deviceInfo != null)
			{
				// FieldLengthMax caps the range only when input device info exists; without it the
				// reference length alone applies.
				var fieldLengthMax = deviceInfo.FormatInfo.FieldLengthMax;
				max = Math.Min(max, fieldLengthMax);
			}
			// Keeps max at least min, so a reference length of 0 still gives a range of 1 to 1.
			max = Math.Max(max, this.GetJoinFieldCopyStartMin(index));
			return max;
		}
		#endregion

		#region "FieldCopyLength Property"

		/// <summary>
		/// Join1FieldCopyLength to Join9FieldCopyLength follow the same pattern for copy length,
		/// reading JoinFieldCopyLength at number minus one and writing through
		/// SetJoinFieldCopyLength.
		/// </summary>
		[LocalizedDisplayName("DisplayNameFieldJoin1FieldCopyLength"), Browsable(false)]
		public int Join1FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[0];
			}

			set
			{
				this.SetJoinFieldCopyLength(0, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin2FieldCopyLength"), Browsable(false)]
		public int Join2FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[1];
			}

			set
			{
				this.SetJoinFieldCopyLength(1, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin3FieldCopyLength"), Browsable(false)]
		public int Join3FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[2];
			}

			set
			{
				this.SetJoinFieldCopyLength(2, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin4FieldCopyLength"), Browsable(false)]
		public int Join4FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[3];
			}

			set
			{
				this.SetJoinFieldCopyLength(3, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin5FieldCopyLength"), Browsable(false)]
		public int Join5FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[4];
			}

			set
			{
				this.SetJoinFieldCopyLength(4, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin6FieldCopyLength"), Browsable(false)]
		public int Join6FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[5];
			}

			set
			{
				this.SetJoinFieldCopyLength(5, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin7FieldCopyLength"), Browsable(false)]
		public int Join7FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[6];
			}

			set
			{
				this.SetJoinFieldCopyLength(6, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin8FieldCopyLength"), Browsable(false)]
		public int Join8FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[7];
			}

			set
			{
				this.SetJoinFieldCopyLength(7, value);
			}
		}
		[LocalizedDisplayName("DisplayNameFieldJoin9FieldCopyLength"), Browsable(false)]
		public int Join9FieldCopyLength
		{
			get
			{
				return this.JoinFieldCopyLength[8];
			}

			set
			{
				this.SetJoinFieldCopyLength(8, value);
			}
		}
		#endregion
	}
}
