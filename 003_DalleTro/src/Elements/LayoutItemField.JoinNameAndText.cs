/*
 * Exposes the per-slot join settings of a layout field as numbered properties, where slot N maps
 * to zero-based index N - 1 of the field's Join entries. Reads go through JoinType, JoinName and
 * JoinText, each of which copies one value out of every Join entry into a new array on each call.
 * JoinText reports "0" for price-check-digit slots instead of the stored text. Writes go through
 * SetJoinType, SetJoinName and SetJoinText, and binary data goes through SetJoinBinaryData. The
 * three setters shown return early when nothing changes; otherwise they validate with
 * PropertyInputCheck and write through SetFieldValue inside an undo transaction that a finally
 * block commits. SetJoinType and SetJoinText also call UpdateSearchBarcode and SetSize after
 * writing, show warnings in a message box, and roll the transaction back on other failures.
 */
using System.ComponentModel;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;

using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Undo;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    public abstract partial class LayoutItemField : LayoutItem
    {
        #region Join
        #region Join17

        #region Join1

        #region Join1JoinType

        /// <summary>
        /// Join17JoinType through Join30JoinType map the slot number in the name to a zero-based
        /// index, so slot 17 reads JoinType[16] and writes through SetJoinType(16, ...).
        /// Browsable(false) keeps these out of a property grid's default listing, and
        /// LocalizedDisplayName gives each one a resource key for its display name.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin17JoinType")]
        [Browsable(false)]
        public JoinTypes Join17JoinType
        {
            get
            {
                // The getter builds the whole JoinType array and then takes one element. If Join
                // holds fewer than 17 entries, this read throws IndexOutOfRangeException.
                return JoinType[16];
            }
            set
            {
                // Assigning goes through SetJoinType instead of writing the join directly, so the
                // value is validated and recorded in an undo transaction, and the slot is also
                // switched on.
                SetJoinType(16, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin18JoinType")]
        [Browsable(false)]

        public JoinTypes Join18JoinType
        {
            get
            {
                return JoinType[17];
            }
            set
            {
                SetJoinType(17, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin19JoinType")]
        [Browsable(false)]

        public JoinTypes Join19JoinType
        {
            get
            {
                return JoinType[18];
            }
            set
            {
                SetJoinType(18, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin20JoinType")]
        [Browsable(false)]

        public JoinTypes Join20JoinType
        {
            get
            {
                return JoinType[19];
            }
            set
            {
                SetJoinType(19, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin21JoinType")]
        [Browsable(false)]

        public JoinTypes Join21JoinType
        {
            get
            {
                return JoinType[20];
            }
            set
            {
                SetJoinType(20, value);
            }
        }

        /// <summary>
        /// Slot 22 uses index 21, following the same N - 1 rule as every numbered property in this
        /// file.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin22JoinType")]
        [Browsable(false)]

        public JoinTypes Join22JoinType
        {
            get
            {
                return JoinType[21];
            }
            set
            {
                SetJoinType(21, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin23JoinType")]
        [Browsable(false)]

        public JoinTypes Join23JoinType
        {
            get
            {
                return JoinType[22];
            }
            set
            {
                SetJoinType(22, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin24JoinType")]
        [Browsable(false)]

        public JoinTypes Join24JoinType
        {
            get
            {
                return JoinType[23];
            }
            set
            {
                SetJoinType(23, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin25JoinType")]
        [Browsable(false)]

        public JoinTypes Join25JoinType
        {
            get
            {
                return JoinType[24];
            }
            set
            {
                SetJoinType(24, value);
            }
        }

        /// <summary>
        /// Slot 26 uses index 25; like the others, it depends on Join being long enough at the
        /// moment it is read or set.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin26JoinType")]
        [Browsable(false)]

        public JoinTypes Join26JoinType
        {
            get
            {
                return JoinType[25];
            }
            set
            {
                SetJoinType(25, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin27JoinType")]
        [Browsable(false)]

        public JoinTypes Join27JoinType
        {
            get
            {
                return JoinType[26];
            }
            set
            {
                SetJoinType(26, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin28JoinType")]
        [Browsable(false)]

        public JoinTypes Join28JoinType
        {
            get
            {
                return JoinType[27];
            }
            set
            {
                SetJoinType(27, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin29JoinType")]
        [Browsable(false)]

        public JoinTypes Join29JoinType
        {
            get
            {
                return JoinType[28];
            }
            set
            {
                SetJoinType(28, value);
            }
        }

        /// <summary>
        /// Join30JoinType is the last type slot (index 29). Join must hold at least 30 entries for
        /// it to be read or set.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin30JoinType")]
        [Browsable(false)]

        public JoinTypes Join30JoinType
        {
            get
            {
                return JoinType[29];
            }
            set
            {
                SetJoinType(29, value);
            }
        }

        /// <summary>
        /// Returns a snapshot whose length equals Join.Length, filled from the current Join
        /// entries. Writing into the returned array does not change any join; use SetJoinType for
        /// that. Each read allocates and fills a new array.
        /// </summary>
        [Browsable(false)]
        public JoinTypes[] JoinType
        {
            get
            {
                // Join is read once into a local, so the loop bound and the elements both come
                // from the same array reference.
                LayoutFileItemJoin[] jwkArray = Join;
                int num = jwkArray.Length;
                JoinTypes[] array = new JoinTypes[num];

                for (int i = 0; i < num; i++)
                {
                    array[i] = jwkArray[i].JoinType;
                }

                return array;
            }
        }

        /// <summary>
        /// Sets the type of slot index and always marks the slot enabled, all inside one undo
        /// transaction. For example, a disabled slot that already holds JoinTypes.Text and is set
        /// to Text again is not skipped: it passes the checks and is switched on. The index is
        /// zero-based, and an out-of-range index throws when Join is indexed, before any
        /// transaction starts.
        /// </summary>
        public void SetJoinType(int index, JoinTypes value)
        {
            LayoutFileItemJoin jwk = Join[index];
            JoinTypes joinType = jwk.JoinType;
            bool enabled = jwk.Enabled;

            // The method skips only when the call would change nothing, meaning the type is the
            // same and the slot is already enabled.
            if ((joinType == value) && (enabled == true))
            {
                return;
            }

            // Every write between here and the commit shares this transaction, so
            // RollbackTransaction below can undo all three field writes together.
            LayoutUndoTransaction undoTransaction = StartTransaction();
            try
            {
                // Both checks run before any field is written. If either throws, the exception
                // leaves the method with the join unchanged, and the finally block still calls
                // CommitTransaction.
                string itemName = GetJoinPropertyName(index) + "Enabled";
                PropertyDescriptor item = TypeDescriptorUtility.GetProperty(this, itemName, false);
                // The enabled check receives true because this setter always enables the slot,
                // whatever its previous Enabled state was.
                PropertyInputCheck.CheckInputJoinEnabled(index, true, this, item);

                string joinName = GetJoinPropertyName(index) + "JoinType";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, joinName, false);
                // The new type is checked against this field at this index, together with the
                // descriptor looked up by the built property name.
                PropertyInputCheck.CheckInputJoinType(index, value, this, property);

                // Filling starts as the slot's current value and changes only in the field-copy
                // case below. In every other case SetFieldValue writes the same filling back.
                FillingTypes filling = jwk.Filling;
                // For the two field-copy types, when IsEnabledJoinSpaceFilling is false, a space
                // filling is replaced: AlignLeftWithSpace and AlignRightWithSpace both become
                // AlignRightWithZero, and any other filling is kept. Example: a slot with
                // AlignLeftWithSpace switched to FieldCopy ends up with AlignRightWithZero.
                if (value == JoinTypes.FieldCopy || value == JoinTypes.FieldCopyUserDefinition)
                {
                    if (IsEnabledJoinSpaceFilling == false)
                    {
                        switch (jwk.Filling)
                        {
                            case FillingTypes.AlignLeftWithSpace:
                            case FillingTypes.AlignRightWithSpace:
                                filling = FillingTypes.AlignRightWithZero;
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Enabled, JoinType and Filling are written in that order, each through
                // SetFieldValue with the same transaction, so each write belongs to the
                // transaction that the catch below rolls back.
                SetFieldValue(undoTransaction, jwk, "Enabled", true);
                SetFieldValue(undoTransaction, jwk, "JoinType", value);
                SetFieldValue(undoTransaction, jwk, "Filling", filling);

                try
                {
                    // UpdateSearchBarcode runs only after the new type and filling are in place. A
                    // WarningException is only shown to the user and the change stays. Any other
                    // exception rolls the transaction back and is rethrown.
                    UpdateSearchBarcode(false);
                }
                catch (WarningException ex)
                {
                    MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                    // The rollback comes before the rethrow so the three writes above are undone.
                    // The finally block still calls CommitTransaction afterwards.
                    RollbackTransaction(undoTransaction);
                    throw;
                }

                // SetSize is reached only when the barcode update succeeded or only warned,
                // because the rethrow leaves the method before this line.
                SetSize();
            }
            finally
            {
                // The commit runs on every exit after StartTransaction, including after a failed
                // check and after a rollback.
                CommitTransaction(undoTransaction);
            }
        }
        #endregion

        #region Join1Name

        /// <summary>
        /// Join1Name through Join30Name cover thirty slots. Slot N reads JoinName[N - 1] and writes
        /// through SetJoinName(N - 1, ...).
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin1Name")]
        [Browsable(false)]
        public string Join1Name
        {
            get
            {
                // JoinName is rebuilt from Join on each read, so one property read walks all join
                // entries.
                return JoinName[0];
            }
            set
            {
                SetJoinName(0, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin2Name")]
        [Browsable(false)]
        public string Join2Name
        {
            get
            {
                return JoinName[1];
            }
            set
            {
                SetJoinName(1, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin3Name")]
        [Browsable(false)]
        public string Join3Name
        {
            get
            {
                return JoinName[2];
            }
            set
            {
                SetJoinName(2, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin4Name")]
        [Browsable(false)]
        public string Join4Name
        {
            get
            {
                return JoinName[3];
            }
            set
            {
                SetJoinName(3, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin5Name")]
        [Browsable(false)]
        public string Join5Name
        {
            get
            {
                return JoinName[4];
            }
            set
            {
                SetJoinName(4, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin6Name")]
        [Browsable(false)]
        public string Join6Name
        {
            get
            {
                return JoinName[5];
            }
            set
            {
                SetJoinName(5, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin7Name")]
        [Browsable(false)]
        public string Join7Name
        {
            get
            {
                return JoinName[6];
            }
            set
            {
                SetJoinName(6, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin8Name")]
        [Browsable(false)]
        public string Join8Name
        {
            get
            {
                return JoinName[7];
            }
            set
            {
                SetJoinName(7, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin9Name")]
        [Browsable(false)]
        public string Join9Name
        {
            get
            {
                return JoinName[8];
            }
            set
            {
                SetJoinName(8, value);
            }
        }

        /// <summary>
        /// Slot 10 uses index 9. Reading still copies every name first, so the cost does not depend
        /// on the slot number.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin10Name")]
        [Browsable(false)]
        public string Join10Name
        {
            get
            {
                return JoinName[9];
            }
            set
            {
                SetJoinName(9, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin11Name")]
        [Browsable(false)]
        public string Join11Name
        {
            get
            {
                return JoinName[10];
            }
            set
            {
                SetJoinName(10, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin12Name")]
        [Browsable(false)]
        public string Join12Name
        {
            get
            {
                return JoinName[11];
            }
            set
            {
                SetJoinName(11, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin13Name")]
        [Browsable(false)]
        public string Join13Name
        {
            get
            {
                return JoinName[12];
            }
            set
            {
                SetJoinName(12, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin14Name")]
        [Browsable(false)]
        public string Join14Name
        {
            get
            {
                return JoinName[13];
            }
            set
            {
                SetJoinName(13, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin15Name")]
        [Browsable(false)]
        public string Join15Name
        {
            get
            {
                return JoinName[14];
            }
            set
            {
                SetJoinName(14, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin16Name")]
        [Browsable(false)]
        public string Join16Name
        {
            get
            {
                return JoinName[15];
            }
            set
            {
                SetJoinName(15, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin17Name")]
        [Browsable(false)]
        public string Join17Name
        {
            get
            {
                return JoinName[16];
            }
            set
            {
                SetJoinName(16, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin18Name")]
        [Browsable(false)]
        public string Join18Name
        {
            get
            {
                return JoinName[17];
            }
            set
            {
                SetJoinName(17, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin19Name")]
        [Browsable(false)]
        public string Join19Name
        {
            get
            {
                return JoinName[18];
            }
            set
            {
                SetJoinName(18, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin20Name")]
        [Browsable(false)]
        public string Join20Name
        {
            get
            {
                return JoinName[19];
            }
            set
            {
                SetJoinName(19, value);
            }
        }

        /// <summary>
        /// Slot 21 uses index 20, which requires Join to hold at least 21 entries.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin21Name")]
        [Browsable(false)]
        public string Join21Name
        {
            get
            {
                return JoinName[20];
            }
            set
            {
                SetJoinName(20, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin22Name")]
        [Browsable(false)]
        public string Join22Name
        {
            get
            {
                return JoinName[21];
            }
            set
            {
                SetJoinName(21, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin23Name")]
        [Browsable(false)]
        public string Join23Name
        {
            get
            {
                return JoinName[22];
            }
            set
            {
                SetJoinName(22, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin24Name")]
        [Browsable(false)]
        public string Join24Name
        {
            get
            {
                return JoinName[23];
            }
            set
            {
                SetJoinName(23, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin25Name")]
        [Browsable(false)]
        public string Join25Name
        {
            get
            {
                return JoinName[24];
            }
            set
            {
                SetJoinName(24, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin26Name")]
        [Browsable(false)]
        public string Join26Name
        {
            get
            {
                return JoinName[25];
            }
            set
            {
                SetJoinName(25, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin27Name")]
        [Browsable(false)]
        public string Join27Name
        {
            get
            {
                return JoinName[26];
            }
            set
            {
                SetJoinName(26, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin28Name")]
        [Browsable(false)]
        public string Join28Name
        {
            get
            {
                return JoinName[27];
            }
            set
            {
                SetJoinName(27, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin29Name")]
        [Browsable(false)]
        public string Join29Name
        {
            get
            {
                return JoinName[28];
            }
            set
            {
                SetJoinName(28, value);
            }
        }

        /// <summary>
        /// Join30Name is the last name slot (index 29). Fewer than 30 join entries make it throw on
        /// read or write.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin30Name")]
        [Browsable(false)]
        public string Join30Name
        {
            get
            {
                return JoinName[29];
            }
            set
            {
                SetJoinName(29, value);
            }
        }


        /// <summary>
        /// Returns a snapshot array with one name per Join entry. Changing the returned array does
        /// not rename any join; SetJoinName does.
        /// </summary>
        [Browsable(false)]
        public string[] JoinName
        {
            get
            {
                LayoutFileItemJoin[] jwkArray = Join;
                int num = jwkArray.Length;
                string[] array = new string[num];

                for (int i = 0; i < num; i++)
                {
                    // The name is copied as stored, so a join whose Name is null yields null at
                    // this position.
                    array[i] = jwkArray[i].Name;
                }

                return array;
            }
        }

        /// <summary>
        /// Unlike SetJoinType and SetJoinText, this setter only validates and writes Name. It
        /// neither enables the slot nor calls UpdateSearchBarcode or SetSize.
        /// </summary>
        public void SetJoinName(int index, string value)
        {
            LayoutFileItemJoin jwk = Join[index];
            string name = jwk.Name;

            // String == compares contents, so assigning an equal string, or null over null,
            // returns before any transaction is started.
            if (name == value)
            {
                return;
            }

            LayoutUndoTransaction undoTransaction = StartTransaction();
            try
            {
                // If CheckInputJoinName throws, Name is left unchanged, the exception propagates,
                // and the finally block still commits the transaction.
                string itemName = GetJoinPropertyName(index) + "Name";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, itemName, false);
                PropertyInputCheck.CheckInputJoinName(index, value, this, property);

                // The write goes through SetFieldValue with the transaction, so the rename joins
                // the same undo record.
                SetFieldValue(undoTransaction, jwk, "Name", value);
            }
            finally
            {
                CommitTransaction(undoTransaction);
            }
        }
        #endregion

        #region Join1Text

        /// <summary>
        /// Join1Text through Join30Text cover thirty slots, with slot N reading JoinText[N - 1]. A
        /// read returns "0" for a price-check-digit slot rather than its stored Text, but a write
        /// always targets the stored Text through SetJoinText.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin1Text")]
        [Browsable(false)]
        public string Join1Text
        {
            get
            {
                // JoinText itself reads JoinType, so one read of this property walks the join
                // entries twice.
                return JoinText[0];
            }
            set
            {
                SetJoinText(0, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin2Text")]
        [Browsable(false)]
        public string Join2Text
        {
            get
            {
                return JoinText[1];
            }
            set
            {
                SetJoinText(1, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin3Text")]
        [Browsable(false)]
        public string Join3Text
        {
            get
            {
                return JoinText[2];
            }
            set
            {
                SetJoinText(2, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin4Text")]
        [Browsable(false)]
        public string Join4Text
        {
            get
            {
                return JoinText[3];
            }
            set
            {
                SetJoinText(3, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin5Text")]
        [Browsable(false)]
        public string Join5Text
        {
            get
            {
                return JoinText[4];
            }
            set
            {
                SetJoinText(4, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin6Text")]
        [Browsable(false)]
        public string Join6Text
        {
            get
            {
                return JoinText[5];
            }
            set
            {
                SetJoinText(5, value);
            }
        }
        /// <summary>
        /// Slot 7 uses index 6.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin7Text")]
        [Browsable(false)]
        public string Join7Text
        {
            get
            {
                return JoinText[6];
            }
            set
            {
                SetJoinText(6, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin8Text")]
        [Browsable(false)]
        public string Join8Text
        {
            get
            {
                return JoinText[7];
            }
            set
            {
                SetJoinText(7, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin9Text")]
        [Browsable(false)]
        public string Join9Text
        {
            get
            {
                return JoinText[8];
            }
            set
            {
                SetJoinText(8, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin10Text")]
        [Browsable(false)]
        public string Join10Text
        {
            get
            {
                return JoinText[9];
            }
            set
            {
                SetJoinText(9, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin11Text")]
        [Browsable(false)]
        public string Join11Text
        {
            get
            {
                return JoinText[10];
            }
            set
            {
                SetJoinText(10, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin12Text")]
        [Browsable(false)]
        public string Join12Text
        {
            get
            {
                return JoinText[11];
            }
            set
            {
                SetJoinText(11, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin13Text")]
        [Browsable(false)]
        public string Join13Text
        {
            get
            {
                return JoinText[12];
            }
            set
            {
                SetJoinText(12, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin14Text")]
        [Browsable(false)]
        public string Join14Text
        {
            get
            {
                return JoinText[13];
            }
            set
            {
                SetJoinText(13, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin15Text")]
        [Browsable(false)]
        public string Join15Text
        {
            get
            {
                return JoinText[14];
            }
            set
            {
                SetJoinText(14, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin16Text")]
        [Browsable(false)]
        public string Join16Text
        {
            get
            {
                return JoinText[15];
            }
            set
            {
                SetJoinText(15, value);
            }
        }

        /// <summary>
        /// Slot 17 uses index 16. Like every text slot, it throws on read when Join is shorter than
        /// the slot number.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin17Text")]
        [Browsable(false)]

        public string Join17Text
        {
            get
            {
                return JoinText[16];
            }
            set
            {
                SetJoinText(16, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin18Text")]
        [Browsable(false)]

        public string Join18Text
        {
            get
            {
                return JoinText[17];
            }
            set
            {
                SetJoinText(17, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin19Text")]
        [Browsable(false)]

        public string Join19Text
        {
            get
            {
                return JoinText[18];
            }
            set
            {
                SetJoinText(18, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin20Text")]
        [Browsable(false)]

        public string Join20Text
        {
            get
            {
                return JoinText[19];
            }
            set
            {
                SetJoinText(19, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin21Text")]
        [Browsable(false)]
        public string Join21Text
        {
            get
            {
                return JoinText[20];
            }
            set
            {
                SetJoinText(20, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin22Text")]
        [Browsable(false)]

        public string Join22Text
        {
            get
            {
                return JoinText[21];
            }
            set
            {
                SetJoinText(21, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin23Text")]
        [Browsable(false)]

        public string Join23Text
        {
            get
            {
                return JoinText[22];
            }
            set
            {
                SetJoinText(22, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin24Text")]
        [Browsable(false)]

        public string Join24Text
        {
            get
            {
                return JoinText[23];
            }
            set
            {
                SetJoinText(23, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin25Text")]
        [Browsable(false)]

        public string Join25Text
        {
            get
            {
                return JoinText[24];
            }
            set
            {
                SetJoinText(24, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin26Text")]
        [Browsable(false)]

        public string Join26Text
        {
            get
            {
                return JoinText[25];
            }
            set
            {
                SetJoinText(25, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin27Text")]
        [Browsable(false)]

        public string Join27Text
        {
            get
            {
                return JoinText[26];
            }
            set
            {
                SetJoinText(26, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin28Text")]
        [Browsable(false)]

        public string Join28Text
        {
            get
            {
                return JoinText[27];
            }
            set
            {
                SetJoinText(27, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin29Text")]
        [Browsable(false)]

        public string Join29Text
        {
            get
            {
                return JoinText[28];
            }
            set
            {
                SetJoinText(28, value);
            }
        }

        /// <summary>
        /// Join30Text is the last text slot (index 29).
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin30Text")]
        [Browsable(false)]

        public string Join30Text
        {
            get
            {
                return JoinText[29];
            }
            set
            {
                SetJoinText(29, value);
            }
        }

        /// <summary>
        /// Builds one display text per Join entry. It uses the stored Text, except for slots whose
        /// type is PriceCheckDigit, which always report "0". Example: a Text slot storing "123"
        /// yields "123", and a PriceCheckDigit slot storing "45" yields "0".
        /// </summary>
        [Browsable(false)]
        public string[] JoinText
        {
            get
            {
                LayoutFileItemJoin[] jwkArray = Join;
                int num = jwkArray.Length;
                string[] array = new string[num];
                
                // JoinType is also built from Join, so jtArray[i] holds the type of the same slot
                // as jwkArray[i].
                JoinTypes[] jtArray = JoinType;

                for (int i = 0; i < num; i++)
                {
                    string joinText;
                    LayoutFileItemJoin jwk = jwkArray[i];
                    if (jtArray[i] == JoinTypes.PriceCheckDigit)
                    {
                        joinText = "0";
                    }
                    else
                    {
                        joinText = jwk.Text;
                    }
                    array[i] = joinText;
                }

                return array;
            }
        }

        /// <summary>
        /// Sets the stored text of slot index without enabling it. The early-out compares against
        /// the stored Text, not the JoinText view. So assigning "0" to a price-check-digit slot
        /// whose stored Text differs still goes through the checks and the write.
        /// </summary>
        public void SetJoinText(int index, string value)
        {
            LayoutFileItemJoin jwk = Join[index];
            string text = jwk.Text;

            if (text == value)
            {
                return;
            }

            // The descriptor is fetched before the transaction because it is needed after the
            // commit, to name the property in the empty-text warning.
            string itemName = GetJoinPropertyName(index) + "Text";
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, itemName, false);
            LayoutUndoTransaction undoTransaction = StartTransaction();
            try
            {
                // A CharNotInRangePrinterFontException from the check is only shown as a warning,
                // and the text is still stored. Any other exception from the check leaves Text
                // unchanged and propagates, after the finally block commits.
                try
                {
                    PropertyInputCheck.CheckInputJoinText(index, value, this, jwk, property);
                }
                catch (CharNotInRangePrinterFontException ex)
                {
                    MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // The write is recorded through SetFieldValue in the open transaction, so the
                // rollback below can undo it.
                SetFieldValue(undoTransaction, jwk, "Text", value);

                try
                {
                    // This follows the same pattern as SetJoinType: a WarningException is shown
                    // and the new text stays, while any other exception undoes the write and is
                    // rethrown.
                    UpdateSearchBarcode(false);
                }
                catch (WarningException ex)
                {
                    MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                    RollbackTransaction(undoTransaction);
                    throw;
                }

                // SetSize runs after a successful or warned barcode update, never after a rethrow.
                SetSize();
            }
            finally
            {
                CommitTransaction(undoTransaction);
            }

            // This check runs after the commit and only adds a warning. When the field's DataType
            // is Joined, the slot is enabled, its type is Text and the new value is null or empty,
            // the user is told the input is empty. The value itself is already stored. Example:
            // setting Join3Text to "" on an enabled Text slot of a Joined field stores "" and then
            // shows the warning.
            if (DataType == DataTypes.Joined)
            {
                if (JoinEnabled[index])
                {
                    // JoinEnabled and JoinType are read after the commit, so the check sees the
                    // slot's state as it now stands.
                    if (JoinType[index] == JoinTypes.Text)
                    {
                        if (string.IsNullOrEmpty(value))
                        {
                            // The name shown in the message is derived from the descriptor fetched
                            // before the transaction.
                            string itemDisplayName = PropertyInputCheck.GetParameterName(property);

                            // The display name is inserted into the resource message using the
                            // invariant culture.
                            string text2 = string.Format(CultureInfo.InvariantCulture,
                                Language.ErrorMessage.InputDataEmptyError, itemDisplayName);

                            MessageBox.Show(text2, LibraryConfiguration.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }
        #endregion

        #region Join1BinaryData

        /// <summary>
        /// Only ten binary-data slots are exposed here. Slot N reads JoinBinaryData[N - 1] and
        /// writes through SetJoinBinaryData(N - 1, ...).
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin1BinaryData")]
        [Browsable(false)]
        public byte[] Join1BinaryData
        {
            get
            {
                // The getter indexes the whole JoinBinaryData array, so it throws if that array
                // has no element at index 0.
                return JoinBinaryData[0];
            }

            set
            {
                SetJoinBinaryData(0, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin2BinaryData")]
        [Browsable(false)]
        public byte[] Join2BinaryData
        {
            get
            {
                return JoinBinaryData[1];
            }

            set
            {
                SetJoinBinaryData(1, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin3BinaryData")]
        [Browsable(false)]
        public byte[] Join3BinaryData
        {
            get
            {
                return JoinBinaryData[2];
            }

            set
            {
                SetJoinBinaryData(2, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin4BinaryData")]
        [Browsable(false)]
        public byte[] Join4BinaryData
        {
            get
            {
                return JoinBinaryData[3];
            }

            set
            {
                SetJoinBinaryData(3, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin5BinaryData")]
        [Browsable(false)]
        public byte[] Join5BinaryData
        {
            get
            {
                // Slot 5 uses index 4.
                return JoinBinaryData[4];
            }

            set
            {
                SetJoinBinaryData(4, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin6BinaryData")]
        [Browsable(false)]
        public byte[] Join6BinaryData
        {
            get
            {
                return JoinBinaryData[5];
            }

            set
            {
                SetJoinBinaryData(5, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin7BinaryData")]
        [Browsable(false)]
        public byte[] Join7BinaryData
        {
            get
            {
                return JoinBinaryData[6];
            }

            set
            {
                SetJoinBinaryData(6, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin8BinaryData")]
        [Browsable(false)]
        public byte[] Join8BinaryData
        {
            get
            {
                return JoinBinaryData[7];
            }

            set
            {
                SetJoinBinaryData(7, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin9BinaryData")]
        [Browsable(false)]
        public byte[] Join9BinaryData
        {
            get
            {
                return JoinBinaryData[8];
            }

            set
            {
                SetJoinBinaryData(8, value);
            }
        }

        [LocalizedDisplayName("DisplayNameFieldJoin10BinaryData")]
        [Browsable(false)]
        public byte[] Join10BinaryData
        {
            get
            {
                return JoinBinaryData[9];
            }

            set
            {
                // Join10BinaryData is the highest binary-data slot exposed (index 9), even though
                // the type, name and text properties reach slot 30.
                SetJoinBinaryData(9, value);
            }
        }

        #endregion
        #endregion

        #endregion
        #endregion
    }
}
