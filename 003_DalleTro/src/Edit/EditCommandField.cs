/*
 * Produces the edited value of a command field as an encoded buffer, along with a display text and
 * a result status kept in the EditField base. GetPreEditResult takes the field's stored value as
 * it is: text with its escape string turned into an ESC character, raw binary data, or nothing.
 * GetEditResult first checks the layout against the input device's limit on command fields. It
 * then either reuses the pre-edit value for text and binary fields or assembles a joined value,
 * and finally runs the base name and length checks. Exceptions inside the edit steps become result
 * states and messages; they are not thrown to the caller.
 */
using System;


namespace DalleTro.Edit
{
    /// <summary>EditCommandField class</summary>
    public class EditCommandField : EditField
    {
        //----- งโฯpฯ๒ -----


        /// <summary>ฤlม๊/ฬpvMยฆfี</summary>
        private EncodedString mData;


        //==================== EditCommandFieldNX ====================
        //--- Constructor ---

        /// <summary>dogbย๑ฺฬso๚ปDalleTro.Edit.EditCommandFieldNXฬถXAX๐ถฌทE</summary>
        /// <param name="commandField">EditsฮRpฟR}hRฺฬptB[h๐ฎยทCุศCถพฏยฤคฝขรA๚ปESgแ๋g๒</param>
        /// <exception cref="System.ArgumentNullException">commandค]NULLฬห, ๚ปobWFNgX๐ฦฏศห</exception>
        protected EditCommandField(Elements.LayoutItemCommandField commandField, Elements.LayoutItem.EditMode mode)
            : base(commandField, mode)
        {
            // The buffer is created with the field's encoding, which governs how text set into it
            // turns into the bytes returned by Data.
            mData = new EncodedString(commandField.Encoding);
        }


        //--- งtBp`[ ---

        /// <summary>ฤlม๊</summary>
        public byte[] Data
        {
            get
            {
                // Converts afresh on each call; after a failed or dumped edit the buffer has been
                // cleared, so this reflects the cleared buffer.
                byte[] data = mData.ToBytes();

                return data;
            }
        }


        //--- rผค\bh ---

        /// <summary>[ฟVky[WPre Edit=าฬsฉฐศ ฤlง๊ๆพICuWFNgฉ็ฤlๆพ</summary>
        /// <param name="commandField">DalleTro.Elements.LayoutItemCommandFieldObWFNg</param>
        /// <returns>EditCommandField^ ค]Edit=าฬsฉฐศ ฤlง๊ๆพIito</returns>
        public static EditCommandField GetPreEditResult(Elements.LayoutItemCommandField commandField, Elements.LayoutItem.EditMode mode)
        {
            // Each call builds a new instance, so results from different calls never share a
            // buffer.
            EditCommandField editedData = new EditCommandField(commandField, mode);

            editedData.PerformPreEdit();

            return editedData;
        }


        /// <summary>[ฟVky[WEdit ฤlง๊ๆพICuWFNgฉ็ฤlๆพ</summary>
        /// <param name="commandField">DalleTro.Elements.LayoutItemCommandFieldObWFNg</param>
        /// <param name="page">y[W</param>
        /// <returns>EditCommandField^ ค]Edit ฤlง๊ๆพIito</returns>
        public static EditCommandField GetEditResult(Elements.LayoutItemCommandField commandField, Elements.LayoutItem.EditMode mode, int page)
        {
            // The page number only reaches the joined-field path, where it is passed on to
            // GetEditField and EditJoin.
            EditCommandField editedData = new EditCommandField(commandField, mode);

            editedData.PerformEdit(page);

            return editedData;
        }


        //--- vChd ---

        /// <summary>[ฟ ฤlง๊ๆพh(Pre Edit=าฬsฉฐศ ฤlง๊ๆพIito)๐คsB</summary>
        protected void PerformPreEdit()
        {
            try
            {
                Elements.LayoutItemCommandField commandField = (Elements.LayoutItemCommandField)this.Field;

                switch (commandField.DataType)
                {
                    case Files.DataTypes.Text:
                        {
                            string text = commandField.Text;
                            string escapeString = commandField.EscapeString;


                            if (!string.IsNullOrEmpty(escapeString))
                            {
                                // Every occurrence of the escape string becomes the ESC control
                                // character (0x1B). For example, with escape string "<E>", the
                                // text "A<E>B" is stored as "A", ESC, "B". A null or empty escape
                                // string leaves the text unchanged.
                                text = text.Replace(escapeString, "\x001b");
                            }


                            // The same converted text goes into both the byte buffer and the
                            // display Text.
                            mData.SetValue(text);
                            this.Text = text;
                            this.Result = EditResultType.Normal;

                            break;
                        }


                    case Files.DataTypes.BinaryData:
                        {
                            mData.SetValue(commandField.BinaryData);
                            this.Text = mData.ToString();

                            break;
                        }


                    case Files.DataTypes.ExChar:
                    default:
                        {
                            // Extended-character and unknown data types produce an empty value but
                            // still a Normal result.
                            mData.Clear();

                            this.Text = string.Empty;
                            this.Result = EditResultType.Normal;

                            break;
                        }
                }
            }
            catch (Exception e)
            {
                // Any exception here is reported as an Error result carrying its message; nothing
                // is thrown to the caller.
                this.Result = EditResultType.Error;
                this.ErrorMessage = e.Message;
            }
        }


