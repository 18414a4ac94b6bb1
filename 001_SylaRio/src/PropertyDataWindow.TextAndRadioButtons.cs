/*
 * Turns edits in the property panel's text boxes and radio buttons into writes on CurrentObject,
 * which may be a project, layout item, group or field. Each handler returns at once while
 * mDataLoading is set, then casts CurrentObject to the one type it edits and returns if the cast
 * fails. When mActivating is set, the radio button handlers copy the model value into the buttons
 * instead of writing; otherwise they store the checked choice and call OnPropertyValueChanged. On
 * failure the radio button handlers show a message box and call LoadProperty so the controls match
 * the model again. Text boxes commit through TextBox_Validating, which the Enter key also calls,
 * and the help button turns the object's type into a help keyword.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.Help;
using SylaRio.Language;
using SylaRio.PropertyDataDialog;

namespace SylaRio
{
    public partial class PropertyDataWindow : DockContent, IMessageFilter, INotifyPropertyValueChanged, INotifyPropertyFontValueChanged, INotifyPropertyVerticalRelativePositionValueChanged
    {
        #region プロパティに対する操作を受け付けるメソッド

        /// <summary>
        /// Only Tag is set here. The handler neither changes the text nor sets Handled, so the key
        /// is still typed into the box as usual.
        /// </summary>
        private void textBoxItemName_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Control characters such as Backspace or Enter leave Tag null, so only printable
                // input is recorded.
                if (char.IsControl(e.KeyChar))
                    textBoxItemName.Tag = null;
                else
                    textBoxItemName.Tag = e.KeyChar;
            }
            catch (Exception err)
            {
                // A failure is shown as a warning, and the key press still goes ahead because
                // Handled is never set.
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Text changes are not handled here. The item name reaches the model only when
        /// TextBox_Validating runs, either when focus leaves the box or when Enter is pressed.
        /// </summary>
        private void textBoxItemName_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Selecting everything on entry lets the next keystroke replace the whole value.
        /// </summary>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a TextBox is ignored.
                TextBox tb = sender as TextBox;
                if (tb != null)
                    tb.SelectAll();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Shared by the panel's text boxes. Enter commits the text, Escape discards it by
        /// reloading, and every other key passes through untouched because Handled is never set.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                if (tb == null)
                    return;

                if (tb == textBoxItemName)
                {
                    // KeyDown fires before KeyPress for every key typed in the item name box. The
                    // kana value and the Tag are cleared here, and KeyPress then stores the
                    // character again if it is printable. After each keystroke, Tag holds the last
                    // printable character, or null.
                    mLayoutNameKana = null;
                    textBoxItemName.Tag = null;
                }

                // KeyData includes the modifier flags, so Shift+Enter or Ctrl+Escape match neither
                // case and are ignored, just like ordinary keys.
                Keys k = e.KeyData;
                switch (k)
                {
                    case Keys.Return:
                        // Enter commits at once by calling the validation handler with a new
                        // CancelEventArgs. A Cancel set inside it is not seen here, and focus
                        // stays in the box either way.
                        this.TextBox_Validating(sender, new CancelEventArgs());
                        // Select puts focus back in the box, and SelectAll highlights the
                        // committed text so that the next keystroke replaces it.
                        tb.Select();
                        tb.SelectAll();
                        break;
                    case Keys.Escape:
                        // Escape reloads every control from the current object, which throws away
                        // any uncommitted text in this box.
                        this.LoadProperty();
                        // Once the reload has put the stored value back, the whole text is
                        // selected, just as after Enter.
                        tb.Select();
                        tb.SelectAll();
                        break;
                }
            }
            catch (Exception err)
            {
                // Failures from the validation or the reload land here as a warning, and the key
                // is still processed by the box.
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Commits one of four boxes into CurrentObject: the item name, print quantity name, search
        /// name or date-time delimiter. The order is: guards, then the internal-name check and
        /// extension prompt, then the write under a wait cursor, then a change test and
        /// notifications. A TextBox not among the four writes nothing.
        /// </summary>
        private void TextBox_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Both pairs start as null. In every branch that does not apply they stay null,
                // and the change test below then finds null equal to null.
                string oldValue = null;
                string newValue = null;
                string oldSearchName = null;
                string newSearchName = null;
                // Filling the controls from the model raises the same events. This flag stops
                // those events from writing back into the object being loaded.
                if (this.mDataLoading)
                    return;
                // Hidden boxes still raise Validating when focus moves. Values from controls that
                // do not apply to the current object must not be stored.
                if (!((Control)sender).Visible)
                    return;
                // The Visible test above has already cast the sender to Control, so a control that
                // is not a TextBox stops here without any write.
                TextBox tb = sender as TextBox;
                if (tb == null)
                    return;

                // Only internal projects get the character check and the extension prompt. Every
                // other object goes straight to the write below.
                if (this.CurrentObject is ProjectInternal)
                {
                    ProjectInternal pi = (ProjectInternal)this.CurrentObject;
                    // The name characters are checked before any model change. If the check
                    // throws, the outer handler shows the message and nothing is renamed.
                    PropertyInputCheck.CheckInputInternalNameCharacter(pi.IsTypeFile, tb.Text);
                    if (pi.IsTypeFile)
                    {
                        // Only file-type internal projects carry an extension. If the old name has
                        // one and the new extension differs, ignoring case, the user must confirm.
                        // For example, renaming "a.txt" to "a.TXT" gives no prompt, but "a.txt" to
                        // "a.csv" does.
                        string beforeExtension = Path.GetExtension(pi.Name);
                        // Path.GetExtension returns the extension with its dot, or an empty string
                        // when there is none. An old name with no extension never prompts, as in
                        // "a" to "a.txt", but removing one does: "a.txt" to "a" compares ".txt"
                        // with "" and asks.
                        string afterExtension = Path.GetExtension(tb.Text);
                        if (! string.IsNullOrEmpty(beforeExtension) && ! beforeExtension.Equals(afterExtension, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Answering Yes falls through to the write below, which stores the new
                            // name with its new extension.
                            DialogResult result = MessageBox.Show(MessageString.WarningChangeExtension, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (result == DialogResult.No)
                            {
                                // Answering No puts the old name back and returns before anything
                                // is written to the model.
                                tb.Text = pi.Name;
                                tb.SelectAll();

                                //アクティブにしないと、初回だけ失敗する。
                                this.Activate();
                                return;
                            }
                        }
                    }
                }
                try
                {
                    try
                    {
                        // The wait cursor covers the setters and, for layout items, the reference
                        // update over every user item in the layout. The finally block below
                        // restores the cursor.
                        Cursor.Current = Cursors.WaitCursor;
                        // Which model property is written depends on the box that raised the
                        // event. If the box does not match the current object's type, both values
                        // stay null and nothing is notified.
                        if (sender == this.textBoxItemName)
                        {
                            // CurrentObject is read once, and every type test in this branch uses
                            // that same reference.
                            object obj = this.CurrentObject;

                            //プロジェクトの場合
                            if (obj is ProjectBase)
                            {
                                // ProjectBase is tested before LayoutItem and LayoutGroup, and
                                // only the first matching branch renames.
                                ProjectBase ip = (ProjectBase)obj;
                                oldValue = ip.Name;
                                ip.Name = tb.Text;
                                newValue = ip.Name;

                                //検索名設定可能なら修正
                                ProjectLayout pl = obj as ProjectLayout;
                                // When the search name box is shown, renaming a layout commits the
                                // search name in the same step. The change check also compares the
                                // old and new search names.
                                if (pl != null && this.textBoxSearchName.Visible)
                                {
                                    oldSearchName = pl.SearchName;
                                    pl.SearchName = this.textBoxSearchName.Text;
                                    newSearchName = pl.SearchName;
                                }
                            }
                            //レイアウト項目の場合
                            else if (obj is LayoutItem)
                            {
                                // After a layout item is renamed, references to its old name are
                                // moved to the new name. These are the item's own upper and lower
                                // limit reference names, and the underlying-object names of the
                                // user items in the same layout.
                                LayoutItem li = (LayoutItem)obj;
                                oldValue = li.Name;
                                li.Name = tb.Text;
                                newValue = li.Name;

                                //制限値基準項目を修正
                                if (!string.IsNullOrEmpty(li.Settings.UpperLimitReferenceFieldName))
                                {
                                    // Equals is ordinal and case-sensitive, so only a reference
                                    // that exactly matches the old name is rewritten. For example,
                                    // with an old name "Price", a limit reference "price" is left
                                    // unchanged.
                                    if (li.Settings.UpperLimitReferenceFieldName.Equals(oldValue))
                                        li.Settings.UpperLimitReferenceFieldName = newValue;
                                }
                                // Only the renamed item's own limit settings are checked here. The
                                // loop below rewrites underlying-object names only, not limit
                                // references held by other items.
                                if (!string.IsNullOrEmpty(li.Settings.LowerLimitReferenceFieldName))
                                {
                                    if (li.Settings.LowerLimitReferenceFieldName.Equals(oldValue))
                                        li.Settings.LowerLimitReferenceFieldName = newValue;
                                }

                                //基礎項目参照名を修正
                                foreach (LayoutItem item in li.LayoutFinder.UserItems)
                                {
                                    // 長さ
                                    if (item is DalleTro.Elements.LayoutItemLine)
                                    {
                                        // A line holds two name references, one for its length
                                        // source and one for its position source, and each is
                                        // rewritten on its own when it equals the old name.
                                        LayoutItemLine line = (DalleTro.Elements.LayoutItemLine)item;
                                        if (! string.IsNullOrEmpty(line.UnderlyingObjectLength))
                                        {
                                            if (line.UnderlyingObjectLength.Equals(oldValue))
                                                line.UnderlyingObjectLength = newValue;
                                        }
                                        if (!string.IsNullOrEmpty(line.UnderlyingObject))
                                        {
                                            if (line.UnderlyingObject.Equals(oldValue))
                                                line.UnderlyingObject = newValue;
                                        }
                                    }
                                    else if (item is DalleTro.Elements.LayoutItemFrame)
                                    {
                                        // A frame likewise holds a height source and a position
                                        // source, and each is checked separately against the old
                                        // name.
                                        LayoutItemFrame frame = (DalleTro.Elements.LayoutItemFrame)item;
                                        if (!string.IsNullOrEmpty(frame.UnderlyingObjectHeight))
                                        {
                                            if (frame.UnderlyingObjectHeight.Equals(oldValue))
                                                frame.UnderlyingObjectHeight = newValue;
                                        }
                                        if (!string.IsNullOrEmpty(frame.UnderlyingObject))
                                        {
                                            if (frame.UnderlyingObject.Equals(oldValue))
                                                frame.UnderlyingObject = newValue;
                                        }
                                    }
                                    else
                                    {
                                        // Every item type other than line and frame has a single
                                        // UnderlyingObject reference to check.
                                        if (!string.IsNullOrEmpty(item.UnderlyingObject))
                                        {
                                            if (item.UnderlyingObject.Equals(oldValue))
                                                item.UnderlyingObject = newValue;
                                        }
                                    }
                                }


                            }
                            //レイアウト群の場合
                            else if (obj is LayoutGroup)
                            {
                                // Groups are renamed without any reference update.
                                LayoutGroup lg = (LayoutGroup)obj;
                                oldValue = lg.Name;
                                lg.Name = tb.Text;
                                newValue = lg.Name;
                            }
                            // それ以外
                            else
                            {
                                oldValue = null;
                                newValue = null;
                            }
                        }
                        else if (sender == this.textBoxQuantityName)
                        {
                            // Only a Project holds the print quantity name. For any other current
                            // object this box writes nothing and raises nothing.
                            Project p = this.CurrentObject as Project;
                            if (p == null)
                            {
                                oldValue = null;
                                newValue = null;
                            }
                            else
                            {
                                oldValue = p.PrintQuantityName;
                                p.PrintQuantityName = tb.Text;
                                newValue = p.PrintQuantityName;
                            }
                        }
                        else if (sender == this.textBoxSearchName)
                        {
                            // Editing the search name box on its own writes only SearchName. The
                            // oldSearchName and newSearchName pair stays null here, so the change
                            // test depends on oldValue and newValue alone.
                            ProjectLayout pl = this.CurrentObject as ProjectLayout;
                            if (pl == null)
                            {
                                oldValue = null;
                                newValue = null;
                            }
                            else
                            {
                                oldValue = pl.SearchName;
                                pl.SearchName = tb.Text;
                                newValue = pl.SearchName;
                            }
                        }
                        else if (sender == this.textBoxDateTimeDelimiter)
                        {
                            // tb.Text goes to the setter unchanged, and an empty box passes an
                            // empty string. A date-time item then counts as changed only if the
                            // value it stores differs from the earlier delimiter.
                            LayoutItemDateTime li = this.CurrentObject as LayoutItemDateTime;
                            if (li == null)
                            {
                                oldValue = null;
                                newValue = null;
                            }
                            else
                            {
                                oldValue = li.DateTimeDelimiter;
                                li.DateTimeDelimiter = tb.Text;
                                newValue = li.DateTimeDelimiter;
                            }
                        }
                        else
                        {
                            oldValue = null;
                            newValue = null;
                        }
                        // Notifies only when the stored value really changed. String != compares
                        // contents, so retyping the same name raises nothing. Setters may
                        // normalise the input, so both sides are compared after the set, not
                        // against tb.Text.
                        if (oldValue != newValue || oldSearchName != newSearchName)
                        {
                            // For example, renaming "A" to "A" with the search name unchanged
                            // raises nothing. Keeping "A" but changing the search name from "x" to
                            // "y" still notifies, because the second comparison is true.
                            this.OnPropertyValueChanged();
                            // CurrentObject is read again here because obj from the item name
                            // branch is out of scope.
                            object obj = this.CurrentObject;
                            // Only named objects (projects, layout items, groups) appear in the
                            // project window, so only they need it refreshed. Quantity name and
                            // delimiter edits skip this.
                            if (obj is ProjectBase || obj is LayoutItem || obj is LayoutGroup)
                                this.OnProjecWindowUpdateForPropertyValueChanged();
                        }
                    }
                    catch (Exception err)
                    {
                        // Setting Cancel keeps focus in the text box, so the user has to correct
                        // the value or choose Cancel before leaving it.
                        e.Cancel = true;
                        //アクティブにしないと、フォーカスは次のコントロールに移るし、select all も無効になってしまう
                        this.Activate();
                        // OK leaves the rejected text in the box with focus held by Cancel, so the
                        // user can edit it. Cancel puts the earlier value back.
                        DialogResult d = MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (d == DialogResult.Cancel)
                        {
                            // Cancel puts the text back to the value read before the setter ran.
                            // The model keeps that value when its setter threw, so the box matches
                            // the model again.
                            tb.Text = oldValue;
                            // The search name box is restored only when it is visible and its old
                            // value was read, because only then could the item-name branch have
                            // changed the search name.
                            if (this.textBoxSearchName.Visible && oldSearchName != null)
                                this.textBoxSearchName.Text = oldSearchName;
                        }
                        // Whether or not the text was restored, the whole text is selected for the
                        // next attempt.
                        tb.SelectAll();
                        //アクティブにしないと、select all が無効になってしまう
                        this.Activate();
                    }
                }
                finally
                {
                    // The cursor is reset even when saving throws. The early returns above happen
                    // before the wait cursor is set, so they do not need this.
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception err)
            {
                // Failures outside the inner try, such as the character check for internal
                // projects, arrive here. Cancel is not set in this path, so focus may leave the
                // box with the rejected text still shown.
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shared Click handler for the fixed, input and reference buttons that set a field's data
        /// type. In activating mode it reflects the stored type in the buttons; otherwise it stores
        /// a type chosen from the checked button and the field's class.
        /// </summary>
        private void RadioButtonInputMethod_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                    return;

                LayoutItemField field = this.CurrentObject as LayoutItemField;
                if (field == null)
                    return;
                // The type is read before any change, but only the activating branch uses it.
                DataTypes oldValue = field.DataType;
                // When this flag is set, the click only re-checks the radio buttons to match the
                // model and never writes to the object. Data types these buttons cannot show clear
                // all three buttons.
                if (this.mActivating)
                {
                    switch (oldValue)
                    {
                        case DataTypes.Text:
                            this.radioButtonFixed.Checked = true;
                            break;
                        case DataTypes.Input:
                            this.radioButtonInput.Checked = true;
                            break;
                        // Joined is shown only for text, barcode and sequence fields. Any other
                        // field with that data type is shown with no button checked.
                        case DataTypes.Joined:
                            // レイアウト項目
                            if (field is LayoutItemText)
                                this.radioButtonReference.Checked = true;
                            // レイアウト項目
                            else if (field is LayoutItemBarcode)
                                this.radioButtonReference.Checked = true;
                            // レイアウト項目
                            else if (field is LayoutItemSequence)
                                this.radioButtonReference.Checked = true;
                            // 不明項目
                            else
                            {
                                this.radioButtonFixed.Checked = false;
                                this.radioButtonInput.Checked = false;
                                this.radioButtonReference.Checked = false;
                            }
                            break;
                        // Price fields use Reference instead of Joined. Both appear as the
                        // same Reference button.
                        case DataTypes.Reference:
                            if (field is LayoutItemPrice)
                                this.radioButtonReference.Checked = true;
                            else
                            {
                                this.radioButtonFixed.Checked = false;
                                this.radioButtonInput.Checked = false;
                                this.radioButtonReference.Checked = false;
                            }
                            break;
                        default:
                            this.radioButtonFixed.Checked = false;
                            this.radioButtonInput.Checked = false;
                            this.radioButtonReference.Checked = false;
                            break;
                    }
                }
                else
                {
                    //アクティブ設定が無効でない場合の処理
                    if (this.radioButtonFixed.Checked)
                    {
                        // Buttons are tested in the order fixed, input, reference. Fixed stores
                        // Text and input stores Input for every field class. For reference, the
                        // stored type depends on the class below, and a class not listed keeps its
                        // type while OnPropertyValueChanged still runs.
                        field.DataType = DataTypes.Text;
                    }
                    else if (this.radioButtonInput.Checked)
                    {
                        field.DataType = DataTypes.Input;
                    }
                    else if (this.radioButtonReference.Checked)
                    {
                        // レイアウト項目
                        if (field is LayoutItemText)
                            field.DataType = DataTypes.Joined;
                        // レイアウト項目
                        else if (field is LayoutItemBarcode)
                            field.DataType = DataTypes.Joined;
                        else if (field is LayoutItemSequence)
                        {
                            // This is information only: the sequence still switches to Joined
                            // after the message is closed.
                            if (this.checkBoxSaveSequenceValue.Checked)
                                MessageBox.Show(SylaRio.Language.MessageString.DisableSavingSequenceValue, DalleTro.LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // The activating branch shows Joined as the reference button only for
                            // text, barcode and sequence fields. A graphic or command field set to
                            // Joined here therefore loads later with no button checked.
                            field.DataType = DataTypes.Joined;
                        }
                        // 図形項目
                        else if (field is LayoutItemGraphicField)
                            field.DataType = DataTypes.Joined;
                        // コマンド項目
                        else if (field is LayoutItemCommandField)
                            field.DataType = DataTypes.Joined;
                        // 価格項目
                        else if (field is LayoutItemPrice)
                            field.DataType = DataTypes.Reference;
                    }
                    //何かデータにセットすることで、変更済にする
                    this.OnPropertyValueChanged();
                }
            }
            catch (TableLengthException err)
            {
                // Both catches show the same warning and reload the panel from the model, so the
                // buttons again show the type the field holds.
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
        }
        /// <summary>
        /// Click handler for the addition and subtraction buttons of a sequence item, using the
        /// same guards and two modes as the data type handler. If neither button is checked,
        /// nothing is written, but the change is still raised.
        /// </summary>
        private void RadioButtonSequenceDirection_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                    return;

                LayoutItemSequence seq = this.CurrentObject as LayoutItemSequence;
                if (seq == null)
                    return;
                // Only the activating branch reads this value.
                SequenceDirectionTypes oldValue = seq.Direction;
                if (this.mActivating)
                {
                    // Direction values other than addition or subtraction are shown with neither
                    // button checked.
                    switch (oldValue)
                    {
                        case SequenceDirectionTypes.Addition:
                            this.radioButtonSequenceAddition.Checked = true;
                            break;
                        case SequenceDirectionTypes.Subtraction:
                            this.radioButtonSequenceSubtraction.Checked = true;
                            break;
                        default:
                            this.radioButtonSequenceAddition.Checked = false;
                            this.radioButtonSequenceSubtraction.Checked = false;
                            break;
                    }
                }
                else
                {
                    //アクティブ設定が無効でない場合の処理
                    if (this.radioButtonSequenceAddition.Checked)
                    {
                        seq.Direction = SequenceDirectionTypes.Addition;
                    }
                    else if (this.radioButtonSequenceSubtraction.Checked)
                    {
                        seq.Direction = SequenceDirectionTypes.Subtraction;
                    }
                    //何かデータにセットすることで、変更済にする
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception err)
            {
                // There is a single general catch here, so a TableLengthException gets the same
                // warning and reload as any other failure.
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
        }
        /// <summary>
        /// Maps the not-add and add buttons onto the single AllowToAdd flag of a date-time item.
        /// Not-add stores false and add stores true; in activating mode the flag checks one of the
        /// two buttons.
        /// </summary>
        private void RadioButtonInputMethodDateAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                    return;

                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (dateTime == null)
                    return;
                bool oldValue = dateTime.AllowToAdd;
                if (this.mActivating)
                {
                    //アクティブ設定が無効の場合は、有効を読み込む
                    if (! oldValue)
                        this.radioButtonNotAddDateTime.Checked = true;
                    else
                        this.radioButtonAddDateTime.Checked = true;
                }
                else
                {
                    //アクティブ設定が無効でない場合の処理
                    if (this.radioButtonNotAddDateTime.Checked)
                        dateTime.AllowToAdd = false;
                    else if (this.radioButtonAddDateTime.Checked)
                        dateTime.AllowToAdd = true;

                    //何かデータにセットすることで、変更済にする
                    this.OnPropertyValueChanged();
                }
            }
            catch (TableLengthException err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
        }

        /// <summary>
        /// Writes the same AllowToAdd flag as the handler above but from its own pair of buttons.
        /// After a reload, both pairs show the same value.
        /// </summary>
        private void RadioButtonInputMethodDateAddAddValueReferencet_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                    return;

                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (dateTime == null)
                    return;
                bool oldValue = dateTime.AllowToAdd;
                if (this.mActivating)
                {
                    //アクティブ設定が無効の場合は、有効を読み込む
                    if (!oldValue)
                        this.radioButtonNotAddAddValueReference.Checked = true;
                    else
                        this.radioButtonAddAddValueReference.Checked = true;
                }
                else
                {
                    //アクティブ設定が無効でない場合の処理
                    if (this.radioButtonNotAddAddValueReference.Checked)
                        dateTime.AllowToAdd = false;
                    else if (this.radioButtonAddAddValueReference.Checked)
                        dateTime.AllowToAdd = true;

                    //何かデータにセットすることで、変更済にする
                    this.OnPropertyValueChanged();
                }
            }
            catch (TableLengthException err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
        }
        /// <summary>
        /// The two buttons map to two separate flags, DataSetForGui and
        /// AddValueFieldReferenceForGui. Only the flag of the checked button is set to true, and
        /// the other flag is not written to false here.
        /// </summary>
        private void RadioButtonInputMethodAddValueReference_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                    return;

                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (dateTime == null)
                    return;

                // Both flags are read before any write, and only the activating branch uses them.
                bool oldValueDataSet = dateTime.DataSetForGui;
                bool oldValueAddValueFieldReference = dateTime.AddValueFieldReferenceForGui;
                if (this.mActivating)
                {
                    // Each button mirrors its own model flag directly. Both can end up unchecked
                    // if neither flag is set.
                    this.radioButtonAddValueDataSetReference.Checked = oldValueDataSet;
                    this.radioButtonAddValueFieldReference.Checked = oldValueAddValueFieldReference;
                }
                else
                {
                    //アクティブ設定が無効でない場合の処理
                    if (this.radioButtonAddValueDataSetReference.Checked)
                        dateTime.DataSetForGui = true;
                    else if (this.radioButtonAddValueFieldReference.Checked)
                        dateTime.AddValueFieldReferenceForGui = true;

                    //何かデータにセットすることで、変更済にする
                    this.OnPropertyValueChanged();
                }
            }
            catch (TableLengthException err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
        }
        /// <summary>
        /// The three buttons map to the GraphicGuiTypes values Direct, Project and ProjectDataSet
        /// of a graphic item, and the same values are used both when showing and when storing.
        /// </summary>
        private void RadioButtonGraphicType_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                    return;

                LayoutItemGraphic graphicItem = this.CurrentObject as LayoutItemGraphic;
                if (graphicItem == null)
                    return;

                GraphicGuiTypes oldTypeForGui = graphicItem.TypeForGui;
                if (this.mActivating)
                {
                    // Normal, FixedOnly and DataSetOnly map to the three buttons. Any other value
                    // clears all three buttons.
                    switch (oldTypeForGui)
                    {
                        case GraphicGuiTypes.Direct:
                            this.radioButtonDirectGraphic.Checked = true;
                            break;
                        case GraphicGuiTypes.Project:
                            this.radioButtonGraphicNoFixed.Checked = true;
                            break;
                        case GraphicGuiTypes.ProjectDataSet:
                            this.radioButtonGraphicNoDataSet.Checked = true;
                            break;
                        default:
                            this.radioButtonDirectGraphic.Checked = false;
                            this.radioButtonGraphicNoFixed.Checked = false;
                            this.radioButtonGraphicNoDataSet.Checked = false;
                            break;
                    }
                }
                else
                {
                    //アクティブ設定が無効でない場合の処理
                    if (this.radioButtonDirectGraphic.Checked)
                    {
                        // If none of the three buttons is checked, TypeForGui stays as it is, but
                        // the change is still raised.
                        graphicItem.TypeForGui = GraphicGuiTypes.Direct;
                    }
                    else if (this.radioButtonGraphicNoFixed.Checked)
                    {
                        graphicItem.TypeForGui = GraphicGuiTypes.Project;
                    }
                    else if (this.radioButtonGraphicNoDataSet.Checked)
                    {
                        graphicItem.TypeForGui = GraphicGuiTypes.ProjectDataSet;
                    }
                    //何かデータにセットすることで、変更済にする
                    this.OnPropertyValueChanged();
                }
            }
            catch (TableLengthException err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
        }
        /// <summary>
        /// This handler mirrors the graphic type handler but uses a separate set of buttons, so
        /// both sets stay in step with the same TypeForGui value.
        /// </summary>
        private void RadioButtonGraphicTypeInput_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                    return;

                LayoutItemGraphic graphicItem = this.CurrentObject as LayoutItemGraphic;
                if (graphicItem == null)
                    return;

                // The stored type is read before any write, so in activating mode the buttons show
                // the value the item held when the handler was entered.
                GraphicGuiTypes oldTypeForGui = graphicItem.TypeForGui;
                if (this.mActivating)
                {
                    switch (oldTypeForGui)
                    {
                        case GraphicGuiTypes.Direct:
                            this.radioButtonDirectGraphicInput.Checked = true;
                            break;
                        case GraphicGuiTypes.Project:
                            this.radioButtonGraphicNoFixedInput.Checked = true;
                            break;
                        case GraphicGuiTypes.ProjectDataSet:
                            this.radioButtonGraphicNoDataSetInput.Checked = true;
                            break;
                        default:
                            this.radioButtonDirectGraphicInput.Checked = false;
                            this.radioButtonGraphicNoFixedInput.Checked = false;
                            this.radioButtonGraphicNoDataSetInput.Checked = false;
                            break;
                    }
                }
                else
                {
                    //アクティブ設定が無効でない場合の処理
                    if (this.radioButtonDirectGraphicInput.Checked)
                    {
                        graphicItem.TypeForGui = GraphicGuiTypes.Direct;
                    }
                    else if (this.radioButtonGraphicNoFixedInput.Checked)
                    {
                        graphicItem.TypeForGui = GraphicGuiTypes.Project;
                    }
                    else if (this.radioButtonGraphicNoDataSetInput.Checked)
                    {
                        graphicItem.TypeForGui = GraphicGuiTypes.ProjectDataSet;
                    }
                    //何かデータにセットすることで、変更済にする
                    this.OnPropertyValueChanged();
                }
            }
            catch (TableLengthException err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
        }
        /// <summary>
        /// This handler runs on CheckedChanged rather than Click. One switch between the two
        /// buttons can therefore run it twice, and each run writes from whichever button is checked
        /// at that moment and raises the change.
        /// </summary>
        private void RadioButtonPrecisionPriority_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.mDataLoading)
                    return;

                // CheckedChanged also fires for the button being unchecked and while controls are
                // hidden. Only visible buttons may write to the model.
                if (!((Control)sender).Visible)
                    return;
                LayoutItemGraphic graphicItem = this.CurrentObject as LayoutItemGraphic;
                if (graphicItem == null)
                    return;

                // Size maps to the size-fixed button and Zoom to the size-scaled button, both when
                // showing and when storing.
                PrecisionPriorityTypes oldFixPriority = graphicItem.PrecisionPriority;
                if (this.mActivating)
                {
                    switch (oldFixPriority)
                    {
                        case PrecisionPriorityTypes.Size:
                            this.radioButtonGraphicSizeFixed.Checked = true;
                            break;
                        case PrecisionPriorityTypes.Zoom:
                            this.radioButtonGraphicSizeScaled.Checked = true;
                            break;
                        // An unknown precision value leaves the buttons as they are, unlike the
                        // other handlers, which clear them.
                        default:
                            break;
                    }
                }
                else
                {
                    //アクティブ設定が無効でない場合の処理
                    if (this.radioButtonGraphicSizeFixed.Checked)
                    {
                        // If neither button is checked, PrecisionPriority is left unchanged, but
                        // the change is still raised.
                        graphicItem.PrecisionPriority = PrecisionPriorityTypes.Size;
                    }
                    else if (this.radioButtonGraphicSizeScaled.Checked)
                    {
                        graphicItem.PrecisionPriority = PrecisionPriorityTypes.Zoom;
                    }
                    //何かデータにセットすることで、変更済にする
                    this.OnPropertyValueChanged();
                }
            }
            catch (TableLengthException err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.LoadProperty();
            }
        }

        /// <summary>
        /// Opens the help topic for whatever is shown in the panel, with the keyword chosen from
        /// the runtime type of CurrentObject.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                string helpKeyWord;
                // CurrentObject may be a list of located items when several are selected; such a
                // list opens the group topic.
                object obj = this.CurrentObject;
                // The type tests run in order and the first match wins, so a derived type has to
                // be tested before its base. ProjectTemplate uses the keyword
                // "ProjectTemplateLayout", not its own type name.
                if (obj is Project)
                    helpKeyWord = "Project";
                else if (obj is ProjectCategory)
                    helpKeyWord = "ProjectCategory";
                else if (obj is ProjectPresetLayout)
                    helpKeyWord = "ProjectPresetLayout";
                else if (obj is ProjectTemplate)
                    helpKeyWord = "ProjectTemplateLayout";
                else if (obj is ProjectLayout)
                    helpKeyWord = "ProjectLayout";
                else if (obj is ProjectGroup)
                    helpKeyWord = "ProjectGroup";
                else if (obj is ProjectTable)
                    helpKeyWord = "ProjectTable";
                else if (obj is ProjectExChar)
                    helpKeyWord = "ProjectExChar";
                else if (obj is ProjectGraphic)
                    helpKeyWord = "ProjectGraphic";
                else if (obj is ProjectPreset)
                    helpKeyWord = "ProjectPreset";
                else if (obj is ProjectInternal)
                    helpKeyWord = "ProjectInternal";
                else if (obj is LayoutItemText)
                    helpKeyWord = "LayoutItemText";
                else if (obj is LayoutItemPrice)
                    helpKeyWord = "LayoutItemPrice";
                else if (obj is LayoutItemDateTime)
                    helpKeyWord = "LayoutItemDateTime";
                else if (obj is LayoutItemBarcode)
                    helpKeyWord = "LayoutItemBarcode";
                else if (obj is LayoutItemSequence)
                    helpKeyWord = "LayoutItemSequence";
                else if (obj is LayoutItemGraphicField)
                    helpKeyWord = "LayoutItemGraphicField";
                else if (obj is LayoutItemGraphic)
                    helpKeyWord = "LayoutItemGraphic";
                else if (obj is LayoutItemLine)
                    helpKeyWord = "LayoutItemLine";
                else if (obj is LayoutItemFrame)
                    helpKeyWord = "LayoutItemFrame";
                else if (obj is LayoutItemTable)
                    helpKeyWord = "LayoutItemTable";
                else if (obj is LayoutItemCommand)
                    helpKeyWord = "LayoutItemCommand";
                else if (obj is LayoutItemCommandField)
                    helpKeyWord = "LayoutItemCommandField";
                else if (obj is LayoutGroup || obj is List<ILayoutLocatedItem>)
                    helpKeyWord = "LayoutGroup";
                else if (obj is ProjectPresetTable)
                    helpKeyWord = "ProjectPresetTable";
                else
                    helpKeyWord = string.Empty;

                // An object that fails every test, including a null CurrentObject, passes an empty
                // string as the keyword.
                HelpInfo.ShowHelp(helpKeyWord);
            }
            catch (Exception err)
            {
                // Help failures are shown as errors, while other failures in this panel are shown
                // as warnings.
                MessageBox.Show(err.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
