/*
 * Click and selection handlers for the property window's buttons and data combo box. Each handler
 * reads CurrentObject and casts it to the item type it serves, and returns silently when the cast
 * fails. On a match it opens the matching modal dialog with this window as the second argument, or
 * for project and layout settings it calls an On…Request method. While a dialog is open the
 * mModalForm field holds it. The graphic buttons and the combo box change the item directly and
 * then call OnPropertyValueChanged. Every handler catches exceptions and reports the message in a
 * box titled with the application title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro.PrinterInfos;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro;
using DalleTro.Projects;
using DalleTro.Finder;
using SylaRio.Language;
using SylaRio.PropertyDataDialog;

namespace SylaRio
{
    public partial class PropertyDataWindow : DockContent, IMessageFilter
        , SylaRio.PropertyDataDialog.INotifyPropertyValueChanged
        , SylaRio.PropertyDataDialog.INotifyPropertyFontValueChanged
        , SylaRio.PropertyDataDialog.INotifyPropertyVerticalRelativePositionValueChanged
    {
        /// <summary>
        /// Handles both layout and project selections. A ProjectLayout goes straight to its
        /// settings request. A Project is sent on only when ProjectItemFinder reports it as a
        /// standard project. Any other selection does nothing.
        /// </summary>
        private void buttonSettings_Click(object sender, EventArgs e)
        {
            try
            {
                object CurrentObject1 = CurrentObject;
                // The layout test comes before the project test, so an object that passes it is
                // handled as a layout and never as a project.
                if (CurrentObject1 is ProjectLayout)
                {
                    OnOpenLayoutSettingsRequest((ProjectLayout)CurrentObject1);
                }
                else if (CurrentObject1 is Project)
                {
                    // プロジェクト設定を表示
                    var Finder = new ProjectItemFinder((Project)CurrentObject1);
                    // A project that is not standard ends the handler quietly, with no message, so
                    // the button has no visible effect for it.
                    if (!Finder.IsStandardProject)
                        return;

                    OnOpenProjectSettingsRequest();
                }
            }
            catch (Exception err)
            {
                // Exceptions from the finder or from the request handlers end here. The user sees
                // only the exception's message, and the handler returns normally.
                MessageBox.Show(err.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Opens the layout default settings only for a Project selection that ProjectItemFinder
        /// classifies as standard. Any other selection, including null, returns without any
        /// feedback.
        /// </summary>
        private void buttonLayoutDefaultSettings_Click(object sender, EventArgs e)
        {
            try
            {
                Project Project = CurrentObject as Project;
                if (Project == null)
                    return;

                // プロジェクトから、標準のプロジェクトかどうかを判定
                var Finder = new ProjectItemFinder(Project);
                if (!Finder.IsStandardProject)
                    return;

                // レイアウト基本設定を表示
                OnOpenLayoutDefaultSettingsRequest();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// レイアウトの印字履歴との連携設定ボタンが押された時の処理を行います。
        /// </summary>
        private void buttonPrintHistorySettings_Click(object sender, EventArgs e)
        {
            try
            {
                // The as cast yields null for any other selection, including null itself, so the
                // button has no effect unless a ProjectLayout is selected.
                ProjectLayout Layout = CurrentObject as ProjectLayout;
                if (Layout == null)
                    return;
                // The layout is passed to the request method, so the settings apply to this one
                // layout rather than to the project.
                OnOpenPrintHistorySettingsRequest(Layout);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void buttonConditionTable_Click(object sender, EventArgs e)
        {
            try
            {
                // Same guard as the print history button. Only a ProjectLayout selection reaches
                // the condition table request.
                ProjectLayout Layout = CurrentObject as ProjectLayout;
                if (Layout == null)
                    return;
                OnOpenConditionTableSettingsRequest(Layout);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        /// <summary>
        /// Chooses the input detail dialog from the pair of the field's DataType and its concrete
        /// item class. Only the Joined branch calls OnPropertyValueChanged afterwards, and it does
        /// so however the dialog was closed. Any other DataType value leaves the switch without
        /// opening anything.
        /// </summary>
        private void buttonInputDetail_Click(object sender, EventArgs e)
        {
            try
            {
                var fld = CurrentObject as LayoutItemField;
                if (fld == null)
                    return;

                switch (fld.DataType)
                {
                    // For Text fields only barcodes and prices have a dialog. Any other Text field
                    // falls through to break and nothing opens.
                    case DataTypes.Text:
                        // 情報配置アイテムがバーコードの場合
                        if (fld is LayoutItemBarcode)
                        {
                            using (var Dialog = new frmItemInputCheck(fld, this))
                            {
                                // mModalForm holds the dialog only for the length of the blocking
                                // ShowDialog call. It is cleared again right after the dialog
                                // returns.
                                mModalForm = Dialog;
                                Dialog.ShowDialog();
                                mModalForm = null;
                            }
                        }
                        // 情報配置アイテムが金額の場合
                        else if (fld is LayoutItemPrice)
                        {
                            using (var Dialog = new PriceInputRangeDialog((LayoutItemPrice)fld, this))
                            {
                                mModalForm = Dialog;
                                Dialog.ShowDialog();
                                mModalForm = null;
                            }
                        }
                        break;
                    case DataTypes.Input:
                        // For Input fields, a sequence qualifies only when
                        // IsAditionalFunctionSequenceNumber is true. Text, barcode and graphic
                        // fields always qualify.
                        if (fld is LayoutItemText || fld is LayoutItemBarcode || fld is LayoutItemGraphicField
                            || (fld is LayoutItemSequence && ((LayoutItemSequence)fld).IsAditionalFunctionSequenceNumber))
                        {
                            using (var Dialog = new frmItemInputCheck(fld, this))
                            {
                                mModalForm = Dialog;
                                Dialog.ShowDialog();
                                mModalForm = null;
                            }
                        }
                        else if (fld is LayoutItemPrice)
                        {
                            using (var Dialog = new PriceInputRangeDialog((LayoutItemPrice)fld, this))
                            {
                                mModalForm = Dialog;
                                Dialog.ShowDialog();
                                mModalForm = null;
                            }
                        }
                        break;
                    case DataTypes.Joined:


                        // The Wizard flag exists only on barcodes, so IsWizard stays false for
                        // every other kind of joined field. Those fields take the JoinDetailDialog
                        // branch.
                        bool IsWizard;
                        if (fld is LayoutItemBarcode)
                        {
                            IsWizard = ((LayoutItemBarcode)fld).Wizard;
                        }
                        else
                        {
                            IsWizard = false;
                        }

                        if (IsWizard)
                        {
                            var Barcode = fld as LayoutItemBarcode;

                            // The detail page is created first and handed to the single-page
                            // frame. The nested using blocks dispose the frame first and then the
                            // page when the wizard closes.
                            using (var FormatDetail01Page = new BarcodeWizard.FormatDetailPage(Barcode))
                            {
                                using (var BarcodeWizardWindow = new BarcodeWizard.SinglePageFrame(FormatDetail01Page, Barcode, this))
                                {
                                    mModalForm = BarcodeWizardWindow;

                                    BarcodeWizardWindow.ShowDialog();

                                    mModalForm = null;
                                }
                            }
                        }
                        else
                        {
                            using (var Dialog = new JoinDetailDialog(fld, this))
                            {
                                mModalForm = Dialog;
                                Dialog.ShowDialog();
                                mModalForm = null;
                            }

                        }
                        // The window is notified once per click, after whichever joined dialog was
                        // shown. This differs from the other branches, which do not notify here.
                        OnPropertyValueChanged();
                        break;
                    // Reference fields (a price's referenced item, chosen in the list) have no input
                    // detail dialog, so the button does nothing for them.
                    case DataTypes.Reference:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // The finally block clears mModalForm again. It stays null even when a dialog
                // constructor or ShowDialog throws before the reset inside the using block runs.
                mModalForm = null;
            }
        }

        private void buttonInputDetailDateTime_Click(object sender, EventArgs e)
        {
            try
            {
                // Only LayoutItemDateTime selections proceed. Which dialog opens depends on the
                // item's InputDeviceInfo.
                var dt = CurrentObject as LayoutItemDateTime;
                if (dt == null)
                    return;
                var iteminfo = dt.InputDeviceInfo;
                // Both conditions must hold for the reference dialog: InputDeviceInfo must exist
                // and its DateTimeItemInfo must allow reference as an additional value. A null
                // InputDeviceInfo short-circuits to the SeparateDescriptionDialog branch.
                if( (iteminfo != null) && (iteminfo.DateTimeItemInfo.IsAvailableReferenceAsAdditionalValue))
                {
                    using (var Dialog = new AddValueFieldReferenceDialog(dt, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
                else
                {
                    using (var Dialog = new SeparateDescriptionDialog(dt, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
        }

        private void buttonSequenceDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a LayoutItemSequence opens SequenceCountDialog. Other selections return
                // before any dialog is built.
                var Sequence = CurrentObject as LayoutItemSequence;
                if (Sequence == null)
                    return;

                using (var Dialog = new SequenceCountDialog(Sequence, this))
                {
                    mModalForm = Dialog;
                    Dialog.ShowDialog();
                    mModalForm = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
        }

        private void buttonDataDetail_Click(object sender, EventArgs e)
        {
            try
            {
                var obj = CurrentObject;
                // The command field test comes first, so a command field gets
                // CommandDataDetailDialog even if it would also pass the broader LayoutItemField
                // test below. A selection that matches neither opens nothing.
                if (obj is LayoutItemCommandField)
                {
                    using (var Dialog = new CommandDataDetailDialog((LayoutItemCommandField)obj, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
                else if (obj is LayoutItemField)
                {
                    using (var Dialog = new DataDetailDialog((LayoutItemField)obj, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
        }

        private void buttonDisplayDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // Item is null for anything that is not a LayoutItemField. Every is test below
                // then fails and control reaches the final else branch, which checks CurrentObject
                // again on its own terms.
                var Item = CurrentObject as LayoutItemField;

                // バーコードアイテムの場合
                if (Item is LayoutItemBarcode)
                {
                    var bc = Item as LayoutItemBarcode;
                    // A QR1 or QR2 barcode goes to the relative position dialog regardless of the
                    // font flag. So does any barcode whose IsEnabledFontNameForGui is false. Only
                    // a non-QR barcode with the flag set gets frmBarcodeShowDetail.
                    if (bc.BarcodeType == BarcodeTypes.QR1 || bc.BarcodeType == BarcodeTypes.QR2 || !bc.IsEnabledFontNameForGui)
                    {
                        using (var Dialog = new RelativePositionSettingDialog((LayoutItemBarcode)Item, false, this))
                        {
                            mModalForm = Dialog;
                            Dialog.ShowDialog();
                            mModalForm = null;
                        }
                    }
                    else
                    {
                        using (var Dialog = new frmBarcodeShowDetail((LayoutItemBarcode)Item, this))
                        {
                            mModalForm = Dialog;
                            Dialog.ShowDialog();
                            mModalForm = null;
                        }
                    }
                }
                // テキストアイテムの場合
                else if (Item is LayoutItemText)
                {
                    // The explicit cast makes the second argument's static type
                    // INotifyPropertyValueChanged, which fixes which TextDetailDialog constructor
                    // receives the window.
                    using (var Dialog = new TextDetailDialog((LayoutItemText)Item, (INotifyPropertyValueChanged)this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
                // 金額アイテムの場合
                else if (Item is LayoutItemPrice)
                {

                    using (var Dialog = new PriceDetailDialog((LayoutItemPrice)Item, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
                // 日時アイテムの場合
                else if (Item is LayoutItemDateTime)
                {

                    using (var Dialog = new TypefaceDialog(Item, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
                // 通し番号アイテムの場合
                else if (Item is LayoutItemSequence)
                {
                    using (var Dialog = new SequenceDetailDialog(Item, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
                //グラフィック情報配置アイテムの場合
                else if (Item is LayoutItemGraphicField)
                {
                    // Graphic fields pass false as the flag, the same value the other display
                    // detail paths use. buttonRelative passes true.
                    using (var Dialog = new RelativePositionSettingDialog(Item, false, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
                else
                {
                    // The three checks in this branch are separate if statements, not an else-if
                    // chain. Each one that matches CurrentObject opens its own dialog in turn.
                    var LayoutItem = CurrentObject as LayoutItem;
                    // Among plain layout items, only graphics, frames, lines and tables get a
                    // display detail dialog. Any other LayoutItem matches none of these four
                    // tests.
                    if (LayoutItem is LayoutItemGraphic || LayoutItem is LayoutItemFrame
                        || LayoutItem is LayoutItemLine || LayoutItem is LayoutItemTable)
                    {
                        using (var Dialog = new RelativePositionSettingDialog(LayoutItem, false, this))
                        {
                            mModalForm = Dialog;
                            Dialog.ShowDialog();
                            mModalForm = null;
                        }
                    }
                    var group = CurrentObject as LayoutGroup;
                    if (group != null)
                    {

                        // The window is passed three times. The class implements the value, font
                        // and vertical relative position change notification interfaces, and all
                        // three are passed as the same object.
                        using (var Dialog = new TextDetailDialog(group, this, this, this))
                        {
                            mModalForm = Dialog;
                            Dialog.ShowDialog();
                            mModalForm = null;
                        }
                    }
                    // A multi-selection arrives as a List<ILayoutLocatedItem>. The as cast matches
                    // only that exact list type, so other collection types open nothing.
                    var lst = CurrentObject as List<ILayoutLocatedItem>;
                    if (lst != null)
                    {

                        using (var Dialog = new TextDetailDialog(lst, this, this, this))
                        {
                            mModalForm = Dialog;
                            Dialog.ShowDialog();
                            mModalForm = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
        }

        private void buttonRelative_Click(object sender, EventArgs e)
        {
            try
            {
                // A null or non-LayoutItem selection skips every branch and returns normally.
                LayoutItem Item = CurrentObject as LayoutItem;

                if (Item != null)
                {
                    // Only frames and lines open the dialog here, and they do so with the flag set
                    // to true. The display detail button passes false for these same item types.
                    if (Item is LayoutItemFrame || Item is LayoutItemLine)
                    {
                        using (var Dialog = new RelativePositionSettingDialog(Item, true, this))
                        {
                            mModalForm = Dialog;
                            Dialog.ShowDialog();
                            mModalForm = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOptionRate_Click(object sender, EventArgs e)
        {
            try
            {
                // Only barcodes reach frmBarRateSetup. Every other selection returns before the
                // dialog is built.
                var barcode = CurrentObject as LayoutItemBarcode;
                if (barcode == null)
                    return;

                using (var Dialog = new frmBarRateSetup(barcode, this))
                {
                    mModalForm = Dialog;
                    Dialog.ShowDialog();
                    mModalForm = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
        }

        private void btnBarcodeDetail_Click(object sender, EventArgs e)
        {
            try
            {
                var barcode = CurrentObject as LayoutItemBarcode;
                if (barcode == null)
                    return;
                // This branch tests only IsEnabledFontNameForGui. QR types are not checked here,
                // unlike in buttonDisplayDetail_Click, so a QR barcode with the flag set gets
                // frmBarcodeShowDetail from this button.
                if (barcode.IsEnabledFontNameForGui)
                {
                    using (var Dialog = new frmBarcodeShowDetail(barcode, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
                else
                {
                    using (var Dialog = new RelativePositionSettingDialog(barcode, false, this))
                    {
                        mModalForm = Dialog;
                        Dialog.ShowDialog();
                        mModalForm = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
        }

        private void btnBarcodeDetail2_Click(object sender, EventArgs e)
        {
            try
            {
                var barcode = CurrentObject as LayoutItemBarcode;
                if (barcode == null)
                    return;

                // This button always uses the relative position dialog with the flag false for a
                // barcode, whatever the barcode's font setting.
                using (var Dialog = new RelativePositionSettingDialog(barcode, false, this))
                {
                    mModalForm = Dialog;
                    Dialog.ShowDialog();
                    mModalForm = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
        }

        private void buttonUserDefine_Click(object sender, EventArgs e)
        {
            try
            {
                var dt = CurrentObject as LayoutItemDateTime;
                if (dt == null)
                    return;

                // The user-defined date and time format is edited in DateTimeFormatDialog. It
                // opens only when a LayoutItemDateTime is selected.
                using (var Dialog = new DateTimeFormatDialog(dt, this))
                {
                    mModalForm = Dialog;
                    Dialog.ShowDialog();
                    mModalForm = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
        }

        private void buttonSelectGraphic_Click(object sender, EventArgs e)
        {
            try
            {
                var Item = CurrentObject as LayoutItemGraphic;
                if (Item == null)
                    return;

                // The file dialog is a plain OpenFileDialog, not one of the item dialogs. For that
                // reason mModalForm is not set while it is shown.
                using (var Dialog = new OpenFileDialog())
                {
                    Dialog.Title = Strings.TitleSelectBitmap;
                    Dialog.AddExtension = true;
                    Dialog.CheckFileExists = true;
                    Dialog.CheckPathExists = true;
                    Dialog.Multiselect = false;
                    Dialog.Filter = Strings.FilterImageFile;
                    // The dialog starts in the folder saved from the last successful pick.
                    // RestoreDirectory puts the process's current directory back after the dialog
                    // closes.
                    Dialog.InitialDirectory = Properties.Settings.Default.GraphicInitialDirectory;
                    Dialog.RestoreDirectory = true;

                    DialogResult Result = Dialog.ShowDialog();

                    if (Result == DialogResult.OK)
                    {
                        // The chosen file is loaded into a new Bitmap and assigned to
                        // DirectGraphic. If the load throws, the catch reports it, and neither the
                        // notification nor the folder update below runs.
                        Item.DirectGraphic = new Bitmap(Dialog.FileName);
                        OnPropertyValueChanged();

                        // 「前回終了時のイメージファイル参照フォルダ」を保存
                        Properties.Settings.Default.GraphicInitialDirectory
                            = Path.GetDirectoryName(Dialog.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void buttonClearGraphicInput_Click(object sender, EventArgs e)
        {
            try
            {
                var Item = CurrentObject as LayoutItemGraphic;
                if (Item == null)
                    return;

                // When no graphic is set there is nothing to clear, so the handler returns before
                // asking for confirmation.
                if (Item.DirectGraphic == null)
                    return;

                // The confirmation text is built by inserting the item's Name into the message
                // format with the invariant culture.
                string Msg = string.Format(CultureInfo.InvariantCulture,
                    MessageString.ClearGraphicConfirmation, Item.Name);
                DialogResult Result = MessageBox.Show(Msg,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);
                // Only an explicit Yes clears the graphic and notifies the window. No leaves
                // DirectGraphic as it was.
                if (Result == DialogResult.Yes)
                {
                    Item.DirectGraphic = null;
                    OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void buttonOthersDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a LayoutItemPrice opens PriceCalculationDialog. Other selections return
                // early.
                var lip = CurrentObject as LayoutItemPrice;
                if (lip == null)
                    return;

                using (var Dialog = new PriceCalculationDialog(lip, this))
                {
                    mModalForm = Dialog;
                    Dialog.ShowDialog();
                    mModalForm = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
            return;
        }

        private void buttonLineDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // Line items open LineDetailDialog with the same pattern: set mModalForm, show the
                // dialog modally, then clear the field in the using block and again in finally.
                var Item = CurrentObject as LayoutItemLine;
                if (Item == null)
                    return;

                using (var Dialog = new LineDetailDialog(Item, this))
                {
                    mModalForm = Dialog;
                    Dialog.ShowDialog();
                    mModalForm = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
            return;
        }

        private void buttonFrameDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // Frame items open FrameDetailDialog under the same mModalForm handling as the
                // line detail button.
                var Item = CurrentObject as LayoutItemFrame;
                if (Item == null)
                    return;

                using (var Dialog = new FrameDetailDialog(Item, this))
                {
                    mModalForm = Dialog;
                    Dialog.ShowDialog();
                    mModalForm = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
            return;
        }

        private void buttonTableDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // Table items open TableDetailDialog. Any other selection returns without a
                // message.
                var Item = CurrentObject as LayoutItemTable;
                if (Item == null)
                    return;

                using (var Dialog = new TableDetailDialog(Item, this))
                {
                    mModalForm = Dialog;
                    Dialog.ShowDialog();
                    mModalForm = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                mModalForm = null;
            }
            return;
        }

        /// <summary>
        /// Takes the string chosen in the data combo box and converts it through the TypeConverter
        /// of the field's Text property. It then stores the result in Text and notifies the window
        /// only when Text actually changed.
        /// </summary>
        private void comboBoxData_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // While mDataLoading is set the handler returns at once, so a selection made while
                // data is being loaded is never written back to the item.
                if (mDataLoading) return;

                // コンボボックス
                var Cmb = sender as ComboBox;

                // A null sender or a selected item that is not a string both give the empty string
                // rather than null. The empty string is then passed to the converter.
                string Name = (Cmb != null ? Cmb.SelectedItem as string : null)
                    ?? string.Empty;
                var Fld = CurrentObject as LayoutItemField;
                // If the sender is not a ComboBox or the selection is not a LayoutItemField,
                // LoadProperty is called and nothing is written.
                if (Cmb == null || Fld == null)
                {
                    LoadProperty();
                    return;
                }

                // The Text property descriptor is looked up on the field through
                // TypeDescriptorUtility. Its Converter does the conversion from the displayed name
                // to the stored text.
                PropertyDescriptor TextProperty
                    = DalleTro.TypeDescriptorUtility.GetProperty(Fld, "Text", false);
                TypeConverter SelectedConv
                    = TextProperty != null ? TextProperty.Converter : null;

                // 型引き回し用である
                var td = new TypeDescriptorContext(Site, Fld, TextProperty);

                // ConvertFrom gets the context, the current UI culture and the selected name. Its
                // result is cast to string, so a converter that returns a non-string value throws
                // here and the exception is caught below.
                var NewValue = (string)SelectedConv.ConvertFrom(
                    td, CultureInfo.CurrentUICulture, Name);

                string OldValue = Fld.Text;
                Fld.Text = NewValue;
                // The comparison reads Fld.Text after the assignment, not NewValue. If the setter
                // stores a value equal to the old text, no change is reported. For example,
                // selecting the entry the field already shows leaves Text equal to OldValue, and
                // OnPropertyValueChanged is not called.
                if (Fld.Text != OldValue)
                    OnPropertyValueChanged();
            }
            catch (Exception ex)
            {
                // After any exception from the lookup, the conversion or the assignment, the
                // message is shown and LoadProperty is called. This is the same call made when the
                // sender or selection does not fit.
                MessageBox.Show(ex.Message
                    , Properties.Settings.Default.ApplicationTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // 元の値に戻す
                LoadProperty();
            }
        }


    }
}