        /// <summary>[ฟ ฤlง๊ๆพh(Edit ฤlง๊ๆพIito)๐คsB</summary>
        /// <param name="page">y[W</param>
        protected void PerformEdit(int page)
        {
            //--- PIO ---

            Elements.LayoutItemCommandField commandField = (Elements.LayoutItemCommandField)this.Field;


            try
            {
                //--- [Xยคฉ็ วืptB[hJEg ---

                Finder.LayoutItemFinder finder = commandField.LayoutFinder;
                int fieldCount = 0;


                // Without a layout finder nothing is counted, so fieldCount stays 0 for the limit
                // check.
                if (finder != null)
                {
                    fieldCount = 0;


                    //--- ว๋sฑfฬIXgๆพ ---

                    System.Collections.Generic.IList<Elements.LayoutItem> idsw = finder.AdditionalItems;


                    //--- [XๆพAวืptB[hJEg ---

                    foreach (Elements.LayoutItem layoutItem in finder.UserItems)
                    {
                        // A user item counts when it is a command field, isn't among the finder's
                        // AdditionalItems, is an input field item and is printable. The count
                        // covers the whole layout, not just this field.
                        Elements.LayoutItemCommandField command = layoutItem as Elements.LayoutItemCommandField;


                        if (
                            (command != null)
                            &&
                            (idsw.Contains(command) == false)
                            &&
                            (command.IsInputFieldItem)
                            &&
                            (command.Printable == true)
                        )
                        {
                            fieldCount++;
                        }
                    }
                }


                //--- vCls ---

                PrinterInfos.InputDeviceInfo info = commandField.InputDeviceInfo;


                // With no input device info, no field-count limit is enforced.
                if (info != null)
                {
                    //--- ctBh}ฬ`FbN ---

                    int fieldCountMax = info.CommandFieldItemInfo.FieldCountMax;


                    // Fails only when the count exceeds the maximum. For example, with a maximum
                    // of 2, two qualifying fields pass, but a third makes this edit fail with the
                    // formatted message.
                    if (fieldCountMax < fieldCount)
                    {
                        string msg = string.Format
                            (
                                System.Globalization.CultureInfo.InvariantCulture,
                                DalleTro.Language.ErrorMessage.EditCommandMaxFieldError,
                                fieldCountMax
                            );


                        // Thrown inside the try, so the general catch below turns it into an Error
                        // result with this message and an empty value.
                        throw new InvalidOperationException(msg);
                    }
                }


                //--- งๆพ ---

                switch (commandField.DataType)
                {
                    case Files.DataTypes.Text:
                    case Files.DataTypes.BinaryData:
                        {
                            // Text and binary fields reuse the pre-edit value, after
                            // EditCommandText checks that the data type is enabled.
                            this.EditCommandText(commandField, this.Mode);
                            break;
                        }


                    case Files.DataTypes.Joined:
                        {
                            // Joined fields are assembled from other layout items for the given
                            // page.
                            this.EditCommandJoin(commandField, commandField.LayoutFinder, this.Mode, page);
                            break;
                        }


                    default:
                        {
                            // An unsupported data type ends as an Error result through the general
                            // catch.
                            throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
                        }
                }
            }
            catch (DumpInputDefaultValueRequiredException)
            {
                //--- vCfoCXฬlฆoG[ฬ๊ ---

                mData.Clear();
                // This exception type gets its own DumpDefaultInputValue result with an empty
                // value instead of Error. It must stay above the general catch, which would
                // otherwise take it.
                this.Text = string.Empty;
                this.Result = EditResultType.DumpDefaultInputValue;
            }
            catch (Exception ex)
            {
                // Any other failure clears both buffer and text, so no partial value survives
                // beside the Error result.
                mData.Clear();
                this.Text = string.Empty;
                this.Result = EditResultType.Error;
                this.ErrorMessage = ex.Message;
            }


            // A successful edit that produced no text is reported as NoData; Error and other
            // results keep their status even with empty text. The name and length checks that
            // follow run whatever the result, outside the try.
            if ((string.IsNullOrEmpty(this.Text)) && (this.Result == EditField.EditResultType.Normal))
            {
                //--- ๆพlช้๊ ---

                this.Result = EditResultType.NoData;
            }


            //--- tB[hผฬ`FbN ---

            this.CheckFieldName(commandField);


            //--- ณOฬ`FbN ---

            this.CheckLength(commandField);
        }


