/*
 * Exposes per-join settings of a print field as numbered properties that map onto the Join array:
 * the binary data of joins 11 to 30, the extended character number of joins 1 to 30, and the field
 * name of joins 1 to 20. Each numbered getter reads one element of an aggregate property that is
 * rebuilt from the Join array on every read. Each numbered setter forwards a zero-based index to a
 * shared setter method. The binary-data and character-number setters return early when the new
 * value equals the stored one. Otherwise they open a transaction, write through SetFieldValue,
 * recompute the size with SetSize and commit in a finally block. The binary-data setter also runs
 * input checks, refreshes barcode search state and shows input and warning problems in message
 * boxes instead of throwing them to the caller.
 */
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms.Design;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements {
   /// <summary>
   /// 印字フィールド。　
   /// </summary>
   /// <seealso cref="DalleTro.Elements.LayoutItem" />
   public abstract partial class LayoutItemField : LayoutItem {

      #region BasicProperty

      #region Join11BinaryData

      /// <summary>
      /// Join11 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join11 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin11BinaryData")]
      [Browsable(false)]
      public byte[] Join11BinaryData {
         // Index 10 is the eleventh join because the indexes are zero-based. The whole
         // JoinBinaryData list is rebuilt for this single read. If the Join array has fewer than
         // eleven entries, the list indexer throws ArgumentOutOfRangeException.
         get { return JoinBinaryData[10]; }
         // The wrapper keeps no state of its own. SetJoinBinaryData reads the current bytes from
         // the same join object and decides from their content whether anything changes.
         set { SetJoinBinaryData(10, value); }
      }

      #endregion

      #region Join12BinaryData

      /// <summary>
      /// Join12 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join12 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin12BinaryData")]
      [Browsable(false)]
      public byte[] Join12BinaryData {
         // A read never yields null here: a join whose BinaryData is null comes back as a
         // zero-length array from the JoinBinaryData getter.
         get { return JoinBinaryData[11]; }
         // SetJoinBinaryData reads value.Length before anything else, so assigning null fails
         // there with a NullReferenceException. Callers pass an array, possibly of length zero.
         set { SetJoinBinaryData(11, value); }
      }

      #endregion

      #region Join13BinaryData

      /// <summary>
      /// Join13 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join13 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin13BinaryData")]
      [Browsable(false)]
      public byte[] Join13BinaryData {
         // Index 12 maps to Join13. Throughout this file the index is the property number minus
         // one.
         get { return JoinBinaryData[12]; }
         // Assigning equal contents is a no-op, for example {0x01, 0x02} over a stored {0x01,
         // 0x02}. No transaction is started, no input check runs and SetSize is not called.
         set { SetJoinBinaryData(12, value); }
      }

      #endregion

      #region Join14BinaryData

      /// <summary>
      /// Join14 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join14 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin14BinaryData")]
      [Browsable(false)]
      public byte[] Join14BinaryData {
         get { return JoinBinaryData[13]; }
         set { SetJoinBinaryData(13, value); }
      }

      #endregion

      #region Join15BinaryData

      /// <summary>
      /// Join15 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join15 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin15BinaryData")]
      [Browsable(false)]
      public byte[] Join15BinaryData {
         // Like every numbered wrapper, this reads a single element but pays for building the full
         // list of join byte arrays on each access.
         get { return JoinBinaryData[14]; }
         // A size change shows up at once after a real change, because SetJoinBinaryData calls
         // SetSize inside the same transaction as the value write.
         set { SetJoinBinaryData(14, value); }
      }

      #endregion

      #region Join16BinaryData

      /// <summary>
      /// Join16 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join16 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin16BinaryData")]
      [Browsable(false)]
      public byte[] Join16BinaryData {
         // Index 15 maps to Join16. The list entry at that position is the join's BinaryData, or a
         // fresh zero-length array when that is null.
         get { return JoinBinaryData[15]; }
         // An empty array assigned here over non-empty data counts as a change. It is stored, and
         // the empty-data dialog may follow.
         set { SetJoinBinaryData(15, value); }
      }

      #endregion

      #region Join17BinaryData

      /// <summary>
      /// Join17 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join17 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin17BinaryData")]
      [Browsable(false)]
      public byte[] Join17BinaryData {
         get { return JoinBinaryData[16]; }
         set { SetJoinBinaryData(16, value); }
      }

      #endregion

      #region Join18BinaryData

      /// <summary>
      /// Join18 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join18 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin18BinaryData")]
      [Browsable(false)]
      public byte[] Join18BinaryData {
         get { return JoinBinaryData[17]; }
         set { SetJoinBinaryData(17, value); }
      }

      #endregion

      #region Join19BinaryData

      /// <summary>
      /// Join19 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join19 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin19BinaryData")]
      [Browsable(false)]
      public byte[] Join19BinaryData {
         get { return JoinBinaryData[18]; }
         set { SetJoinBinaryData(18, value); }
      }

      #endregion

      #region Join20BinaryData

      /// <summary>
      /// Join20 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join20 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin20BinaryData")]
      [Browsable(false)]
      public byte[] Join20BinaryData {
         // Index 19 maps to Join20.
         get { return JoinBinaryData[19]; }
         // Assigning byte[0] over a stored null does nothing. Both count as length zero in the
         // equality test, so no transaction or dialog follows.
         set { SetJoinBinaryData(19, value); }
      }

      #endregion

      #region Join21BinaryData

      /// <summary>
      /// Join21 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join21 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin21BinaryData")]
      [Browsable(false)]
      public byte[] Join21BinaryData {
         get { return JoinBinaryData[20]; }
         set { SetJoinBinaryData(20, value); }
      }

      #endregion

      #region Join22BinaryData

      /// <summary>
      /// Join22 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join22 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin22BinaryData")]
      [Browsable(false)]
      public byte[] Join22BinaryData {
         get { return JoinBinaryData[21]; }
         set { SetJoinBinaryData(21, value); }
      }

      #endregion

      #region Join23BinaryData
      /// <summary>
      /// Join23 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join23 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin23BinaryData")]
      [Browsable(false)]
      public byte[] Join23BinaryData {
         // Browsable(false) hides this property from the property grid. Readable hex text for the
         // same bytes comes from JoinBinaryDataString.
         get { return JoinBinaryData[22]; }
         // The property name passed to the input check is not taken from this wrapper.
         // SetJoinBinaryData rebuilds it from the index through GetJoinPropertyName.
         set { SetJoinBinaryData(22, value); }
      }
      #endregion

      #region Join24BinaryData
      /// <summary>
      /// Join24 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join24 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin24BinaryData")]
      [Browsable(false)]
      public byte[] Join24BinaryData {
         get { return JoinBinaryData[23]; }
         set { SetJoinBinaryData(23, value); }
      }
      #endregion

      #region Join25BinaryData
      /// <summary>
      /// Join25 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join25 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin25BinaryData")]
      [Browsable(false)]
      public byte[] Join25BinaryData {
         get { return JoinBinaryData[24]; }
         set { SetJoinBinaryData(24, value); }
      }
      #endregion

      #region Join26BinaryData
      /// <summary>
      /// Join26 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join26 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin26BinaryData")]
      [Browsable(false)]
      public byte[] Join26BinaryData {
         // Index 25 maps to Join26.
         get { return JoinBinaryData[25]; }
         // An exception other than the handled types leaves the setter, and the property
         // assignment fails with it.
         set { SetJoinBinaryData(25, value); }
      }
      #endregion

      #region Join27BinaryData
      /// <summary>
      /// Join27 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join27 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin27BinaryData")]
      [Browsable(false)]
      public byte[] Join27BinaryData {
         get { return JoinBinaryData[26]; }
         set { SetJoinBinaryData(26, value); }
      }
      #endregion

      #region Join28BinaryData
      /// <summary>
      /// Join28 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join28 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin28BinaryData")]
      [Browsable(false)]
      public byte[] Join28BinaryData {
         get { return JoinBinaryData[27]; }
         set { SetJoinBinaryData(27, value); }
      }
      #endregion

      #region Join29BinaryData
      /// <summary>
      /// Join29 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join29 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin29BinaryData")]
      [Browsable(false)]
      public byte[] Join29BinaryData {
         get { return JoinBinaryData[28]; }
         set { SetJoinBinaryData(28, value); }
      }
      #endregion

      #region Join30BinaryData
      /// <summary>
      /// Join30 BinaryDataを取得または設定する。
      /// </summary>
      /// <value>
      /// Join30 BinaryData。
      /// </value>
      [LocalizedDisplayName("DisplayNameFieldJoin30BinaryData")]
      [Browsable(false)]
      public byte[] Join30BinaryData {
         // Join30BinaryData is the highest numbered binary-data wrapper here and reads index 29.
         get { return JoinBinaryData[29]; }
         // Like the other wrappers, this only supplies the index. All comparison, validation and
         // transaction handling happen in SetJoinBinaryData.
         set { SetJoinBinaryData(29, value); }
      }
      #endregion

      /// <summary>
      /// Joinごとのバイナリを取得する。
      /// </summary>
      /// <value>
      /// Joinごとのバイナリのリスト。
      /// </value>
      [Browsable(false)]
      public System.Collections.Generic.IList<byte[]> JoinBinaryData {
         // Builds a new list on each read, with one entry per join in Join array order, so the
         // count equals Join.Length. Replacing an entry in the returned list does not reach the
         // joins; changes go through SetJoinBinaryData.
         get {
            var joins = this.Join;
            var jointypes = this.JoinType;
            int length = joins.Length;
            var result = new System.Collections.Generic.List<byte[]>();
            for (int i = 0; i < length; i++) {
               var join = joins[i];
               var ret = join.BinaryData;
               // A null BinaryData becomes a zero-length array. Consumers such as
               // JoinBinaryDataString and the numbered getters can then iterate and take Length
               // without null checks.
               if (ret == null) {
                  ret = new byte[0];
               }
               // Entries are added in index order, so list position i always corresponds to
               // Join[i].
               result.Add(ret);
            }
            return result;
         }
      }
      [Browsable(false)]
      public string[] JoinBinaryDataString {
         // Turns each join's bytes into uppercase hexadecimal text with two digits per byte. For
         // example, {0x0A, 0xFF} becomes "0AFF". The result array has one string per entry in
         // JoinBinaryData.
         get {
            var result = this.JoinBinaryData;
            // The array is sized from the list count, so a zero-length Join array yields a
            // zero-length string array.
            var strItems = new string[result.Count];
            for (int i = 0; i < strItems.Length; i++) {
               var bytes = result[i];
               var sb = new StringBuilder();
               foreach (byte b in bytes) {
                  // The X2 format with invariant culture pads every byte to two characters, so
                  // 0x05 becomes "05". Each string is exactly twice as long as its byte array, and
                  // a zero-length array yields a string of length zero.
                  var s = b.ToString("X2", CultureInfo.InvariantCulture);
                  sb.Append(s);
               }
               strItems[i] = sb.ToString();
            }
            return strItems;
         }
      }

      #region WrappingMethodJoinXExBinaryData

      /// <summary>
      /// Joinの拡張バイナリを設定する。
      /// </summary>
      public void SetJoinBinaryData(int index, byte[] value) {

         // Equality is decided by content. Stored null counts as an empty array, the lengths are
         // compared first, then the bytes one by one until the first difference. Example: stored
         // {0x41, 0x42} and new {0x41, 0x43} have equal length but differ at position 1, so
         // bEqualValue ends false.
         bool bEqualValue;
         // The index must be valid for the Join array. An out-of-range index throws here, before
         // any state changes.
         var join = this.Join[index];
         var oldValue = join.BinaryData ?? new byte[0];
         // A length mismatch settles inequality without scanning bytes. For example, three stored
         // bytes against two new bytes go straight to the else branch.
         if (oldValue.Length == value.Length) {
            bEqualValue = true;
            for (int i = 0; i < value.Length; i++) {
               if (oldValue[i] != value[i]) {
                  bEqualValue = false;
                  break;
               }
            }
         } else {
            bEqualValue = false;
         }

         // Everything below runs only for a real content change. Repeated assignments of the same
         // bytes leave the model untouched and skip the empty-data message.
         if (!bEqualValue) {
            // The descriptor is looked up by a name built from GetJoinPropertyName(index) plus
            // "BinaryData". It is passed to the input check and later to GetParameterName for the
            // empty-data message.
            var propName = GetJoinPropertyName(index) + "BinaryData";
            var pd = TypeDescriptorUtility.GetProperty(this, propName, false);
            // The transaction is opened before validation, so the value write, the barcode update
            // and the size update are all grouped inside it.
            var transaction = StartTransaction();
            try {
               try {
                  // A CharNotInRangePrinterFontException from the check only produces an
                  // exclamation dialog. Execution then continues and the value is still written.
                  // Other exception types from the check leave the method before SetFieldValue
                  // runs.
                  PropertyInputCheck.CheckInputJoinBinaryData(index, value, this, join, pd);
               } catch (CharNotInRangePrinterFontException ex) {
                  System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
               }

               // The write goes through SetFieldValue with the open transaction rather than
               // assigning join.BinaryData directly. This ties the change to the transaction that
               // is later committed or rolled back.
               SetFieldValue(transaction, join, "BinaryData", value);
               try {
                  // Runs after the new bytes are written, so the barcode search update sees the
                  // new data.
                  UpdateSearchBarcode(false);
               } catch (WarningException ex) {
                  // A WarningException is shown as an exclamation dialog and not rethrown.
                  // Execution continues to SetSize as if the update had succeeded.
                  System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
               } catch {
                  // Any other exception rolls the transaction back and is rethrown to the caller,
                  // so SetSize is skipped for that failure.
                  RollbackTransaction(transaction);
                  throw;
               }
               // SetSize runs last inside the try block, after the data and barcode state are
               // updated, so the computed size reflects the new bytes.
               SetSize();

            } finally {
               // Committing in the finally block closes the transaction whether the try block
               // completes or throws.
               CommitTransaction(transaction);
            }

            // setterでExceptionできないので、ダイアログを表示する。
            if (this.DataType == DataTypes.Joined
               && this.JoinEnabled[index]
               && this.JoinType[index] == JoinTypes.BinaryData
               && value.Length <= 0
            ) {
               // This message appears only after commit. It requires the Joined data type, an
               // enabled join at this index, a join type of BinaryData and a zero-length new
               // value, and the empty value has already been stored by then. Example: stored
               // {0x31} and new byte[0] differ in length, so the change is committed and then this
               // dialog appears.
               var paramName = PropertyInputCheck.GetParameterName(pd);
               // The error template is filled with the parameter name taken from the descriptor,
               // formatted with invariant culture.
               var errorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, paramName);
               System.Windows.Forms.MessageBox.Show(errorMessage, LibraryConfiguration.Default.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }

         }

      }

      /// <summary>
      /// Accepts text instead of bytes and converts it through CheckInputBinaryDataString. The
      /// rules for parsing the string are set by that check method, not here.
      /// </summary>
      public void SetJoinBinaryDataString(int index, string value) {
         var propName = GetJoinPropertyName(index) + "BinaryData";
         // The descriptor lookup matches the one in SetJoinBinaryData, so the conversion check
         // refers to the same numbered property.
         var pd = TypeDescriptorUtility.GetProperty(this, propName, false);
         var bytes = PropertyInputCheck.CheckInputBinaryDataString(value, this, pd);
         // Delegating after conversion means comparison, transaction, input check, barcode update
         // and dialogs all match direct byte assignment. If the conversion throws, nothing is
         // stored.
         SetJoinBinaryData(index, bytes);

      }

      #endregion

      #endregion

      #region WrappingMethodJoinXExCharNoProperty

      #region Join1ExCharNo

      /// <summary>
      /// Join1の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin1ExCharNo")]
      public int Join1ExCharNo {
         // Index 0 maps to Join1. The JoinExCharNo array is rebuilt from all joins on each read.
         get { return JoinExCharNo[0]; }
         // Assigning the number already stored returns without opening a transaction or
         // recalculating the size.
         set { SetJoinExCharNo(0, value); }
      }
      #endregion

      #region Join2ExCharNo
      /// <summary>
      /// Join2の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin2ExCharNo")]
      public int Join2ExCharNo {
         get {
            // Index 1 maps to Join2. The same mapping rule applies here as in the one-line
            // getters.
            return JoinExCharNo[1];
         }
         // ExCharNoConverter on this property affects only how the value is converted for display
         // and input. The stored value is the int passed to SetJoinExCharNo.
         set { SetJoinExCharNo(1, value); }
      }
      #endregion

      #region Join3ExCharNo
      /// <summary>
      /// Join3の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin3ExCharNo")]
      public int Join3ExCharNo {
         get {
            return JoinExCharNo[2];
         }
         set { SetJoinExCharNo(2, value); }
      }
      #endregion

      #region Join4ExCharNo
      /// <summary>
      /// Join4の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin4ExCharNo")]
      public int Join4ExCharNo {
         // Index 3 maps to Join4.
         get { return JoinExCharNo[3]; }
         // Unlike the binary-data setter, this path has no input check, dialog or barcode update.
         set { SetJoinExCharNo(3, value); }
      }
      #endregion

      #region Join5ExCharNo
      /// <summary>
      /// Join5の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin5ExCharNo")]
      public int Join5ExCharNo {
         get { return JoinExCharNo[4]; }
         set { SetJoinExCharNo(4, value); }
      }
      #endregion

      #region Join6ExCharNo
      /// <summary>
      /// Join6の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin6ExCharNo")]
      public int Join6ExCharNo {
         get { return JoinExCharNo[5]; }
         set { SetJoinExCharNo(5, value); }
      }
      #endregion

      #region Join7ExCharNo
      /// <summary>
      /// Join7の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin7ExCharNo")]
      public int Join7ExCharNo {
         get { return JoinExCharNo[6]; }
         set { SetJoinExCharNo(6, value); }
      }
      #endregion

      #region Join8ExCharNo
      /// <summary>
      /// Join8の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin8ExCharNo")]
      public int Join8ExCharNo {
         // Index 7 maps to Join8.
         get { return JoinExCharNo[7]; }
         set { SetJoinExCharNo(7, value); }
      }
      #endregion

      #region Join9ExCharNo
      /// <summary>
      /// Join9の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin9ExCharNo")]
      public int Join9ExCharNo {
         get { return JoinExCharNo[8]; }
         set { SetJoinExCharNo(8, value); }
      }
      #endregion

      #region Join10ExCharNo
      /// <summary>
      /// Join10の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin10ExCharNo")]
      public int Join10ExCharNo {
         get { return JoinExCharNo[9]; }
         set { SetJoinExCharNo(9, value); }
      }
      #endregion

      #region Join11ExCharNo
      /// <summary>
      /// Join11の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin11ExCharNo")]
      public int Join11ExCharNo {
         // Index 10 maps to Join11. The same join element also holds the BinaryData read by
         // Join11BinaryData.
         get { return JoinExCharNo[10]; }
         // One join object carries both values, so changes to ExCharNo and BinaryData on that join
         // go through separate transactions when set one after the other.
         set { SetJoinExCharNo(10, value); }
      }
      #endregion

      #region Join12ExCharNo
      /// <summary>
      /// Join12の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin12ExCharNo")]
      public int Join12ExCharNo {
         get { return JoinExCharNo[11]; }
         set { SetJoinExCharNo(11, value); }
      }
      #endregion

      #region Join13ExCharNo
      /// <summary>
      /// Join13の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin13ExCharNo")]
      public int Join13ExCharNo {
         get { return JoinExCharNo[12]; }
         set { SetJoinExCharNo(12, value); }
      }
      #endregion

      #region Join14ExCharNo
      /// <summary>
      /// Join14の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin14ExCharNo")]
      public int Join14ExCharNo {
         get { return JoinExCharNo[13]; }
         set { SetJoinExCharNo(13, value); }
      }
      #endregion

      #region Join15ExCharNo
      /// <summary>
      /// Join15の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin15ExCharNo")]
      public int Join15ExCharNo {
         get { return JoinExCharNo[14]; }
         set { SetJoinExCharNo(14, value); }
      }
      #endregion

      #region Join16ExCharNo
      /// <summary>
      /// Join16の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin16ExCharNo")]
      public int Join16ExCharNo {
         get { return JoinExCharNo[15]; }
         set { SetJoinExCharNo(15, value); }
      }
      #endregion

      #region Join17ExCharNo
      /// <summary>
      /// Join17の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin17ExCharNo")]
      public int Join17ExCharNo {
         get { return JoinExCharNo[16]; }
         set { SetJoinExCharNo(16, value); }
      }
      #endregion

      #region Join18ExCharNo
      /// <summary>
      /// Join18の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin18ExCharNo")]
      public int Join18ExCharNo {
         get { return JoinExCharNo[17]; }
         set { SetJoinExCharNo(17, value); }
      }
      #endregion

      #region Join19ExCharNo
      /// <summary>
      /// Join19の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin19ExCharNo")]
      public int Join19ExCharNo {
         get { return JoinExCharNo[18]; }
         set { SetJoinExCharNo(18, value); }
      }
      #endregion

      #region Join20ExCharNo
      /// <summary>
      /// Join20の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin20ExCharNo")]
      public int Join20ExCharNo {
         // Index 19 maps to Join20. If the Join array is shorter than twenty entries, the int
         // array indexer throws IndexOutOfRangeException.
         get { return JoinExCharNo[19]; }
         set { SetJoinExCharNo(19, value); }
      }
      #endregion

      #region Join21ExCharNo
      /// <summary>
      /// Join21の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin21ExCharNo")]
      public int Join21ExCharNo {
         get { return JoinExCharNo[20]; }
         set { SetJoinExCharNo(20, value); }
      }
      #endregion

      #region Join22ExCharNo
      /// <summary>
      /// Join22の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin22ExCharNo")]
      public int Join22ExCharNo {
         get { return JoinExCharNo[21]; }
         set { SetJoinExCharNo(21, value); }
      }
      #endregion

      #region Join23ExCharNo
      /// <summary>
      /// Join23の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin23ExCharNo")]
      public int Join23ExCharNo {
         get { return JoinExCharNo[22]; }
         set { SetJoinExCharNo(22, value); }
      }
      #endregion

      #region Join24ExCharNo
      /// <summary>
      /// Join24の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin24ExCharNo")]
      public int Join24ExCharNo {
         get { return JoinExCharNo[23]; }
         set { SetJoinExCharNo(23, value); }
      }
      #endregion

      #region Join25ExCharNo
      /// <summary>
      /// Join25の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin25ExCharNo")]
      public int Join25ExCharNo {
         get { return JoinExCharNo[24]; }
         set { SetJoinExCharNo(24, value); }
      }
      #endregion

      #region Join26ExCharNo
      /// <summary>
      /// Join26の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin26ExCharNo")]
      public int Join26ExCharNo {
         get { return JoinExCharNo[25]; }
         set { SetJoinExCharNo(25, value); }
      }
      #endregion

      #region Join27ExCharNo
      /// <summary>
      /// Join27の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin27ExCharNo")]
      public int Join27ExCharNo {
         get { return JoinExCharNo[26]; }
         set { SetJoinExCharNo(26, value); }
      }
      #endregion

      #region Join28ExCharNo
      /// <summary>
      /// Join28の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin28ExCharNo")]
      public int Join28ExCharNo {
         get { return JoinExCharNo[27]; }
         set { SetJoinExCharNo(27, value); }
      }
      #endregion

      #region Join29ExCharNo
      /// <summary>
      /// Join29の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin29ExCharNo")]
      public int Join29ExCharNo {
         get { return JoinExCharNo[28]; }
         set { SetJoinExCharNo(28, value); }
      }
      #endregion

      #region Join30ExCharNo
      /// <summary>
      /// Join30の拡張文字番号を取得または設定する。
      /// </summary>
      [TypeConverter(typeof(ExCharNoConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin30ExCharNo")]
      public int Join30ExCharNo {
         // Join30ExCharNo is the highest numbered character-number wrapper and reads index 29.
         get { return JoinExCharNo[29]; }
         // Like the other wrappers, this forwards only the zero-based index and the value.
         set { SetJoinExCharNo(29, value); }
      }
      #endregion

      /// <summary>
      /// Joinの拡張文字番号を取得する。
      /// </summary>
      /// <value>
      /// Joinの拡張文字番号。
      /// </value>
      [Browsable(false)]
      public int[] JoinExCharNo {
         // Copies each join's ExCharNo into a new int array sized to Join.Length. Changing the
         // returned array does not alter any join.
         get {
            var joins = this.Join;
            var count = joins.Length;
            var result = new int[count];
            for (var i = 0; i < count; i++) {
               var join = joins[i];
               result[i] = join.ExCharNo;
            }
            return result;
         }
      }

      /// <summary>
      /// Joinの拡張文字番号を設定する。
      /// </summary>
      /// <param name="index">The index.</param>
      /// <param name="value">The value.</param>
      public void SetJoinExCharNo(int index, int value) {
         // The index must be valid for the Join array. Otherwise indexing throws before a
         // transaction is opened.
         var join = this.Join[index];
         var oldValue = join.ExCharNo;
         // A plain integer comparison decides whether a change occurs. For example, setting 5 over
         // a stored 5 does nothing, while 5 over 3 proceeds.
         if (oldValue != value) {
            // Write and size recalculation share one transaction and are committed together in the
            // finally block. No catch exists here, so exceptions from SetFieldValue or SetSize
            // propagate to the caller after the commit.
            var transaction = StartTransaction();
            try {
               SetFieldValue(transaction, join, "ExCharNo", value);
               SetSize();
            } finally {
               CommitTransaction(transaction);
            }
         }
      }

      #endregion

      #region WrappingMethodJoinXFieldNameProperty

      #region Join1FieldName
      /// <summary>
      /// Join1の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join1の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin1FieldName")]
      public string Join1FieldName {
         // Index 0 maps to Join1 in the JoinFieldName collection.
         get { return JoinFieldName[0]; }
         set {
            // Every numbered field-name setter in this region passes false as the third argument
            // to SetJoinFieldName.
            SetJoinFieldName(0, value, false);
         }
      }
      #endregion

      #region Join2FieldName
      /// <summary>
      /// Join2の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join2の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin2FieldName")]
      public string Join2FieldName {
         // Index 1 maps to Join2.
         get { return JoinFieldName[1]; }
         set {
            SetJoinFieldName(1, value, false);
         }
      }
      #endregion

      #region Join3FieldName
      /// <summary>
      /// Join3の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join3の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin3FieldName")]
      public string Join3FieldName {
         get { return JoinFieldName[2]; }
         set {
            SetJoinFieldName(2, value, false);
         }
      }
      #endregion

      #region Join4FieldName
      /// <summary>
      /// Join4の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join4の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin4FieldName")]
      public string Join4FieldName {
         get { return JoinFieldName[3]; }
         set {
            SetJoinFieldName(3, value, false);
         }
      }
      #endregion

      #region Join5FieldName
      /// <summary>
      /// Join5の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join5の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin5FieldName")]
      public string Join5FieldName {
         get { return JoinFieldName[4]; }
         set {
            SetJoinFieldName(4, value, false);
         }
      }
      #endregion

      #region Join6FieldName
      /// <summary>
      /// Join6の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join6の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin6FieldName")]
      public string Join6FieldName {
         // Index 5 maps to Join6.
         get { return JoinFieldName[5]; }
         set {
            SetJoinFieldName(5, value, false);
         }
      }
      #endregion

      #region Join7FieldName
      /// <summary>
      /// Join7の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join7の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin7FieldName")]
      public string Join7FieldName {
         get { return JoinFieldName[6]; }
         set {
            SetJoinFieldName(6, value, false);
         }
      }
      #endregion

      #region Join8FieldName
      /// <summary>
      /// Join8の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join8の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin8FieldName")]
      public string Join8FieldName {
         get { return JoinFieldName[7]; }
         set {
            SetJoinFieldName(7, value, false);
         }
      }
      #endregion

      #region Join9FieldName
      /// <summary>
      /// Join9の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join9の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin9FieldName")]
      public string Join9FieldName {
         get { return JoinFieldName[8]; }
         set {
            SetJoinFieldName(8, value, false);
         }
      }
      #endregion

      #region Join10FieldName
      /// <summary>
      /// Join10の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join10の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin10FieldName")]
      public string Join10FieldName {
         // Index 9 maps to Join10.
         get { return JoinFieldName[9]; }
         set {
            SetJoinFieldName(9, value, false);
         }
      }
      #endregion

      #region Join11FieldName
      /// <summary>
      /// Join11の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join11の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin11FieldName")]
      public string Join11FieldName {
         // Index 10 maps to Join11. The same position in the Join array backs Join11BinaryData and
         // Join11ExCharNo.
         get { return JoinFieldName[10]; }
         set {
            SetJoinFieldName(10, value, false);
         }
      }
      #endregion

      #region Join12FieldName
      /// <summary>
      /// Join12の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join12の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin12FieldName")]
      public string Join12FieldName {
         get { return JoinFieldName[11]; }
         set {
            SetJoinFieldName(11, value, false);
         }
      }
      #endregion

      #region Join13FieldName
      /// <summary>
      /// Join13の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join13の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin13FieldName")]
      public string Join13FieldName {
         get { return JoinFieldName[12]; }
         set {
            SetJoinFieldName(12, value, false);
         }
      }
      #endregion

      #region Join14FieldName
      /// <summary>
      /// Join14の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join14の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin14FieldName")]
      public string Join14FieldName {
         // Index 13 maps to Join14.
         get { return JoinFieldName[13]; }
         set {
            SetJoinFieldName(13, value, false);
         }
      }
      #endregion

      #region Join15FieldName
      /// <summary>
      /// Join15の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join15の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin15FieldName")]
      public string Join15FieldName {
         get { return JoinFieldName[14]; }
         set {
            SetJoinFieldName(14, value, false);
         }
      }
      #endregion

      #region Join16FieldName
      /// <summary>
      /// Join16の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join16の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin16FieldName")]
      public string Join16FieldName {
         get { return JoinFieldName[15]; }
         set {
            SetJoinFieldName(15, value, false);
         }
      }
      #endregion

      #region Join17FieldName
      /// <summary>
      /// Join17の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join17の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin17FieldName")]
      public string Join17FieldName {
         get { return JoinFieldName[16]; }
         set {
            SetJoinFieldName(16, value, false);
         }
      }
      #endregion

      #region Join18FieldName
      /// <summary>
      /// Join18の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join18の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin18FieldName")]
      public string Join18FieldName {
         // Index 17 maps to Join18.
         get { return JoinFieldName[17]; }
         set {
            SetJoinFieldName(17, value, false);
         }
      }
      #endregion

      #region Join19FieldName
      /// <summary>
      /// Join19の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join19の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin19FieldName")]
      public string Join19FieldName {
         get { return JoinFieldName[18]; }
         set {
            SetJoinFieldName(18, value, false);
         }
      }
      #endregion

      #region Join20FieldName
      /// <summary>
      /// Join20の接合フィールド名を取得または設定する。
      /// </summary>
      /// <value>
      /// Join20の接合フィールド名。
      /// </value>
      [TypeConverter(typeof(JoinFieldNameConverter))]
      [Browsable(false)]
      [LocalizedDisplayName("DisplayNameFieldJoin20FieldName")]
      public string Join20FieldName {
         // Join20FieldName is the highest numbered field-name wrapper here and reads index 19.
         get { return JoinFieldName[19]; }
         set {
            // Like the other field-name setters, this forwards the index, the value and false to
            // SetJoinFieldName.
            SetJoinFieldName(19, value, false);
         }
      }

      #endregion
      #endregion

   }
}
