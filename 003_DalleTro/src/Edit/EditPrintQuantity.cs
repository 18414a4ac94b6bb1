/*
 * Turns a print-quantity layout item into its edited quantity text and an edit result, based on
 * the item's data type: a fixed text, an input value, or a value read from a referenced field.
 * GetEditResult runs PerformEdit. For text and input, that path re-enters GetPreEditResult on a
 * fresh instance and turns an Error result there into an exception. PerformEdit then catches every
 * exception and records it in Result and ErrorMessage. The static EditPrintQuantityText parses the
 * quantity, decides when a blank value is allowed, and hands numbers to QuantityInputValueCheck,
 * whose range rules depend on data-set settings and the edit mode. StandardDataSetCheck and
 * SearchToJoin look fields up across project templates and join chains.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

using DalleTro.Projects;
using DalleTro.Finder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Language;


namespace DalleTro.Edit
{
    public class EditPrintQuantity : EditField
    {
        /// <summary>
        /// Shared by all instances and threads. SearchToJoin only ever sets it to true, when a
        /// joined Input field does not use the Numeric check type, and nothing in this class sets
        /// it back.
        /// </summary>
        public static bool numFlag = false;
        /// <summary>
        /// Protected, so instances come from the static factories below, which choose which pass
        /// runs.
        /// </summary>
        protected EditPrintQuantity( LayoutItemPrintQuantity printQuantity, LayoutItem.EditMode mode ) : base( printQuantity, mode )
        {
        }

        /// <summary>
        /// Hides the base factory and runs only the pre-edit pass, which formats the stored text or
        /// input value and never reads a referenced field.
        /// </summary>
        public static new EditPrintQuantity GetPreEditResult( LayoutItemPrintQuantity printQuantity, LayoutItem.EditMode mode )
        {
            EditPrintQuantity editPrintQuantity = new EditPrintQuantity( printQuantity, mode );
            editPrintQuantity.PerformPreEdit();
            return editPrintQuantity;
        }

        /// <summary>
        /// Hides the base factory and runs the full edit, including the enabled-type checks, dump
        /// default values and referenced fields.
        /// </summary>
        public static new EditPrintQuantity GetEditResult( LayoutItemPrintQuantity printQuantity, LayoutItem.EditMode mode )
        {
            EditPrintQuantity editPrintQuantity = new EditPrintQuantity( printQuantity, mode );
            editPrintQuantity.PerformEdit();
            return editPrintQuantity;
        }

        protected void PerformPreEdit()
        {
            LayoutItemPrintQuantity printQuantity = (LayoutItemPrintQuantity)Field;

            try {
                // Joined has no case here and lands in the default error; referenced values are
                // edited only by PerformEdit.
                switch( printQuantity.DataType ) {
                case DataTypes.Text:
                    {
                        string text = printQuantity.Text;
                        // Passes no reference field. For Text, a value that is not an integer is
                        // accepted only when it is blank and the item is DataSet, which gives an
                        // empty Text.
                        Text = EditPrintQuantityText( printQuantity, null, text, Mode );
                        Result = EditResultType.Normal;
                    }
                    break;

                case DataTypes.Input:
                    {
                        string data = printQuantity.InputValue;
                        Text = EditPrintQuantityText( printQuantity, null, data, Mode );
                        // Result stays Input even for a valid number, marking the value as coming
                        // from input.
                        Result = EditResultType.Input;
                    }
                    break;

                default:
                    throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditDataTypeError );
                }
            }
            catch( Exception exception ) {
                // Any failure, including range errors from EditPrintQuantityText, becomes an Error
                // result with its message kept, while Text keeps whatever it already held.
                Result = EditResultType.Error;
                ErrorMessage = exception.Message;
            }
        }

        protected void PerformEdit()
        {
            LayoutItemPrintQuantity printQuantity = (LayoutItemPrintQuantity)Field;
            // Read before the try so the catch below can pad the error text to the field's byte
            // length in this encoding.
            Encoding encoding = printQuantity.Encoding;

            try {
                switch( printQuantity.DataType ) {
                case DataTypes.Text:
                    // These helpers set Text and Result themselves and throw on failure, so the
                    // switch needs no result handling.
                    EditPrintQuantityText( printQuantity, Mode );
                    break;

                case DataTypes.Input:
                    EditPrintQuantityInput( printQuantity, Mode );
                    break;

                case DataTypes.Joined:
                    LayoutItemFinder finder = printQuantity.LayoutFinder;
                    EditPrintQuantityReference( printQuantity, finder, Mode );
                    break;

                default:
                    throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditDataTypeError );
                }
            }
            catch( DumpInputDefaultValueRequiredException ) {
                // Thrown only by the input path in dump modes when no valid default value exists,
                // and reported with empty Text instead of as an error.
                Text = string.Empty;
                Result = EditResultType.DumpDefaultInputValue;
            }
            catch( Exception exception ) {

                // A Text of "0" is kept in the error result. Any other text is replaced by spaces
                // padded to FieldLength, so a partly edited value is not left in place.
                if( !string.Equals( "0", Text ) ) {
                    Text = EditFilling( string.Empty, FillingTypes.AlignLeftWithSpace, printQuantity.FieldLength, encoding );
                }
                Result = EditResultType.Error;
                ErrorMessage = exception.Message;
            }

            // A successful edit that produced no text, such as a blank DataSet text, is reported
            // as NoData.
            if( string.IsNullOrEmpty( Text ) && Result == EditResultType.Normal ) {
                Result = EditResultType.NoData;
            }
        }

        private void EditPrintQuantityText( LayoutItemPrintQuantity printQuantity, LayoutItem.EditMode mode )
        {
            // Throws when the Text data type is not enabled; PerformEdit records that as an error.
            printQuantity.CheckEnabledDataTypeText();

            // Only the literal "0" is caught here. "00" parses to 0 and is judged later by
            // QuantityInputValueCheck, which also allows 0 when StandardDataSetCheck is true.
            if( printQuantity.Text == "0" && !printQuantity.DataSet ) {
                string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.PrintQuantityTextZeroError );
                throw new InvalidOperationException( message );
            }

            // Runs the pre-edit pass on a new instance and copies its output. An Error there is
            // rethrown so PerformEdit pads Text and records the message.
            EditPrintQuantity editPrintQuantity = EditPrintQuantity.GetPreEditResult( printQuantity, mode );
            Text = editPrintQuantity.Text;
            Result = editPrintQuantity.Result;
            if( Result == EditResultType.Error ) {
                throw new InvalidOperationException( editPrintQuantity.ErrorMessage );
            }
        }

        private void EditPrintQuantityInput( LayoutItemPrintQuantity printQuantity, LayoutItem.EditMode mode )
        {
            printQuantity.CheckEnabledDataTypeInput();
            
            // In Command mode no value is edited: the field is left as spaces of FieldLength and
            // marked Input, with no range check.
            if( mode == LayoutItem.EditMode.Command ) {
                Encoding encoding = printQuantity.Encoding;
                Text = EditFilling( string.Empty, FillingTypes.AlignLeftWithSpace, printQuantity.FieldLength, encoding );
                Result = EditResultType.Input;
            }
            else {
                switch( mode ) {
                
                case LayoutItem.EditMode.DumpPreview:
                case LayoutItem.EditMode.DumpPrint:
                    // Dump modes need a usable default input value; without one, the special
                    // exception makes PerformEdit return DumpDefaultInputValue.
                    if( !printQuantity.IsValidDumpInputDefaultValue ) {
                        throw new DumpInputDefaultValueRequiredException();
                    }
                    break;
                }

                // Other modes format InputValue, which must be blank or an integer from 0 to
                // CheckRangeMaxValueMax.
                EditPrintQuantity editPrintQuantity = EditPrintQuantity.GetPreEditResult( printQuantity, mode );
                Text = editPrintQuantity.Text;
                Result = editPrintQuantity.Result;
                if( Result == EditResultType.Error ) {
                    throw new InvalidOperationException( editPrintQuantity.ErrorMessage );
                }
            }
        }

        private void EditPrintQuantityReference( LayoutItemPrintQuantity printQuantity, LayoutItemFinder finder, LayoutItem.EditMode mode )
        {
            printQuantity.CheckEnabledDataTypeReference();

            CheckReferenceField( printQuantity );

            // Returns null only when the item is not Joined. Otherwise it returns a setting whose
            // CopyField is null unless an enabled field copy is set at join index 0.
            FieldCopySetting? fieldCopySetting = CheckQuantityReferenceItem( printQuantity );

            if( fieldCopySetting.HasValue ) {
                FieldCopySetting copySetting = fieldCopySetting.Value;
                // A default setting (no layout finder, join disabled, or a join type other than
                // FieldCopy) has no CopyField and stops here.
                if( copySetting.CopyField == null ) {
                    throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError );
                }
                DataTypes dataType = copySetting.CopyField.DataType;
                // A referenced Input field must use the Numeric check type unless it is a DataSet
                // field.
                if( dataType == DataTypes.Input && copySetting.CopyField.InputCharCheckType != InputCharCheckTypes.Numeric && !copySetting.CopyField.DataSet ) {
                    throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditPrintQuantityInputCheckError );
                }

                // Command and ExCommand are replaced by Design before the referenced field is
                // edited; other modes pass through unchanged.
                switch( mode ) {

                case LayoutItem.EditMode.Command:
                case LayoutItem.EditMode.ExCommand:
                    mode = LayoutItem.EditMode.Design;
                    break;
                }

                EditField editField = copySetting.CopyField.GetEditField( mode );
                // The referenced field's edited text is validated as a quantity. If that check
                // passes, the referenced field's own Result becomes this item's result.
                Text = EditPrintQuantityText( printQuantity, editField, editField.Text, mode );
                Result = editField.Result;
                if( Result == EditResultType.Error ) {
                    // Leading spaces are trimmed from ReferenceFieldName so the message shows just
                    // the name.
                    string fieldDisplayName = printQuantity.ReferenceFieldName.TrimStart( new char[] { ' ' } );
                    string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldDataError, fieldDisplayName, editField.ErrorMessage );
                    throw new InvalidOperationException( message );
                }
            }
            else {
                Result = EditResultType.NoData;
            }
        }

        /// <summary>
        /// Returns the quantity as a normalised integer string, or an empty string where a blank is
        /// allowed, and throws when neither fits. For example, "007" parses to 7, passes
        /// QuantityInputValueCheck if 7 is within range, and comes back as "7".
        /// </summary>
        public static string EditPrintQuantityText( LayoutItemPrintQuantity printQuantity, EditField referenceEditField, string quantityText, LayoutItem.EditMode mode )
        {
            string quantityNumberinged = quantityText;

        
            int quantityValue = 0;

            // True in the preview, test-print and dump modes. There a non-numeric value from a
            // referenced field is rejected even where data-set flags would otherwise let it pass
            // as blank.
            bool isJoined = mode == LayoutItem.EditMode.DumpPreview ||
                            mode == LayoutItem.EditMode.DumpPrint ||
                            mode == LayoutItem.EditMode.Preview ||
                            mode == LayoutItem.EditMode.TestPrint;
            // On failure TryParse leaves quantityValue at 0, which the branches that fall through
            // below rely on.
            if( !int.TryParse( quantityText, out quantityValue ) ){//Text(固定値もしくは参照フィールド)がデフォルトの場合
                // Only leading spaces are removed, so a value of all spaces counts as blank.
                quantityText = quantityText.TrimStart( new char[] { ' ' } );
                if( printQuantity.DataType == DataTypes.Input ) {//入力の場合
                    if( !string.Equals( quantityText, "" ) ){
                        throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditPrintQuantityInputCheckError );
                    }
                    else {
                        return "";
                    }
                }
                else if( printQuantity.DataType == DataTypes.Text ) {//Textの場合
                    // A blank fixed text is accepted only when the item is DataSet; any other
                    // non-numeric text is an error.
                    if( !printQuantity.DataSet || !string.Equals( quantityText, "" ) ) {
                        throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditPrintQuantityInputCheckError );
                    }
                    else {
                        return "";
                    }
                }
                else if( printQuantity.DataType == DataTypes.Joined ) {//参照の場合

                    // Without a reference field, as in the pre-edit pass, a Joined item is
                    // reported with the range error message.
                    if( referenceEditField != null ) {
                        switch( referenceEditField.Field.DataType ) {

                        case DataTypes.Text:
                            // Groups as (referenced field not DataSet and this item not a standard
                            // data set) or isJoined. Outside the output modes, if either flag is
                            // set, any non-numeric referenced text is returned as blank.
                            if( !referenceEditField.Field.DataSet && !StandardDataSetCheck( printQuantity ) || isJoined ) {
                                throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditPrintQuantityInputCheckError );
                            }
                            else {
                                return ""; 
                            }

                        case DataTypes.Input:
                            // Same grouping as above, but a blank value is still accepted when the
                            // test is true. When the test is false, any non-numeric text becomes
                            // blank.
                            if( !referenceEditField.Field.DataSet && !StandardDataSetCheck( printQuantity ) || isJoined ) { 
                                if( !string.IsNullOrEmpty( quantityText ) ) {
                                    throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditPrintQuantityInputCheckError );
                                }
                                else {
                                    return "";
                                }
                            }
                            else {
                                return "";
                            }

                        case DataTypes.Joined:
                             bool inputJoinCheck = referenceEditField.Field.GetIsContainInputJoinItem( referenceEditField.Mode );//入力フィールド結合されているか
                             bool dataSetJoinCheck = referenceEditField.Field.GetIsContainDataSetJoinItem( referenceEditField.Mode );//データセットフィールド結合されているか
                             bool dataSetCheck = StandardDataSetCheck( referenceEditField.Field ); //標準データセットかどうか
                             if( !inputJoinCheck ) {//入力結合なし
                                 // With no input join, a non-numeric value passes as blank only if
                                 // a data set is joined or the referenced field is a standard data
                                 // set, and the mode is not an output mode.
                                 if( !dataSetJoinCheck && !dataSetCheck || isJoined ) { 
                                    throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditPrintQuantityInputCheckError );
                                 }
                                 else  {
                                    return "";
                                 }
                             }
                            else { //入力フィールド結合あり
                                 // When isJoined is true the inner isJoined test rejects a blank
                                 // value as well.
                                 if( !dataSetJoinCheck && !dataSetCheck || isJoined ) { 
                                    if( !string.IsNullOrEmpty( quantityText ) || isJoined ) {
                                        throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditPrintQuantityInputCheckError );
                                    }
                                    else {
                                        return "";
                                    }
                                }
                                else {
                                    // Reached only outside the output modes with a data set joined
                                    // or standard, so the value is returned as blank.
                                    return "";
                                 }
                            }
                        // Any other referenced data type leaves this switch and reaches the range
                        // check with quantityValue 0.
                        default:
                            break;
                        }
                    }
                    else {
                        // The message is filled with the range 1 to CheckRangeMaxValueMax.
                        string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditPrintQuantityValueError, 1, printQuantity.CheckRangeMaxValueMax );
                        throw new ArgumentException( message );
                    }
                }
            }

            // Passes the referenced field's edit mode, or null when there is none. The
            // Joined-to-Joined check in QuantityInputValueCheck reads its Value, which throws when
            // it is null.
            QuantityInputValueCheck( printQuantity, quantityValue, ( referenceEditField == null ) ? (LayoutItem.EditMode?)null : referenceEditField.Mode );

            // Formatting the parsed value drops padding and leading zeros, so " 12" becomes "12".
            quantityNumberinged = quantityValue.ToString();

            return quantityNumberinged;
        }

        /// <summary>
        /// Builds the copy setting from join slot 0 only; the other entries of the join arrays are
        /// not read.
        /// </summary>
        protected static FieldCopySetting? CheckQuantityReferenceItem( LayoutItemPrintQuantity quantity )
        {

            // A null result tells EditPrintQuantityReference that there is nothing to copy and the
            // result is NoData.
            if( quantity.DataType != DataTypes.Joined ) {
                return null;
            }

            // フィールドの入力値を見るため、全ステートを集める
            List<FieldCopySetting> states = new List<FieldCopySetting>();

            LayoutItemFinder finder = quantity.LayoutFinder;
            FieldCopySetting setting = new FieldCopySetting();
            if( finder == null ) {
                // 帳票が無い（フィールド編集中である）場合
            }
            else {

                bool   joinEnabled = quantity.JoinEnabled[ 0 ];
                JoinTypes joinType = quantity.JoinType[ 0 ];
                LayoutItemField joinField = quantity.JoinField[ 0 ];
                int    joinCopyStart = quantity.JoinFieldCopyStart[ 0 ];
                int    joinCopyLength = quantity.JoinFieldCopyLength[ 0 ];
                FillingTypes joinFilling = quantity.JoinFilling[ 0 ];
                JoinTypes joinJoinType = quantity.JoinType[ 0 ];
                EditTypes joinFieldCopyEditType = quantity.JoinFieldCopyEditType[ 0 ];

                // When the join is disabled or its type is not FieldCopy, the returned setting
                // stays default and states stays empty.
                if( joinEnabled == true ) {
                    switch( joinType ) {
                    case JoinTypes.FieldCopy:
                        if( joinField == null ) {
                            throw new InvalidOperationException( DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError );
                        }

                        setting.CopyField = joinField;
                        setting.CopyStart = joinCopyStart;
                        // The copy length is taken from the joined field's ReferenceFieldLength.
                        setting.CopyLength = joinField.ReferenceFieldLength;
                        setting.Filling = joinFilling;
                        setting.JoinType = joinJoinType;
                        setting.EditType = joinFieldCopyEditType;

                        states.Add( setting );
                        break;
                    }
                }
            }

            // Runs even with an empty list, for example when no layout finder exists.
            CheckCopyFields( quantity, states );

            // For a Joined item this always returns a value, even when no field copy was set up.
            return new FieldCopySetting?( setting ); 
        }

        /// <summary>
        /// Enforces the numeric range of an already parsed quantity. The rules depend on the item's
        /// data type and, for Joined items, on the referenced field's type and data-set state. A
        /// violation throws ArgumentException with a formatted message; other data types are not
        /// checked.
        /// </summary>
        protected static void QuantityInputValueCheck( LayoutItemPrintQuantity printQuantity, int quantityValue, LayoutItem.EditMode? mode )
        {
            switch( printQuantity.DataType ) {
            case DataTypes.Input:
                // Input allows 0 up to CheckRangeMaxValueMax. With a maximum of 999, 0 passes and
                // 1000 fails.
                if( quantityValue < 0 || printQuantity.CheckRangeMaxValueMax < quantityValue ) {
                    string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputRangeError, printQuantity.DefaultName, 1, printQuantity.CheckRangeMaxValueMax );
                    throw new ArgumentException( message );
                }
                break;

            case DataTypes.Text:
                int min = 1;
                // Zero is allowed only for DataSet or standard data-set items; otherwise the range
                // starts at 1.
                if( printQuantity.DataSet || StandardDataSetCheck( printQuantity ) ) {
                    min = 0;
                }
                if( quantityValue < min || printQuantity.CheckRangeMaxValueMax < quantityValue ) {
                    string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputRangeError, printQuantity.DefaultName, min, printQuantity.CheckRangeMaxValueMax );
                    throw new ArgumentException( message );
                }
                break;

            case DataTypes.Joined:
                if( printQuantity.PrintQuantityReferenceField.DataType == DataTypes.Text ) {
                    // A referenced text that is a DataSet or standard data-set field gets no range
                    // check at all.
                    if( !printQuantity.PrintQuantityReferenceField.DataSet && !StandardDataSetCheck( printQuantity.PrintQuantityReferenceField ) ) {
                        if( quantityValue < 1 || printQuantity.CheckRangeMaxValueMax < quantityValue ) {
                            string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputRangeError, printQuantity.DefaultName, 1, printQuantity.CheckRangeMaxValueMax );
                            throw new ArgumentException( message );
                        }
                    }
                }
                else if( printQuantity.PrintQuantityReferenceField.DataType == DataTypes.Input ) {
                    if( !printQuantity.PrintQuantityReferenceField.DataSet && !StandardDataSetCheck( printQuantity.PrintQuantityReferenceField ) ) {
                        // A referenced input that is not a data-set field must be Numeric and not
                        // negative; no upper limit applies on this path.
                        if( printQuantity.PrintQuantityReferenceField.InputCharCheckType != InputCharCheckTypes.Numeric ) {
                            string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditPrintQuantityInputCheckError );
                            throw new ArgumentException( message );
                        }
                        if( quantityValue < 0 ) {
                            string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputNoNegativeValueError, printQuantity.PrintQuantityReferenceField.Name );
                            throw new ArgumentException( message );
                        }
                    }
                }
                else if( printQuantity.PrintQuantityReferenceField.DataType == DataTypes.Joined ) {

                    // mode must have a value here, because Value throws InvalidOperationException
                    // when it is null.
                    bool inputJoinCheck = printQuantity.PrintQuantityReferenceField.GetIsContainInputJoinItem( mode.Value );
                    bool dataSetJoinCheck = printQuantity.PrintQuantityReferenceField.GetIsContainDataSetJoinItem( mode.Value ); 
                    bool dataSetCheck = StandardDataSetCheck( printQuantity.PrintQuantityReferenceField );
                    bool isJoined = mode.Value == LayoutItem.EditMode.Preview ||
                                     mode.Value == LayoutItem.EditMode.TestPrint ||
                                     mode.Value == LayoutItem.EditMode.DumpPreview ||
                                     mode.Value == LayoutItem.EditMode.DumpPrint;
                     if( inputJoinCheck && !isJoined ) {//入力項目が結合されており，ダンプ実行時でない場合
                        if( !( dataSetJoinCheck || dataSetCheck ) ) {//データセットが結合されていない場合

                            if( quantityValue < 0 ) {
                                string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputNoNegativeValueError, printQuantity.PrintQuantityReferenceField.Name );
                                throw new ArgumentException( message );
                            }
                        }
                    }
                    else {
                        // Reached in output modes or when no input is joined. The range 1 to max
                        // applies unless a data set is joined or standard and the mode is not an
                        // output mode. For example, in Preview with a data set joined, isJoined is
                        // true and a quantity of 0 fails.
                        if( !( ( dataSetJoinCheck || dataSetCheck ) && !isJoined ) ) {
                            if( quantityValue < 1 || printQuantity.CheckRangeMaxValueMax < quantityValue ) {
                                string message = string.Format( CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputRangeError, printQuantity.DefaultName, 1, printQuantity.CheckRangeMaxValueMax );
                                throw new ArgumentException( message );
                            }
                        }
                    }
                }
                break;
            }
        }


        /// <summary>
        /// Finds the template whose No matches the field's layout number and returns the DataSet
        /// flag of the first item there with the same Name, or false if there is none. The outer
        /// loop continues after a match, so a later template with the same No overwrites the
        /// result. LayoutFinder, ProjectFinder and Project must be set.
        /// </summary>
        public static bool StandardDataSetCheck( LayoutItemField field )
        {
            bool result = false;
            int layoutNumber = field.LayoutFinder.LayoutNo;
            ProjectItemFinder finder = field.ProjectFinder;
            Project project = finder.Project;
            foreach( ProjectTemplate projectTemplate in project.Templates) {

                if( projectTemplate.No == layoutNumber ) {
                    IList<LayoutItem> layoutItemList = projectTemplate.GetLayout().AllItems;

                    foreach( LayoutItem layoutItem in layoutItemList ) {
                        if( layoutItem.Name.Equals( field.Name ) ) {
                            result = layoutItem.DataSet;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reports whether any field named in this field's joins is an Input field, either directly
        /// or through the joins of other matched fields. As a side effect it sets numFlag when such
        /// an Input field is not Numeric.
        /// </summary>
        public static bool SearchToJoin( LayoutItemField field ) {
            
            int iStatus = 0;
            bool bStatus = false;
            // Takes up to 30 join names. Slots left null never match, because string.Equals with
            // null returns false.
            string[] joinFieldName = new string[ 30 ];

            // 結合データを配列化(フィールドと条件のみに絞る)
            LayoutFileItemJoin[] join = field.Join;
            LayoutItemFinder finder = field.LayoutFinder;
            IList<LayoutItemField> fList = finder.AllFields;

            // Entries with an empty FieldName are skipped, so only named join parts are collected.
            for( int i = 0; i < join.Length; i++ ){
                if( !join[ i ].FieldName.Equals( "" ) ){
                    joinFieldName[ iStatus++ ] = join[ i ].FieldName;
                }
            }

            // フィールド
            for( int i = 0; i < fList.Count; i++ ) {

                // 結合部品に指定されたフィールド(文字削除・連結は含めない)
                for( int j = 0; j < joinFieldName.Length; j++ ) {
                    // Join names are compared with DisplayName, not Name.
                    if( fList[ i ].DisplayName.Equals( joinFieldName[ j ] ) ) {

                        // テキスト
                        if( fList[ i ].DataType.Equals( DataTypes.Text ) ) {
                            // A Text field adds nothing. The break only leaves the name loop, so
                            // the scan moves on to the next field.
                            break;
                        }
                        else if( fList[ i ].DataType.Equals( DataTypes.Input ) ) {
                            bStatus = true;
                            if( fList[ i ].InputCharCheckType.Equals( InputCharCheckTypes.Numeric ) ) {
                                break;
                            }
                            else {
                                numFlag = true;
                                break;
                            }
                        }
                        else {
                          // A field of any other type is searched recursively through its own
                          // joins, and a true result is kept through the |=.
                          bStatus |= SearchToJoin( fList[ i ] );
                        }
                    }
                }
            }
            return bStatus;
        }
    }
}