        //----- CvCx[g \bh -----

        /// <summary>ศRpG^4OQŨoฬptB[hๆพ</summary>
        /// <param name="command">DalleTro.Elements.LayoutItemFieldObWFNg</param>
        /// <param name="mode">[h</param>
        /// <exception cref="System.ArgumentNullException">commandค]NULLฬห, ๚ปobWFNgX๐ฦฏศห</exception>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">dictionaryแ&Keyเฬถพฏ</exception>
        /// <exception cref="System.InvalidOperationException">sฑเๆพฤภปฏซศๆะXvpeBๆพ๎๊ปฏซศ๊</exception>
        private void EditCommandText(Elements.LayoutItemCommandField command, Elements.LayoutItem.EditMode mode)
        {
            // Only Text and BinaryData have an enabled check here; a check that throws is reported
            // by PerformEdit as an Error.
            switch (command.DataType)
            {
                case Files.DataTypes.Text:
                    {
                        command.CheckEnabledDataTypeText();
                        break;
                    }


                case Files.DataTypes.BinaryData:
                    {
                        command.CheckEnabledDataTypeBinaryData();
                        break;
                    }
            }


            // A separate instance does the pre-edit so its value and status can be copied in. Its
            // error is re-thrown below, so PerformEdit's catch clears this instance's value and
            // records the message.
            var data = EditCommandField.GetPreEditResult(command, mode);


            // Copies the pre-edit buffer's content into this instance's own buffer instead of
            // sharing the other instance's buffer object.
            this.mData.SetValue(data.mData);

            this.Text = data.Text;

            this.Result = data.Result;


            if (this.Result == EditResultType.Error)
            {
                throw new InvalidOperationException(data.ErrorMessage);
            }
        }


        /// <summary>ๆMๆพSฤฬืsฑศRpG^RพฬptB[hๆพ</summary>
        /// <param name="command">DalleTro.Elements.LayoutItemCommandFieldObWFNg</param>
        private void EditCommandJoin(Elements.LayoutItemCommandField command, Finder.LayoutItemFinder finder, Elements.LayoutItem.EditMode mode, int page)
        {
            //--- [วืveBubN`FbN ---

            command.CheckEnabledDataTypeJoined();


            //--- วืveBubN}๐Edit ---

            EditField.CheckJoinItem(command);


            // The encoding is used only for the padded placeholder in the command modes.
            System.Text.Encoding encoding = command.Encoding;


            var tag = mode;

            switch (tag)
            {
                // In the command modes no real join is done: the field is evaluated in Design mode
                // only to surface errors, and a placeholder value is emitted.
                case Elements.LayoutItem.EditMode.ExCommand:
                case Elements.LayoutItem.EditMode.Command:
                    {
                        EditField editCommandField = command.GetEditField(Elements.LayoutItem.EditMode.Design, page);

                        // An error from the design-mode evaluation aborts the edit with that
                        // message.
                        if (editCommandField.Result == EditResultType.Error)
                        {
                            throw new InvalidOperationException(editCommandField.ErrorMessage);
                        }

                        PrinterInfos.InputDeviceInfo inputDeviceInfo = command.InputDeviceInfo;

                        // Missing device info counts as no advanced sequence numbering, so
                        // SequenceInfo is cleared.
                        bool flag = (inputDeviceInfo == null) ? (false) : (inputDeviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber);

                        if (flag)
                        {
                            this.SequenceInfo = EditField.EditJoinSequence(command, finder.AllFields);
                        }
                        else
                        {
                            this.SequenceInfo = null;
                        }


                        {
                            // The placeholder is an empty string filled by EditFilling (left
                            // alignment, spaces) to command.FieldLength in the field's encoding.
                            // The same text goes into the byte buffer.
                            this.Text = EditField.EditFilling(string.Empty, PrinterInfos.FillingTypes.AlignLeftWithSpace, command.FieldLength, encoding);

                            this.mData.SetValue(this.Text);
                        }


                        this.Result = EditField.EditResultType.Normal;
                        break;
                    }

                default:
                    {
                        bool dump;


                        // Other modes build the joined value with EditJoin, which replaces the
                        // buffer object outright instead of copying into it. Through dump, it also
                        // reports whether input is needed.
                        this.mData = EditField.EditJoin(command, finder, mode, page, null, out dump);

                        this.Text = this.mData.ToString();


                        // dump takes priority, so the result is Input even with empty text.
                        // Otherwise empty text gives NoData and anything else gives Normal.
                        if (dump)
                        {
                            this.Result = EditField.EditResultType.Input;
                        }
                        else if (this.Text.Length <= 0)
                        {
                            this.Result = EditField.EditResultType.NoData;
                        }
                        else
                        {
                            this.Result = EditField.EditResultType.Normal;
                        }

                        break;
                    }
            }
        }
    }
}
