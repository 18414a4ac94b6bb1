/*
 * Provides per-slot properties for a layout field item's join slots. Settings objects for slots 6
 * to 30 are edited in the property grid, enabled flags cover slots 1 to 30, and join types cover
 * slots 1 to 16. Each property reads or writes one zero-based entry of the shared Join data, so
 * JoinN uses index N-1. SetJoin and SetJoinEnabled skip unchanged values. Otherwise, inside one
 * undo transaction, they write through SetFieldValue, call UpdateSearchBarcode(false), call
 * SetSize, and commit in a finally block.
 */
#region Using Directives

using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

using DalleTro.Undo;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;


using Drawing = System.Drawing;
using TypeDescriptorUtility = DalleTro.TypeDescriptorUtility;

#endregion

namespace DalleTro.Elements {
    // http://msdn.microsoft.com/en/library/system.componentmodel.typeconverter.aspx

    /// <summary>
    /// Item（フィールド, 連結フィールド指定）
    /// </summary>
    public abstract partial class LayoutItemField : LayoutItem {

        #region Procedure

		/// <summary>
		/// These attributes attach slot 6 to the property grid: a display name key, a category key,
		/// JoinEditor as its UITypeEditor, and JoinConverter as its TypeConverter.
		/// </summary>
		[ LocalizedDisplayName( "DisplayNameFieldJoin6" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join6 {
            get {
                // Slot 6 is index 5 of the Join array. The array must hold at least six entries,
                // or this throws IndexOutOfRangeException.
                return this.Join[5];
            }
            set {
                // Passes update true, so a write that is not skipped also refreshes the search
                // barcode and recomputes the size. The value must be non-null, because SetJoin
                // reads its members.
                this.SetJoin(5, value, true);
            }
        }

		/// <summary>
		/// Every JoinN property from 6 to 30 carries the same editor, converter and category key.
		/// Only the display name key and the index change between slots.
		/// </summary>
		[ LocalizedDisplayName( "DisplayNameFieldJoin7" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join7 {
            get {
                return this.Join[6];
            }
            set {
                // Assigning the exact object already held in slot 7 returns at once in SetJoin. A
                // distinct object goes through SetJoin's member-by-member comparison first.
                this.SetJoin(6, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin8" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join8 {
            get {
                return this.Join[7];
            }
            set {
                // Each write that SetJoin does not skip opens and commits its own transaction.
                // Assigning Join8 and then Join9 therefore produces two separate commits.
                this.SetJoin(7, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin9" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join9 {
            get {
                return this.Join[8];
            }
            set {
                this.SetJoin(8, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin10" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join10 {
            get {
                return this.Join[9];
            }
            set {
                // An exception other than WarningException from the barcode refresh rolls back the
                // transaction and surfaces from this setter.
                this.SetJoin(9, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin11" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join11 {
            get {
                return this.Join[10];
            }
            set {
                this.SetJoin(10, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin12" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join12 {
            get {
                return this.Join[11];
            }
            set {
                this.SetJoin(11, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin13" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join13 {
            get {
                return this.Join[12];
            }
            set {
                this.SetJoin(12, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin14" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join14 {
            get {
                return this.Join[13];
            }
            set {
                this.SetJoin(13, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin15" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join15 {
            get {
                return this.Join[14];
            }
            set {
                // Slot 15 maps to index 14. The offset is the same for every slot: JoinN always
                // uses N-1.
                this.SetJoin(14, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin16" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join16 {
            get {
                return this.Join[15];
            }
            set {
                this.SetJoin(15, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin17" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join17 {
            get {
                return this.Join[16];
            }
            set {
                this.SetJoin(16, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin18" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join18 {
            get {
                return this.Join[17];
            }
            set {
                this.SetJoin(17, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin19" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join19 {
            get {
                return this.Join[18];
            }
            set {
                this.SetJoin(18, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin20" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join20 {
            get {
                return this.Join[19];
            }
            set {
                this.SetJoin(19, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin21" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join21 {
            get {
                return this.Join[20];
            }
            set {
                this.SetJoin(20, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin22" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join22 {
            get {
                return this.Join[21];
            }
            set {
                this.SetJoin(21, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin23" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join23 {
            get {
                return this.Join[22];
            }
            set {
                this.SetJoin(22, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin24" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join24 {
            get {
                return this.Join[23];
            }
            set {
                this.SetJoin(23, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin25" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join25 {
            get {
                return this.Join[24];
            }
            set {
                this.SetJoin(24, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin26" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join26 {
            get {
                return this.Join[25];
            }
            set {
                this.SetJoin(25, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin27" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join27 {
            get {
                return this.Join[26];
            }
            set {
                this.SetJoin(26, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin28" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join28 {
            get {
                return this.Join[27];
            }
            set {
                this.SetJoin(27, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin29" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join29 {
            get {
                return this.Join[28];
            }
            set {
                this.SetJoin(28, value, true);
            }
        }

		[ LocalizedDisplayName( "DisplayNameFieldJoin30" )]
		[ LocalizedCategory( "DisplayNameFieldCategoryJoin" )]
		[ Editor( typeof( JoinEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverter( typeof( JoinConverter ) )]
		public virtual LayoutFileItemJoin Join30 {
            get {
                // Index 29 is the highest index any JoinN property uses. Join needs at least
                // thirty entries for this getter to succeed.
                return this.Join[29];
            }
            set {
                // The last settings slot follows the same write path as the others: a clone is
                // stored, then the barcode and size are refreshed.
                this.SetJoin(29, value, true);
            }
        }
        
        /// <summary>
        /// Stores a clone of value in slot index as one transaction. It returns at once when value
        /// is the object already stored. Otherwise the comparison chain below decides whether to
        /// skip. If it does not skip, the clone is written through SetFieldValue, and with update
        /// true the barcode and size are refreshed before the commit.
        /// </summary>
        public void SetJoin(int index, LayoutFileItemJoin value, bool update){
            // Reading Join[index] requires index to be within the Join array. Both settings and
            // value are dereferenced below, so neither may be null.
            LayoutFileItemJoin settings = this.Join[index];
            if (!object.ReferenceEquals(settings, value)) {

                // cancel starts true, and each line ANDs in one test. It stays true only if every
                // listed member agrees, both sides share one CalculateSettings instance, and the
                // last Expression test also holds. Any single mismatch lets the write go ahead.
                bool cancel = true;
                cancel = cancel && settings.Enabled == value.Enabled;
                cancel = cancel && settings.JoinType == value.JoinType;
                cancel = cancel && settings.Name == value.Name;
                cancel = cancel && settings.Text == value.Text;
                cancel = cancel && settings.ExCharNo == value.ExCharNo;
                cancel = cancel && settings.FieldName == value.FieldName;
                cancel = cancel && settings.FieldCopyStart == value.FieldCopyStart;
                cancel = cancel && settings.FieldCopyLength == value.FieldCopyLength;
                cancel = cancel && settings.Filling == value.Filling;
                // CalculateSettings is compared by reference, not by content. Two distinct
                // instances with identical contents count as a mismatch.
                cancel = cancel && object.ReferenceEquals(settings.CalculateSettings, value.CalculateSettings);
                cancel = cancel && !string.Equals(settings.CalculateSettings.Expression, value.CalculateSettings.Expression);

                // A transaction is started only after a difference is detected. When cancel stays
                // true, nothing is written and no transaction is opened.
                if (!cancel ) {
                    LayoutUndoTransaction transaction = StartTransaction();

                    try {
                        // 参照を受け渡すとundoは成功できない

                        LayoutFileItemJoin copySettins = (LayoutFileItemJoin)( value).Clone();
                        // The clone is written to position index of the Join field on
                        // mLayoutFileItem, within the transaction just started.
                        this.SetFieldValue(transaction, this.mLayoutFileItem, "Join", index, copySettins);
                        // With update false, the barcode and size are left as they were. Every
                        // JoinN setter here passes true.
                        if (update) {
                            try {
                                this.UpdateSearchBarcode(false);
                            } catch (WarningException ex ) {
                                // A WarningException is treated as advisory. It is shown with the
                                // application title and a warning icon, the new slot value stays,
                                // and SetSize still runs.
                                MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            } catch {
                                // Any other exception rolls this transaction back and is rethrown,
                                // so SetSize is skipped for that call.
                                this.RollbackTransaction(transaction);
                                throw;
                            }
                            // The size is recomputed only after the barcode update has succeeded
                            // or only warned, so it uses the updated join data.
                            SetSize();
                        }
                    }finally {
                        // Because this is in finally, CommitTransaction runs on every exit from
                        // the try. That includes after RollbackTransaction and a rethrow, and
                        // after an exception from Clone or SetFieldValue.
                        CommitTransaction(transaction);
                    }
                    
                }
            }
        }




        public bool GetIsEnabledJoin(int index) {
            // The result depends only on the item's DataType. It is true exactly when DataType is
            // DataTypes.Joined, whatever index is passed.
            return ( this.DataType == DataTypes.Joined );
        }

        /// <summary>
        /// 連結フィールドデータ1の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join1Enabled {
            get {
                // The getter reports the effective state computed by JoinEnabled, not the raw
                // Enabled flag. For example, a Text slot with Enabled true but empty Text reads
                // false here.
                return JoinEnabled[0];
            }
            set {
                // The setter writes the raw Enabled flag through SetJoinEnabled. Setting true on
                // an empty Text slot therefore still reads back false from the getter.
                this.SetJoinEnabled(0, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ2の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join2Enabled {
            get {
                // Each JoinNEnabled getter rebuilds the whole JoinEnabled array and picks one
                // entry. Reading all thirty flags scans Join thirty times.
                return JoinEnabled[1];
            }
            set {
                // SetJoinEnabled looks up a property descriptor by a name built from the slot
                // index plus "Enabled". Renaming these properties changes what that lookup finds.
                this.SetJoinEnabled(1, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ3の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join3Enabled {
            get {
                return JoinEnabled[2];
            }
            set {
                // The flag properties are Browsable(false), so they stay out of the grid. They are
                // reached from code or by descriptor name.
                this.SetJoinEnabled(2, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ4の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join4Enabled {
            get {
                return JoinEnabled[3];
            }
            set {
                this.SetJoinEnabled(3, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ5の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join5Enabled {
            get {
                return JoinEnabled[4];
            }
            set {
                this.SetJoinEnabled(4, value);
            }

        }


        /// <summary>
        /// 連結フィールドデータ6の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join6Enabled {
            get {
                return JoinEnabled[5];
            }
            set {
                this.SetJoinEnabled(5, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ7の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join7Enabled {
            get {
                return JoinEnabled[6];
            }
            set {
                this.SetJoinEnabled(6, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ8の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join8Enabled {
            get {
                return JoinEnabled[7];
            }
            set {
                this.SetJoinEnabled(7, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ9の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join9Enabled {
            get {
                return JoinEnabled[8];
            }
            set {
                this.SetJoinEnabled(8, value);
            }

        }


        /// <summary>
        /// 連結フィールドデータ10の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join10Enabled {
            get {
                return JoinEnabled[9];
            }
            set {
                this.SetJoinEnabled(9, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ11の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join11Enabled {
            get {
                return JoinEnabled[10];
            }
            set {
                this.SetJoinEnabled(10, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ12の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join12Enabled {
            get {
                // Index 11 here follows the same N-1 rule as the settings properties, so
                // Join12Enabled and Join12 refer to the same slot.
                return JoinEnabled[11];
            }
            set {
                this.SetJoinEnabled(11, value);
            }

        }

        /// <summary>
        ///連結フィールドデータ13の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join13Enabled {
            get {
                return JoinEnabled[12];
            }
            set {
                this.SetJoinEnabled(12, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ14の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join14Enabled {
            get {
                return JoinEnabled[13];
            }
            set {
                this.SetJoinEnabled(13, value);
            }

        }


        /// <summary>
        /// 連結フィールドデータ15の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join15Enabled {
            get {
                return JoinEnabled[14];
            }
            set {
                this.SetJoinEnabled(14, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ16の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join16Enabled {
            get {
                return JoinEnabled[15];
            }
            set {
                this.SetJoinEnabled(15, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ17の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join17Enabled {
            get {
                return JoinEnabled[16];
            }
            set {
                this.SetJoinEnabled(16, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ18の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join18Enabled {
            get {
                return JoinEnabled[17];
            }
            set {
                this.SetJoinEnabled(17, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ19の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join19Enabled {
            get {
                return JoinEnabled[18];
            }
            set {
                this.SetJoinEnabled(18, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ20の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join20Enabled {
            get {
                return JoinEnabled[19];
            }
            set {
                this.SetJoinEnabled(19, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ21の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join21Enabled {
            get {
                return JoinEnabled[20];
            }
            set {
                this.SetJoinEnabled(20, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ22の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join22Enabled {
            get {
                return JoinEnabled[21];
            }
            set {
                this.SetJoinEnabled(21, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ23の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join23Enabled {
            get {
                return JoinEnabled[22];
            }
            set {
                this.SetJoinEnabled(22, value);
            }
        
        }

        /// <summary>
        /// 連結フィールドデータ24の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join24Enabled {
            get {
                return JoinEnabled[23];
            }
            set {
                this.SetJoinEnabled(23, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ25の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join25Enabled {
            get {
                return JoinEnabled[24];
            }
            set {
                this.SetJoinEnabled(24, value);
            }


        }

        /// <summary>
        /// 連結フィールドデータ26の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join26Enabled {
            get {
                return JoinEnabled[25];
            }
            set {
                this.SetJoinEnabled(25, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ27の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join27Enabled {
            get {
                return JoinEnabled[26];
            }
            set {
                this.SetJoinEnabled(26, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ28の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join28Enabled {
            get {
                return JoinEnabled[27];
            }
            set {
                this.SetJoinEnabled(27, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ29の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join29Enabled {
            get {
                return JoinEnabled[28];
            }
            set {
                this.SetJoinEnabled(28, value);
            }

        }

        /// <summary>
        /// 連結フィールドデータ30の有効/無効
        /// </summary>
        [Browsable(false)]
        public bool Join30Enabled {
            get {

                // Index 29 is the last slot with a flag property. Join must hold at least thirty
                // entries, or this throws IndexOutOfRangeException.
                return JoinEnabled[29];
            }
            set {

                // Like every other flag setter, this passes the value straight to SetJoinEnabled
                // without changing it.
                this.SetJoinEnabled(29, value);
            }
        }

        /// <summary>
        /// Returns a new array with one entry per Join slot. A slot counts only when it is enabled
        /// and, for types that need content, that content is present. Writing to the returned array
        /// changes nothing stored.
        /// </summary>
        [Browsable(false)]
        public bool[] JoinEnabled {
            get {
                LayoutFileItemJoin[] joink = this.Join;
                int count = joink.Length;
                // The result has the same length as Join. An empty Join gives an empty array.
                bool[] results = new bool[count];
                for (int i = 0; i < count; i++) {
                    bool effective;
                    LayoutFileItemJoin join = joink[i];
                    // A disabled slot is false whatever its type or content.
                    if (join.Enabled) {

                        switch(join.JoinType){
                            // Input slots need no stored content, so enabling one is enough.
                            case DalleTro.Files.JoinTypes.Input:
                                effective = true;
                                break;

                            case DalleTro.Files.JoinTypes.Text:
                                // Both null and "" make a Text slot not effective.
                                effective = !(string.IsNullOrEmpty(join.Text));
                                break;

                            case DalleTro.Files.JoinTypes.BinaryData:
                                // BinaryData is dereferenced here, so an enabled BinaryData slot
                                // must hold a non-null array. A zero-length array counts as not
                                // effective.
                                effective = (join.BinaryData.Length > 0);
                                break;
                            
                            case DalleTro.Files.JoinTypes.ExChar:
                                // ExCharNo must be positive. A value of 0 or below marks the slot
                                // as not effective.
                                effective = (join.ExCharNo > 0);
                                break;
                            
                            case DalleTro.Files.JoinTypes.FieldCopy:
                                // A FieldCopy slot is effective only once it names a source field.
                                // A null or empty FieldName gives false.
                                effective = !(string.IsNullOrEmpty(join.FieldName));
                                break;

                            default:
                                // Any type not listed above, such as FieldCopyUserDefinition,
                                // counts as effective as soon as it is enabled, with no content
                                // check.
                                effective = true;
                                break;

                        }
                        
                    } else {
                        effective = false;
                    }
                    results[i] = effective;
                }
                return results;
            }
        }
        /// <summary>
        /// Turns slot index on or off as one transaction. It compares against the raw Enabled flag,
        /// so repeating the current value does nothing. Otherwise it validates the change, may
        /// replace space filling with zero filling, writes Enabled and Filling, refreshes the
        /// barcode and size, and commits.
        /// </summary>
        public void SetJoinEnabled(int index, bool value) {
            // Join[index] requires index to be within the Join array, and the entry must be
            // non-null.
            LayoutFileItemJoin join = Join[index];
            bool oldValue = join.Enabled;
            if (oldValue != value) {

                // The transaction is opened only when the flag really changes.
                LayoutUndoTransaction transaction = this.StartTransaction();

                try {


                    // ContextMenuStripのチェック用PropertyDescriptorを取得
                    string pathcyName = GetJoinPropertyName(index) + "Enabled";
                    // The descriptor is looked up by this name and passed to
                    // PropertyInputCheck.CheckInputJoinEnabled. That check runs before any field
                    // is written, so if it throws, Enabled and Filling keep their old values and
                    // finally still commits.
                    PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, pathcyName, false);
                    // 連結フィールドデータの有効無効チェック
                    Elements.PropertyInputCheck.CheckInputJoinEnabled(index, value, this, property);

                    // types starts as the current Filling, so Filling is written back unchanged
                    // unless the rule below replaces it.
                    FillingTypes types = join.Filling;
                    // The filling adjustment applies only when enabling. Disabling keeps whatever
                    // Filling the slot had.
                    if (value ) {

                        switch (join.JoinType) {
                            case JoinTypes.FieldCopy:
                            case JoinTypes.FieldCopyUserDefinition:
                                // When IsEnabledJoinSpaceFilling is false, enabling a FieldCopy or
                                // FieldCopyUserDefinition slot turns space filling into zero
                                // filling. For example, AlignLeftWithSpace becomes
                                // AlignRightWithZero, while AlignRightWithZero or any other
                                // filling is kept.
                                if (!this.IsEnabledJoinSpaceFilling) {
                                    switch (join.Filling) {
                                        case FillingTypes.AlignLeftWithSpace:
                                        case FillingTypes.AlignRightWithSpace:
                                            types = FillingTypes.AlignRightWithZero;
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                    // 埋め込みを0に変更
                    this.SetFieldValue(transaction, join, "Enabled", value);
                    // Enabled is written before Filling, both in the same transaction. Filling is
                    // written even when types equals the old value.
                    this.SetFieldValue(transaction, join, "Filling", types);
                    try {
                        // The barcode refresh runs after both fields are written, so it sees the
                        // new flag and filling.
                        this.UpdateSearchBarcode(false);
                    } catch (WarningException ex ) {
                        // As in SetJoin, a WarningException only shows a message. The written
                        // fields stay, and SetSize still runs.
                        MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    } catch {
                        // Any other failure rolls the transaction back and rethrows, skipping
                        // SetSize.
                        this.RollbackTransaction(transaction);
                        throw;
                    }

                    // The size is recomputed after the barcode refresh, using the updated slot
                    // state.
                    SetSize();
                } finally {
                    // The commit sits in finally, so it also runs after the input check throws or
                    // after a rollback and rethrow.
                    this.CommitTransaction(transaction);
                }
            }
        }

        /// <summary>
        /// 連結フィールドデータ1のタイプ
        /// </summary>
		[ LocalizedDisplayName( "DisplayNameFieldJoin1JoinType" )]
        [Browsable(false)]
        public JoinTypes Join1JoinType {
            get {
                // Reads entry 0 of JoinType. These type properties cover slots 1 to 16 with the
                // same N-1 index rule.
                return JoinType[0];
            }
            set {
                // Writes go through SetJoinType with the zero-based slot index. Nothing in this
                // property checks the value first.
                SetJoinType( 0, value );
            }
		}

        /// <summary>
        /// 連結フィールドデータ2のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin2JoinType")]
        [Browsable(false)]
        public JoinTypes Join2JoinType {
            get {
                // The type properties are Browsable(false) but still carry a localized display
                // name key. That key is available to code that reads their descriptors.
                return JoinType[1];
            }
            set {
                SetJoinType(1, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ3のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin3JoinType")]
        [Browsable(false)]
        public JoinTypes Join3JoinType {
            get {
                return JoinType[2];
            }
            set {
                SetJoinType(2, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ4のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin4JoinType")]
        [Browsable(false)]
        public JoinTypes Join4JoinType {
            get {
                return JoinType[3];
            }
            set {
                SetJoinType(3, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ5のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin5JoinType")]
        [Browsable(false)]
        public JoinTypes Join5JoinType {
            get {
                return JoinType[4];
            }
            set {
                SetJoinType(4, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ6のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin6JoinType")]
        [Browsable(false)]
        public JoinTypes Join6JoinType {
            get {
                return JoinType[5];
            }
            set {
                SetJoinType(5, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ7のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin7JoinType")]
        [Browsable(false)]
        public JoinTypes Join7JoinType {
            get {
                return JoinType[6];
            }
            set {
                SetJoinType(6, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ8のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin8JoinType")]
        [Browsable(false)]
        public JoinTypes Join8JoinType {
            get {
                return JoinType[7];
            }
            set {
                SetJoinType(7, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ9のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin9JoinType")]
        [Browsable(false)]
        public JoinTypes Join9JoinType {
            get {
                return JoinType[8];
            }
            set {
                SetJoinType(8, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ10のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin10JoinType")]
        [Browsable(false)]
        public JoinTypes Join10JoinType {
            get {
                return JoinType[9];
            }
            set {
                SetJoinType(9, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ11のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin11JoinType")]
        [Browsable(false)]
        public JoinTypes Join11JoinType {
            get {
                return JoinType[10];
            }
            set {
                SetJoinType(10, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ12のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin12JoinType")]
        [Browsable(false)]
        public JoinTypes Join12JoinType {
            get {
                return JoinType[11];
            }
            set {
                SetJoinType(11, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ13のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin13JoinType")]
        [Browsable(false)]
        public JoinTypes Join13JoinType {
            get {
                return JoinType[12];
            }
            set {
                SetJoinType(12, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ14のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin14JoinType")]
        [Browsable(false)]
        public JoinTypes Join14JoinType {
            get {
                return JoinType[13];
            }
            set {
                SetJoinType(13, value);
            }
        }

        /// <summary>
        /// 連結フィールドデータ15のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin15JoinType")]
        [Browsable(false)]
        public JoinTypes Join15JoinType {
            get {
                return JoinType[14];
            }
            set {
                SetJoinType(14, value);
            }
        }
        /// <summary>
        /// 連結フィールドデータ16のタイプ
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin16JoinType")]
        [Browsable(false)]
        public JoinTypes Join16JoinType {
            get {
                return JoinType[15];
            }
            set {
                // Slot 16, index 15, is the last slot with a JoinType property; higher slots have
                // settings and flag properties only.
                SetJoinType(15, value);
            }
        }
        #endregion
    }
}
