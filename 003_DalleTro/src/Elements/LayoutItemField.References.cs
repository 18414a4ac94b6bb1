/*
 * Works out how a field item relates to the other fields of its layout: which fields feed data
 * into it, which fields it feeds, and whether another field may be chosen as its join or reference
 * source. GetDataSourceDirectFields lists direct sources from join entries, the reference field
 * and date-time limit references. GetDataSourceFields expands these into all indirect sources,
 * using a shared visited list. GetDataDestinationDirectFields finds the reverse by scanning every
 * field. IsAllowedReferenceField runs a chain of checks and uses the indirect sources to find
 * circular references. Other members rename references inside an undo transaction, reset fonts or
 * calculation joins the current device cannot handle, and convert special field names between
 * their saved form and their display form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DalleTro.PrinterInfos;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Undo;
using DalleTro.Finder;
using DalleTro.Projects;

namespace DalleTro.Elements {
    /// <summary>フィールド型レイアウトアイテムを表すクラスです。</summary>
    public abstract partial class LayoutItemField : LayoutItem {
        /// <inheritdoc/>
        public bool ChangeNonePrinterFont(bool isCurrentAvailableScalableFont, bool isCurrentAvailableOutLineFont, IList<InputDeviceExtendedCommandEnableKanjiFontInfo> currentEnableKanjiFonts) {
            // Only one of the three branches runs, checked in order. A scalable font on a device
            // without scalable support is reset first, even if the kanji list would also match.
            // When the first two branches are not taken, currentEnableKanjiFonts must be non-null
            // because its Count is read. The return value is true only when PrinterFontNo was set
            // back to the printer's default font number.
            bool isReload = false;

            if ((!isCurrentAvailableScalableFont) && (this.IsScalableFont)) {
                this.PrinterFontNo = this.PrinterInfo.DefaultFontInfo.DefaultFontNo;
                isReload = true;
            } else if ((this.IsOutlineFont) && (!isCurrentAvailableOutLineFont)) {
                // When EnabledIsSettingsLorveVelCompatiblePrinter is true the outline font is
                // kept, and the method returns false.
                if (!this.PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter) {
                    this.PrinterFontNo = this.PrinterInfo.DefaultFontInfo.DefaultFontNo;
                    isReload = true;
                }
            } else if (currentEnableKanjiFonts.Count > 0) {
                if (!this.PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter) {
                    // The font is reset when its number equals the EnableFontNo of any entry in
                    // the list. The first match is enough, so the loop breaks.
                    foreach (InputDeviceExtendedCommandEnableKanjiFontInfo info in currentEnableKanjiFonts) {
                        if (this.PrinterFontNo == info.EnableFontNo) {
                            this.PrinterFontNo = this.PrinterInfo.DefaultFontInfo.DefaultFontNo;
                            isReload = true;
                            break;
                        }
                    }
                }
            }

            return isReload;
        }

        /// <inheritdoc/>
        public bool ChangeJoinUserDefinitionCalculationSupport(bool isCurrentJoinUserDefinitionCalculationSupport) {
            // When user-defined calculation is not supported, each join entry that is both
            // FieldCopyUserDefinition and Calculation is turned into a plain FieldCopy. That entry
            // gets a fixed field name and empty calculation settings. When support is present
            // nothing changes and the method returns false.
            bool isReload = false;
            if (!isCurrentJoinUserDefinitionCalculationSupport) {
                LayoutFileItemJoin[] joins = this.Join;
                int joinLength = this.Join.Length;
                bool[] joinEnables = this.JoinEnabled;
                JoinTypes[] joinTypes = this.JoinType;
                EditTypes[] editTypes = this.JoinFieldCopyEditType;
                LayoutFileItemCalculateSettings[] clcSettings = this.JoinFieldCopyCalculateSettings;
                // Join, JoinType and JoinFieldCopyEditType are read as parallel arrays indexed by
                // join number, so all three must have at least Join.Length entries.
                for (int i = 0; i < joinLength; i++) {
                    if (joinTypes[i] == JoinTypes.FieldCopyUserDefinition && editTypes[i] == EditTypes.Calculation) {
                        // The change is applied to the LayoutFileItemJoin object taken from the
                        // Join array, not to the local type arrays read above.
                        LayoutFileItemJoin tJoin = joins[i];
                        tJoin.FieldName = "  {fd50c6ee-0c2b-4cfc-8b2e-59c482e46591}";
                        tJoin.JoinType = JoinTypes.FieldCopy;
                        tJoin.CalculateSettings = new LayoutFileItemCalculateSettings();
                        isReload = true;
                    }
                }
            }

            // The item is redrawn only when at least one join entry changed.
            if (isReload) {
                this.OnRedrawItem();
            }
            return isReload;
        }

        /// <summary>表示上の改行が設定できるかどうかを取得します。</summary>
        /// <returns>表示上の改行が設定できる場合はtrue、そうでない場合はfalse。</returns>
        public bool IsLineFeedable() {
			// Only items backed by a LayoutFileItemText can take a display line feed; any other
			// file item gives false.
			LayoutFileItemText textItem = mLayoutFileItem as LayoutFileItemText;
			if (textItem == null) {
				return false;
			}
			// Table conversion, free size and data set allow line feeds whatever the data type.
			if (TableConversion || FreeSize || DataSet) {
				return true;
			}
			
			switch (DataType) {
			case DataTypes.Text:
			case DataTypes.BinaryData:
				// The decision rests on the preview text. An edit error gives true, text without
				// '\n' gives false, and text with '\n' falls through to the final true.
				EditField editField = GetEditField(EditMode.Preview);
				if (editField.Result == EditField.EditResultType.Error) {
					return true;
				}
                if (editField.Text.IndexOf('\n') < 0) {
					return false;
				}
				break;
			case DataTypes.ExChar:
				return false;
			// With no resolvable reference field the answer is true. For a Text or BinaryData
			// reference, the preview text checked is this item's own, from GetEditField. Any other
			// referenced type defers to that field's own IsLineFeedable.
			case DataTypes.Reference:
				LayoutItemField referenceField = ReferenceField;
				if (referenceField == null) {
					return true;
				}
				switch (referenceField.DataType) {
				case DataTypes.Text:
				case DataTypes.BinaryData:
					if (referenceField.TableConversion || referenceField.DataSet) {
						return true;
					}
					EditField editField2 = GetEditField(EditMode.Preview);
					if (editField2.Result == EditField.EditResultType.Error) {
						return true;
					}
                    if (editField2.Text.IndexOf('\n') < 0) {
						return false;
					}
					break;
				case DataTypes.ExChar:
				default:
					return referenceField.IsLineFeedable();
				}
				break;
			}
			// Data types not listed above, such as Input or Joined, end here and count as
			// line-feedable.
			return true;
		}

		/// <summary>表示上の改行値を取得します。</summary>
		/// <returns>表示上の改行値を表す数値。</returns>
		public int GetLineFeedPitchDot() {
			// Text items use their command pitch and barcode items read LineFeedPitch from their
			// file item. Every other item returns -1. The barcode cast assumes a barcode item
			// holds a LayoutFileItemBarcode.
			if (this is LayoutItemText) {
				return ((LayoutItemText)this).LineFeedPitchDotCommand;
			}
			if (this is LayoutItemBarcode) {
				return ((LayoutFileItemBarcode)mLayoutFileItem).LineFeedPitch;
			}
			return -1;
		}

		/// <summary>自分を編集できるフィールドがあるアイテムを取得します。</summary>
		/// <returns>自分を編集できるフィールドがあるアイテム。</returns>
        public IList<LayoutItemField> GetDataSourceFields() {
            // Without a finder, null is passed on as the field list.
            // GetDataDestinationDirectFields uses an empty list in the same case.
            IList<LayoutItemField> allFields;
            LayoutItemFinder finder = this.LayoutFinder;
            if (finder == null) {
                allFields = null;
            } else {
                allFields = finder.AllFields;
            }
            IList<LayoutItemField> result = GetDataSourceFields(allFields);
            return result;
        }

		/// <summary>自分を編集できるフィールドがあるアイテムを取得します。</summary>
		/// <param name="allFields">すべてのフィールド。</param>
        /// <returns>自分を編集できるフィールドがあるアイテム。</returns>
        public IList<LayoutItemField> GetDataSourceFields(IList<LayoutItemField> allFields) {
			// The visited list is seeded with this item, so this item is never returned as its own
			// source, even when a chain of references leads back to it.
			List<LayoutItemField> referencedFields = new List<LayoutItemField>();
			referencedFields.Add(this);
			return GetDataSourceFields(allFields, referencedFields);
		}

		/// <summary>自分を編集できるフィールドがあるアイテムを取得します。</summary>
		/// <param name="allFields">すべてのフィールド。</param>
		/// <param name="referencedFields">参照対象になっているフィールドのリスト。
		/// 循環参照の防止と、自分自身のGetDataSourceFieldsから呼び出された場合に渡されます。</param>
        /// <returns>自分を編集できるフィールドがあるアイテム。</returns>
        public IList<LayoutItemField> GetDataSourceFields(IList<LayoutItemField> allFields, IList<LayoutItemField> referencedFields) {
			// Expands the direct sources depth first. Each direct source not yet visited is added
			// to the result and to the visited list, and its own sources are merged in without
			// duplicates. Example: A refers to B, B to C, and C back to A. Calling on A starts
			// with visited [A] and adds B, then C. C's source A is already visited, so the result
			// is [B, C] and the recursion ends.
			IList<LayoutItemField> fields = GetDataSourceDirectFields(allFields);
			List<LayoutItemField> resultFields = new List<LayoutItemField>();
			foreach (LayoutItemField field in fields) {
				// The visited list is shared across the whole recursion and grows as it goes, so
				// each field is expanded at most once. A field skipped here was already added by
				// the branch that visited it first, and that branch's result is merged upward into
				// the top-level call.
				if (!referencedFields.Contains(field)) {
					resultFields.Add(field);
	                referencedFields.Add(field);
					IList<LayoutItemField> referenceFields = field.GetDataSourceFields(allFields, referencedFields);
					foreach (LayoutItemField referenceField in referenceFields) {
						if (!resultFields.Contains(referenceField)) {
							resultFields.Add(referenceField);
						}
					}
				}
			}
			return resultFields;
		}

        /// <summary>他のフィールドからフィールド編集ボックスで内容を編集できるフィールドを取得します。</summary>
        /// <returns>他のフィールドからフィールド編集ボックスで内容を編集できるフィールド。</returns>
        public IList<LayoutItemField> GetDataDestinationDirectFields() {
            // Without a finder an empty list is used, so the result is empty.
            IList<LayoutItemField> allFields;
            LayoutItemFinder finder = this.LayoutFinder;
            if (finder == null) {
                allFields = new List<LayoutItemField>();
            } else {
                allFields = finder.AllFields;
            }
            IList<LayoutItemField> result = GetDataDestinationDirectFields(allFields);
            return result;
        }
        
        /// <summary>データの送り先のフィールドを返します。(直接参照のみ)</summary>
        /// <param name="allFields">全フィールド。</param>
        /// <returns>データの送り先のフィールド。</returns>
        public IList<LayoutItemField> GetDataDestinationDirectFields(IList<LayoutItemField> allFields) {
            // Builds the reverse of GetDataSourceDirectFields. It asks every other field for its
            // direct sources and keeps those that list this item. Only direct links are found, and
            // each call scans all fields once.
            List<LayoutItemField> result = new List<LayoutItemField>();
            foreach (LayoutItemField testingField in allFields) {
                if (object.ReferenceEquals(testingField, this)) {
                    continue;
                }

                IList<LayoutItemField> dataSourceFields = testingField.GetDataSourceDirectFields(allFields);
                if (dataSourceFields.Contains(this)) {
                    result.Add(testingField);
                }
            }
            return result;
        }

        /// <summary>自分を編集できるフィールドがあるアイテムを取得します。</summary>
        /// <param name="allFields">すべてのフィールド。</param>
        /// <returns>自分を参照しているフィールドがあるアイテム。</returns>
        protected virtual IList<LayoutItemField> GetDataSourceDirectFields(IList<LayoutItemField> allFields) {
			// Collects the fields whose data flows straight into this one, with no duplicates. For
			// Joined items, each enabled join entry of type Input, FieldCopy or
			// FieldCopyUserDefinition contributes. A user-defined calculation contributes every
			// field named by a VARIABLE operator, and any other entry contributes its positional
			// join field. Reference items contribute their reference field. Date-time items also
			// add their upper and lower limit reference fields.
			List<LayoutItemField> resultFields = new List<LayoutItemField>();
			switch (DataType) {
			case DataTypes.Joined:
				int joinLength = this.Join.Length;
				bool[] joinEnables = this.JoinEnabled;
				JoinTypes[] joinTypes = this.JoinType;
				EditTypes[] editTypes = this.JoinFieldCopyEditType;
				LayoutFileItemCalculateSettings[] calcSettings = this.JoinFieldCopyCalculateSettings;
				// GetJoinField returns one entry per join number; null entries are skipped below.
				LayoutItemField[] joinFields = GetJoinField(allFields);
				for (int joinNo = 0; joinNo < joinLength; joinNo++) {
					if (!joinEnables[joinNo]) {
						continue;
					}
                    switch (joinTypes[joinNo]) {
                    case JoinTypes.Input:
                    case JoinTypes.FieldCopy:
                    case JoinTypes.FieldCopyUserDefinition:
                        break;
                    default:
                        continue;
                    }
                    if (joinTypes[joinNo] == JoinTypes.FieldCopyUserDefinition && editTypes[joinNo] == EditTypes.Calculation) {
                        foreach (LayoutFileItemCalculateOperator op in calcSettings[joinNo].CalculateOperators) {
                            if (op.TokenClass == TokenClasses.VARIABLE) {
                                LayoutItemField joinField = null;
                                string fieldName = op.FieldName;
                                // A saved field name is turned into a display name when a finder
                                // exists, then matched against Name. The first matching field is
                                // taken. A scan data set field is accepted only when
                                // IsAvailableReferre is true; if the first match is unavailable,
                                // the search stops with no field.
                                if (!string.IsNullOrEmpty(fieldName) && (allFields != null)) {
                                    if (this.LayoutFinder != null) {
                                        fieldName = ConvertReferenceFieldNameFromFileToDisplay(fieldName, this.LayoutFinder, allFields);
                                    }
                                    foreach (LayoutItemField testingField in allFields) {
                                        if (fieldName == testingField.Name) {
                                            if (testingField is LayoutItemScanDataSetField) {
                                                if (!(testingField as LayoutItemScanDataSetField).IsAvailableReferre) {
                                                    break;
                                                }
                                                joinField = testingField;
                                                break;
                                            }
                                            joinField = testingField;
                                            break;
                                        }
                                    }
                                }
                                if (joinField != null) {
                                    bool contained = resultFields.Contains(joinField);
                                    if (!contained) {
                                        resultFields.Add(joinField);
                                    }
                                }
                            }
                        }
                    } else {
                        LayoutItemField field = joinFields[joinNo];
                        if (field != null) {
                            bool contained = resultFields.Contains(field);
                            if (!contained) {
                                resultFields.Add(field);
                            }
					    }
                    }
				}
				break;
			case DataTypes.Reference:
				LayoutItemField referenceField = GetReferenceField(allFields);
				if (referenceField != null) {
					// A split result is replaced by its parent, looked up again by name through
					// LayoutFinder, so the item added is the one the finder holds. This path needs
					// LayoutFinder to be non-null.
					if (referenceField is LayoutItemSplitResult) {
						referenceField = ((LayoutItemSplitResult)referenceField).Parent;
						referenceField = LayoutFinder.GetLayoutItem(referenceField.Name) as LayoutItemField;
					}
					bool contained = resultFields.Contains(referenceField);
					if (!contained) {
						resultFields.Add(referenceField);
					}
				}
				break;
			}

            // A limit reference field counts as a source only when that limit is switched on and
            // its type is Reference.
            if (this is LayoutItemDateTime) {
                if (((LayoutItemDateTime)this).AddValueInputRangeUpperLimit && ((LayoutItemDateTime)this).AddValueInputRangeUpperLimitType == DateTimeAddValueInputRangeTypes.Reference) {
                    LayoutItemField field = ((LayoutItemDateTime)this).AddValueUpperLimitReferenceField;
                    if (field != null) {
                        bool contained = resultFields.Contains(field);
                        if (!contained) {
                            resultFields.Add(field);
                        }
                    }
                }
                if (((LayoutItemDateTime)this).AddValueInputRangeLowerLimit && ((LayoutItemDateTime)this).AddValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Reference) {
                    LayoutItemField field = ((LayoutItemDateTime)this).AddValueLowerLimitReferenceField;
                    if (field != null) {
                        bool contained = resultFields.Contains(field);
                        if (!contained) {
                            resultFields.Add(field);
                        }
                    }
                }
            }
            return resultFields;
		}

		/// <summary>参照フィールドの名前を変更します。</summary>
		/// <param name="oldValue">変更前のフィールド名。</param>
		/// <param name="newValue">変更後のフィールド名。</param>
		/// <returns>参照しているフィールドが存在する場合はtrue、存在しなかった場合はfalse。</returns>
		public override bool ChangeReferenceFieldName(string oldValue, string newValue) {
			// All changes share one undo transaction. It is committed in the finally block, so it
			// is also closed when a step throws.
			LayoutUndoTransaction transaction = StartTransaction();			
			try {
				bool result = base.ChangeReferenceFieldName(oldValue, newValue);

				// Join field names and the item's ReferenceFieldName are changed through
				// SetFieldValue, so each change is recorded in the transaction. The result becomes
				// true if the base call or any name here matched oldValue.
				foreach (LayoutFileItemJoin join in Join) {
					if (join.FieldName == oldValue) {
						SetFieldValue(transaction, join, "FieldName", newValue);
						result = true;
					}
				}

				LayoutFileItemField field = (LayoutFileItemField)mLayoutFileItem;
				if (field.ReferenceFieldName == oldValue) {
					SetFieldValue(transaction, mLayoutFileItem, "ReferenceFieldName", newValue);
					result = true;
				}
                
				return result;
			} finally {
				CommitTransaction(transaction);
			}
		}

		/// <summary>参照フィールドに設定できるアイテムを取得します。</summary>
		/// <param name="fieldReferenceType">参照タイプ。</param>
		/// <returns>参照フィールドに設定できるアイテム。</returns>
        public IList<LayoutItemField> GetAllowedReferenceFields(FieldReferenceTypes fieldReferenceType) {
			// Candidates come from AllFieldsForUserItemsSort, and that same list is used for the
			// circular-reference check. Only Allowed results are kept, so fields judged NotAllowed
			// or CircularReference are both left out. Without a finder the list is empty.
			List<LayoutItemField> result = new List<LayoutItemField>();
			LayoutItemFinder finder = this.LayoutFinder;
			if (finder != null) {
                IList<LayoutItemField> fields = finder.AllFieldsForUserItemsSort;
				foreach (LayoutItemField field in fields) {
                    if (field != null) {
                        ReferenceFieldAllowedTypes allowed = this.IsAllowedReferenceField(field, fieldReferenceType, fields);
                        if (allowed == ReferenceFieldAllowedTypes.Allowed) {
                            result.Add(field);
                        }
                    }
				}
			}
			return result;
		}

		/// <summary>フィールドを参照できるかどうかを判定します。</summary>
		/// <param name="referenceField">参照フィールド。</param>
		/// <param name="fieldReferenceType">参照タイプ。</param>
		/// <returns>参照できる場合はtrue、できない場合はfalse。</returns>
		public ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField, FieldReferenceTypes fieldReferenceType) {
            // Without a finder an empty field list is used, so the later circular-reference check
            // finds no sources.
            IList<LayoutItemField> allFields;
            LayoutItemFinder finder = this.LayoutFinder;
            if (finder == null) {
                allFields = new List<LayoutItemField>();
            } else {
                allFields = finder.AllFields;
            }
            ReferenceFieldAllowedTypes result = this.IsAllowedReferenceField(referenceField, fieldReferenceType, allFields);
            return result;
        }

        /// <summary>フィールドを参照できるかどうかを判定します。</summary>
        /// <param name="referenceField">参照フィールド。</param>
        /// <param name="fieldReferenceType">参照タイプ。</param>
        /// <param name="allFields">参照できるフィールドのリスト。</param>
        /// <returns>参照できる場合はtrue、できない場合はfalse。</returns>
        public virtual ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField, FieldReferenceTypes fieldReferenceType, IList<LayoutItemField> allFields) {
			// Starts as Allowed and runs a series of checks. Each check can only lower the result
			// to NotAllowed or CircularReference, and most are skipped once the result is no
			// longer Allowed. The checks run in this order: self reference, the search barcode
			// rule, special field kinds, non-input content, font embedding, ExChar, circular
			// references and sequences, and finally real-time label matching.
			ReferenceFieldAllowedTypes allowed = ReferenceFieldAllowedTypes.Allowed;
			// Read from this item before referenceField may be replaced by a parent below.
			bool isSequenceDuplicatelyReferenceProhibited = this.TableConversion;

			if ((allowed == ReferenceFieldAllowedTypes.Allowed) && (referenceField == this)) {
				allowed = ReferenceFieldAllowedTypes.NotAllowed;
			}

            // Price calculation results, table inputs and split results are replaced by their
            // parent, so every later check looks at the parent. Only the split result case checks
            // again whether that parent is this item.
            if (referenceField is LayoutItemPriceCalcResult) {
                referenceField = ((LayoutItemPriceCalcResult)referenceField).Parent;
            } else if (referenceField is LayoutItemTableInput) {
                referenceField = ((LayoutItemTableInput)referenceField).Parent;
            } else if (referenceField is LayoutItemSplitResult) {
				referenceField = ((LayoutItemSplitResult)referenceField).Parent;
				if ((allowed == ReferenceFieldAllowedTypes.Allowed) && (referenceField == this)) {
					allowed = ReferenceFieldAllowedTypes.NotAllowed;
				}
			}

            // A search barcode may refer to any join field. Otherwise it may only refer to a Text
            // data type field of one of the listed classes that does not use table conversion.
            // Every other data type is rejected.
            if ((allowed == ReferenceFieldAllowedTypes.Allowed) && this.IsSearchBarcode && !(referenceField is LayoutItemJoinField)) {
				switch (referenceField.DataType) {
				case DataTypes.Text:
					if (((referenceField is LayoutItemText) == false)
						&& ((referenceField is LayoutItemBarcode) == false)
						&& ((referenceField is LayoutItemPrice) == false)
                        && ((referenceField is LayoutItemPriceCalcResult) == false)
                        && ((referenceField is LayoutItemSplitResult) == false)) {
						allowed = ReferenceFieldAllowedTypes.NotAllowed;
					}
					if (allowed == ReferenceFieldAllowedTypes.Allowed) {
						if (referenceField.TableConversion) {
							allowed = ReferenceFieldAllowedTypes.NotAllowed;
						}
					}
					break;
				default:
					allowed = ReferenceFieldAllowedTypes.NotAllowed;
					break;
				}
			}

			InputDeviceInfo inputDeviceInfo;
			if (allowed == ReferenceFieldAllowedTypes.Allowed) {
				// Join inputs, barcode OCR items and base dates are always rejected. Other special
				// fields depend on device capabilities from InputDeviceInfo, and a null
				// InputDeviceInfo counts as not available.
				if (referenceField is LayoutItemSpecialField) {
					if (referenceField is LayoutItemJoinInput) {
						allowed = ReferenceFieldAllowedTypes.NotAllowed;
					} else if (referenceField is LayoutItemBarcodeOcr) {
						allowed = ReferenceFieldAllowedTypes.NotAllowed;
					} else if (referenceField is LayoutItemDateTimeAdditionalValue) {
						inputDeviceInfo = this.InputDeviceInfo;
						bool isAvailableAdditionalValueReference = inputDeviceInfo == null ? false : inputDeviceInfo.DateTimeItemInfo.IsAvailableAdditionalValueReference;
						if (!(isAvailableAdditionalValueReference)) {
							allowed = ReferenceFieldAllowedTypes.NotAllowed;
						}
                        // A date-time additional value whose parent holds real-time data must
                        // share both the head and tail label item with this item. This runs even
                        // after the capability check has rejected it, and can only set NotAllowed
                        // again.
                        if ((referenceField as LayoutItemDateTimeAdditionalValue).Parent.RealTimeData) {
                            if (this.HeadLabelItem != (referenceField as LayoutItemDateTimeAdditionalValue).Parent.HeadLabelItem) {
                                allowed = ReferenceFieldAllowedTypes.NotAllowed;
                            } else if (this.TailLabelItem != (referenceField as LayoutItemDateTimeAdditionalValue).Parent.TailLabelItem) {
                                allowed = ReferenceFieldAllowedTypes.NotAllowed;
                            } 
						}
					} else if (referenceField is LayoutItemDateTimePart) {
						if (((LayoutItemDateTimePart)referenceField).DateTimePartType == LayoutItemDateTimePart.DateTimePartTypes.DayOfWeekInNumber) {
							inputDeviceInfo = this.InputDeviceInfo;
							bool isAvailableDayOfWeekInNumber = inputDeviceInfo == null ? false : inputDeviceInfo.DateTimeItemInfo.IsAvailableDayOfWeekInNumber;
							if (!(isAvailableDayOfWeekInNumber)) {
								allowed = ReferenceFieldAllowedTypes.NotAllowed;
							}
						}
                        if ((referenceField as LayoutItemDateTimePart).Parent.RealTimeData) {
                            if (this.HeadLabelItem != (referenceField as LayoutItemDateTimePart).Parent.HeadLabelItem) {
                                allowed = ReferenceFieldAllowedTypes.NotAllowed;
                            } else if (this.TailLabelItem != (referenceField as LayoutItemDateTimePart).Parent.TailLabelItem) {
                                allowed = ReferenceFieldAllowedTypes.NotAllowed;
                            }
                        }
					} else if ((referenceField is LayoutItemLayoutNo) || (referenceField is LayoutItemLayoutName)) {
						// Layout number and name fields are rejected on preset layouts. Preset
						// number and name fields need both a preset layout and printer number
						// support.
						bool isPresetLayout = this.LayoutFinder == null ? false : this.LayoutFinder.IsPresetLayout;
						if (isPresetLayout) {
							allowed = ReferenceFieldAllowedTypes.NotAllowed;
						}
					} else if ((referenceField is LayoutItemPresetNo) || (referenceField is LayoutItemPresetName)) {
						bool isPresetLayout = this.LayoutFinder == null ? false : this.LayoutFinder.IsPresetLayout;
						inputDeviceInfo = this.InputDeviceInfo;
						bool isAvailablePrinterNo = inputDeviceInfo == null ? false : inputDeviceInfo.IsAvailablePrinterNo;
						if (!(isPresetLayout && isAvailablePrinterNo)) {
							allowed = ReferenceFieldAllowedTypes.NotAllowed;
						}
					} else if (referenceField is LayoutItemPrinterNo) {
						inputDeviceInfo = this.InputDeviceInfo;
						bool isAvailablePrinterNo = inputDeviceInfo == null ? false : inputDeviceInfo.IsAvailablePrinterNo;
						if (!(isAvailablePrinterNo)) {
							allowed = ReferenceFieldAllowedTypes.NotAllowed;
						}
					} else if (referenceField is LayoutItemBaseDate) {
						allowed = ReferenceFieldAllowedTypes.NotAllowed;
					} else if (referenceField is LayoutItemScanDataSetField) {
						inputDeviceInfo = this.InputDeviceInfo;
						// A scan data set field needs device info to be present and
						// IsAvailableReferre to be true.
						bool available = inputDeviceInfo == null ? false : ((LayoutItemScanDataSetField)referenceField).IsAvailableReferre;
						if (!(available)) {
							allowed = ReferenceFieldAllowedTypes.NotAllowed;
						}
					}
				} else if (!(referenceField.IsInputFieldItem)) {
					bool isReferable = ((referenceField as LayoutItemText) == null ? false : ((LayoutItemText)referenceField).PrintableOnlyWhenDump) ? false : true;
					if (isReferable) {
						switch (fieldReferenceType) {
						case FieldReferenceTypes.Join:
							switch (referenceField.DataType) {
							case DataTypes.Text:
								isReferable = !string.IsNullOrEmpty(referenceField.Text);
								break;
							case DataTypes.BinaryData:
								// A null BinaryData is treated as empty, which makes it not
								// referable.
								byte[] binaryData = referenceField.BinaryData ?? new byte[0];
								isReferable = (binaryData.Length > 0) && (referenceField is LayoutItemJoinField);
								break;
							default:
								isReferable = false;
								break;
							}
							break;
						case FieldReferenceTypes.Reference:
							switch (referenceField.DataType) {
							case DataTypes.Text:
							case DataTypes.Input:
							case DataTypes.Joined:
								isReferable = true;
								break;
							default:
								isReferable = false;
								break;
							}
							break;
						default:
							isReferable = false;
							break;
						}
					}
                    if (!isReferable) {
                        allowed = ReferenceFieldAllowedTypes.NotAllowed;
                    }
                }
			}

            // When font embedding is on, a text field can only be referenced if it uses a printer
            // font. A null Settings counts as no embedding.
            if ((allowed == ReferenceFieldAllowedTypes.Allowed) && (referenceField is LayoutItemText)) {
				bool formatFontOverrideReferenceField = referenceField.FontType == FontTypes.PrinterFont;
				bool printerDataEmbedding = Settings == null ? false : Settings.FontEmbedding;
				if (!formatFontOverrideReferenceField) {
					if (printerDataEmbedding) {
						allowed = ReferenceFieldAllowedTypes.NotAllowed;
					}
				}
			}

			// A field that contains ExChar data is rejected unless this item has ExChar enabled.
			if ((allowed == ReferenceFieldAllowedTypes.Allowed) && (!IsEnabledDataTypeExChar && referenceField.IsIncludeExChar)) {
				allowed = ReferenceFieldAllowedTypes.NotAllowed;
			}

            if ((allowed == ReferenceFieldAllowedTypes.Allowed) && (referenceField is LayoutItemSequence) && (this.IsEnabledPrinterFont) && (this.FontType == FontTypes.PrinterFont)) {
                PrinterFontFamilyInfo pFamilyInfo = null; {
                    PrinterFontInfo pInfo = null;
                    PrinterInfo info = this.PrinterInfo;
                    if (info != null) {
                        pInfo = info.GetFont(this.PrinterFontNo);
                    }
                    if (pInfo != null) {
                        pFamilyInfo = pInfo.FontFamily;
                    }
                }
                if (pFamilyInfo != null) {
                    PrinterInfos.PrinterFontType type = pFamilyInfo.Type;
                }
            }

            if (allowed == ReferenceFieldAllowedTypes.Allowed) {
                // These are the candidate's indirect sources, not including the candidate itself.
                // If this item is among them, choosing it would close a loop. Example: this is A
                // and candidate B takes data from A, so B's sources are [A] and the result is
                // CircularReference.
                IList<LayoutItemField> referencedFields = referenceField.GetDataSourceFields(allFields);
                if ((allowed == ReferenceFieldAllowedTypes.Allowed) && referencedFields.Contains(this)) {
                    allowed = ReferenceFieldAllowedTypes.CircularReference;
                }
                if (allowed == ReferenceFieldAllowedTypes.Allowed) {
                    inputDeviceInfo = this.InputDeviceInfo;
                    // The candidate is rejected when any of its indirect sources is a sequence
                    // field. This check applies when table conversion is on. It also applies when
                    // three things hold together: the type is not Reference, the advanced-sequence
                    // rule does not exempt a barcode OCR item, and it does not exempt a join field
                    // candidate. Example: without advanced sequence numbers, a Join candidate fed
                    // by a sequence field is rejected.
                    bool isAdvancedSequenceNumber = inputDeviceInfo == null ? false : inputDeviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber;
                    bool isUnusableSequenceField = isAdvancedSequenceNumber && (this is LayoutItemBarcodeOcr);
                    bool isSequenceDuplicateProhibit = isAdvancedSequenceNumber && (referenceField is LayoutItemJoinField);
                    if ((!isUnusableSequenceField && !isSequenceDuplicateProhibit && (fieldReferenceType != FieldReferenceTypes.Reference))
                            || (isSequenceDuplicatelyReferenceProhibited)) {
                        foreach (LayoutItemField testingField in referencedFields) {
                            if (testingField is LayoutItemSequence) {
                                allowed = ReferenceFieldAllowedTypes.NotAllowed;
                                break;
                            }
                        }
                    }
                }

                // With table conversion on, a sequence field cannot be referenced directly either.
                if ((allowed == ReferenceFieldAllowedTypes.Allowed) && (referenceField is LayoutItemSequence) && (isSequenceDuplicatelyReferenceProhibited)) {
                    allowed = ReferenceFieldAllowedTypes.NotAllowed;
                }

                // Command fields are never allowed as a reference.
                if (allowed == ReferenceFieldAllowedTypes.Allowed && (referenceField is LayoutItemCommandField)) {
                    allowed = ReferenceFieldAllowedTypes.NotAllowed;
                }
            }
            
			if (allowed == ReferenceFieldAllowedTypes.Allowed) {
				bool isReferenceRealTimeField = false;
				// A real-time date-time field, a sequence field, or a field that includes a
				// real-time or sequence item is treated as real-time. An InvalidOperationException
				// raised while evaluating these properties is reported as CircularReference, and
				// the label check below is then skipped.
				try {
					if (referenceField is LayoutItemDateTime && ((LayoutItemDateTime)referenceField).RealTimeData) {
						isReferenceRealTimeField = true;
					} else if (referenceField is LayoutItemSequence) {
						isReferenceRealTimeField = true;
					} else if (referenceField.IsIncludeRealTimeItem) {
						isReferenceRealTimeField = true;
                    } else if (referenceField.IsIncludeSequenceItem) {
                        isReferenceRealTimeField = true;
                    }
				} catch (InvalidOperationException) {
					allowed = ReferenceFieldAllowedTypes.CircularReference;
				}

                // A real-time reference must share both the head and tail label item with this
                // item. A date-time part is compared through its parent's label items.
                if (isReferenceRealTimeField) {
                    if (referenceField is LayoutItemDateTimePart) {
                        if (this.HeadLabelItem != (referenceField as LayoutItemDateTimePart).Parent.HeadLabelItem) {
                            allowed = ReferenceFieldAllowedTypes.NotAllowed;
                        } else if (this.TailLabelItem != (referenceField as LayoutItemDateTimePart).Parent.TailLabelItem) {
                            allowed = ReferenceFieldAllowedTypes.NotAllowed;
                        }
                    } else if (this.HeadLabelItem != referenceField.HeadLabelItem) {
                        allowed = ReferenceFieldAllowedTypes.NotAllowed;
                    } else if (this.TailLabelItem != referenceField.TailLabelItem) {
                        allowed = ReferenceFieldAllowedTypes.NotAllowed;
                    }
                }
			}

			return allowed;
		}

		/// <summary>コード型パターン名を変更します。</summary>
		/// <param name="oldValue">変更前コード型パターン名。</param>
		/// <param name="newValue">変更後コード型パターン名。</param>
		/// <returns>変更が発生した場合はtrue、発生しなかった場合はfalse。</returns>
		public bool ChangePresetTableDefinitionName(string oldValue, string newValue) {
			// Writes straight to the file item without an undo transaction, unlike
			// ChangeReferenceFieldName. The result is true only when the stored name equalled
			// oldValue.
			LayoutFileItemField field = (LayoutFileItemField)mLayoutFileItem;
			if (field.PresetTableDefinitionName == oldValue) {
				field.PresetTableDefinitionName = newValue;
				return true;
			}
			return false;
		}

        /// <summary>指定フィールドの編集により、探索バーコードを持つラベルが必要となる場合はラベルを持つ状態に変更します。</summary>
        /// <param name="force">trueの場合は状態に関わらず非表示状態のラベルを表示状態にします。</param>
        protected void UpdateSearchBarcode(bool force) {
            // Starts the walk with no visited fields; the return value is discarded.
            UpdateSearchBarcode(force, null);
        }

        /// <summary>指定フィールドの編集により、探索バーコードを持つラベルが必要となる場合はラベルを持つ状態に変更します。</summary>
        /// <param name="force">trueの場合は状態に関わらず非表示状態のラベルを表示状態にします。</param>
        /// <param name="dataSourceFields">データ転送元から編集不可の場合に再度データ転送元フィールドを編集可にします。</param>
        /// <returns>装飾を変更した場合はtrue、しなかった場合はfalse。</returns>
        private bool UpdateSearchBarcode(bool force, IList<LayoutItemField> dataSourceFields) {
            // If this item is a search barcode, the owning project layout is asked to update, and
            // true is returned even when no layout is found. Otherwise the walk goes depth first
            // through the fields this item feeds, carrying dataSourceFields as the visited list,
            // and stops at the first branch that returns true. Example: A feeds B, and B feeds
            // search barcode C. The walk goes A, then B, then C, which updates the layout, and
            // true passes back up to A.
            bool refreshProperty;
            if (this.IsSearchBarcode) {
                ProjectLayout layout = null;
                LayoutItemFinder finder = this.LayoutFinder;
                if (finder != null) {
                    layout = finder.Parent;
                }
                if (layout != null) {
                    layout.UpdateSearchBarcode(force);
                }
                refreshProperty = true;
            } else {
                if (dataSourceFields == null) {
                    dataSourceFields = new List<LayoutItemField>();
                }
                // Adding this item before visiting its destinations keeps cycles between fields
                // from recursing forever.
                dataSourceFields.Add(this);
                IList<LayoutItemField> destinationFields = GetDataDestinationDirectFields();

                refreshProperty = false;
                foreach (LayoutItemField testingField in destinationFields) {
                    if (dataSourceFields.Contains(testingField)) {
                        continue;
                    }
                    refreshProperty = testingField.UpdateSearchBarcode(force, dataSourceFields);
                    if (refreshProperty) {
                        break;
                    }
                }
            }
            return refreshProperty;
        }

        /// <summary>ラベルファイルに保存するフィールド名から表示用のフィールド名に変換します。</summary>
        /// <param name="fileFieldName">表示用のフィールド名に変換したいファイル保存用フィールド名。</param>
        /// <param name="layoutFinder">フィールドを探索するためのインスタンス。(null許可)</param>
        /// <returns>変換されたファイル保存用フィールド名</returns>
        public static string ConvertReferenceFieldNameFromFileToDisplay(string fileFieldName, LayoutItemFinder layoutFinder) {
            // Only names that contain a special name are looked up. Without a finder the lookup
            // list is empty, so only the parent-layout conversion can still apply, and that step
            // is skipped as well because the parent is unknown. Other names are returned
            // unchanged.
            string result;
            if (LayoutItemSpecialField.ContainsSpecialName(fileFieldName)) {
                IList<LayoutItemField> allFields;
                if (layoutFinder == null) {
                    allFields = new List<LayoutItemField>();
                } else {
                    allFields = layoutFinder.AllFields;
                }
                result = ConvertReferenceFieldNameFromFileToDisplay(fileFieldName, layoutFinder, allFields);
            } else {
                result = fileFieldName;
            }
            return result;
        }

        /// <summary>ラベルファイルに保存するフィールド名から表示用のフィールド名に変換します。</summary>
        /// <param name="fileFieldName">変換された表示用のフィールド名。</param>
        /// <param name="layoutFinder">フィールドを探索するためのインスタンス。(null許可)</param>
        /// <param name="fields">探索対象フィールドリスト。</param>
        /// <returns>表示用フィールド名。</returns>
        public static string ConvertReferenceFieldNameFromFileToDisplay(string fileFieldName, LayoutItemFinder layoutFinder, IList<LayoutItemField> fields) {
            // A saved special name is replaced by the Name of the first special field whose
            // SpecialName equals it exactly. The result is then passed through
            // ConvertUnknownNameFromFileToDisplay whenever a parent layout is known, whether or
            // not a match was found.
            string result = fileFieldName;
            if (LayoutItemSpecialField.ContainsSpecialName(result)) {
                foreach (LayoutItemField field in fields) {
                    if (field is LayoutItemSpecialField) {
                        LayoutItemSpecialField specialField = (LayoutItemSpecialField)field;
                        if (result == specialField.SpecialName) {
                            result = specialField.Name;
                            break;
                        }
                    }
                }

                ProjectLayout parent;
                if (layoutFinder == null) {
                    parent = null;
                } else {
                    parent = layoutFinder.Parent;
                }
                if (parent != null) {
                    result = LayoutItemSpecialField.ConvertUnknownNameFromFileToDisplay(result, parent);
                }
            }
            return result;
        }

        /// <summary>表示用のフィールド名から、ラベルファイルで保存するフィールド名へ変換します。</summary>
        /// <param name="displayFieldName">表示用フィールド名。</param>
        /// <param name="layoutFinder">フィールドを探索するためのインスタンス。(null許可)</param>
        /// <returns>変換後のラベルファイルに保存するフィールド名。</returns>
        public static string ConvertReferenceFieldNameFromDisplayToFile(string displayFieldName, LayoutItemFinder layoutFinder) {
            // The display name is resolved through the finder, and the found item's FileFieldName
            // is returned. When there is no finder or no matching item, the name is returned
            // unchanged.
            LayoutItem field;
            if (layoutFinder == null) {
                field = null;
            } else {
                field = layoutFinder.GetLayoutItem(displayFieldName);
            }
            string result;
            if (field == null) {
                result = displayFieldName;
            } else {
                result = field.FileFieldName;
            }
            return result;
        }

    }
}
