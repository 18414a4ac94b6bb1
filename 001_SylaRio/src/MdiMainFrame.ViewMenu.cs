using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using SylaRio.Events;

namespace SylaRio
{
    public partial class MdiMainFrame : Form, IProgress
    {
        #region Event handler
        // Font exchange ComboBox
        private void toolStripComboBoxFontWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The font width is applied to the active layout window in one of two units, chosen by
            // tool type. Bad width text is handled by the inner catch below. This outer catch only
            // sees failures from clearing the status label or from the recovery call.
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;

                // Any exception from applying the width is swallowed here, and the toolbar is
                // re-synced instead of showing a message box. Text that cannot be parsed therefore
                // never reaches the user as an error.
                try
                {
                    // Set the font width
                    string valueText = toolStripComboBoxFontWidth.SelectedItem as string;
                    // This is null when no MDI child is active or the active child is not a layout
                    // window. In either case nothing is applied.
                    LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;

                    // SelectedItem is read with "as string", so a non-string item gives null and
                    // is skipped, as is an empty selection. No ValidateActiveForm check is made
                    // here, unlike the style and alignment buttons.
                    if ((!string.IsNullOrEmpty(valueText)) && (targetForm != null))
                    {
                        // The same value goes to the width setter as a magnification or as a point
                        // size, depending on the tool type. Changing this mapping changes how
                        // every entered width is interpreted.
                        switch (Properties.Settings.Default.ToolType)
                        {
                            // For these two tool types the width is always taken as a
                            // magnification, whatever UsePt says.
                            case Properties.ToolTypes.FITool:
                            case Properties.ToolTypes.BarlabeTempoTool:
                                targetForm.SetFontWidthPtTimes(valueText);
                                break;

                            // Only this tool type lets UsePt choose between point size and
                            // magnification.
                            case Properties.ToolTypes.ELabeDesigner:
                                if (UsePt)
                                {
                                    targetForm.SetFontWidthPt(valueText);
                                }
                                else
                                {
                                    targetForm.SetFontWidthPtTimes(valueText);
                                }
                                break;

                            // Any other tool type always takes the width as a point size.
                            default:
                                targetForm.SetFontWidthPt(valueText);
                                break;
                        }
                    }
                }
                catch
                {
                    // This puts the font tool back to the values of the current selection, so a
                    // rejected entry does not stay visible in the combo box.
                    UpdateFontTool();
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                // Errors are shown and not rethrown, so a failing handler leaves the main window
                // running.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }

        /// <summary>
        /// This does the same as the selection handler but uses the typed Text rather than
        /// SelectedItem, so free values can be entered. The tool-type mapping must be kept
        /// identical in both handlers.
        /// </summary>
        private void toolStripComboBoxFontWidth_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;

                // Determine the Enter key is pressed
                if (e.KeyData == Keys.Enter)
                {
                    // As in the selection handler, failures are swallowed and the font tool is
                    // re-synced from the selection.
                    try
                    {
                        // Set the font width
                        string valueText = toolStripComboBoxFontWidth.Text;
                        // This is null when there is no active layout window, and then the key
                        // press does nothing.
                        LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;

                        // Empty text is ignored, so clearing the box and pressing Enter changes
                        // nothing.
                        if ((!string.IsNullOrEmpty(valueText)) && (targetForm != null))
                        {

                            // This must stay in step with the switch in
                            // toolStripComboBoxFontWidth_SelectedIndexChanged.
                            switch (Properties.Settings.Default.ToolType)
                            {
                                case Properties.ToolTypes.FITool:
                                case Properties.ToolTypes.BarlabeTempoTool:
                                    targetForm.SetFontWidthPtTimes(valueText);
                                    break;

                                case Properties.ToolTypes.ELabeDesigner:
                                    if (UsePt)
                                    {
                                        targetForm.SetFontWidthPt(valueText);
                                    }
                                    else
                                    {
                                        targetForm.SetFontWidthPtTimes(valueText);
                                    }
                                    break;

                                default:
                                    targetForm.SetFontWidthPt(valueText);
                                    break;
                            }
                        }
                    }
                    catch
                    {
                        // This restores the combo box text to the selection's actual width after a
                        // rejected entry.
                        UpdateFontTool();
                    }
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Font bold
        private void Bold_Click(object sender, EventArgs e)
        {
            // Bold, italic and underline all follow one pattern: check the active form, then send
            // the inverse of the toolbar button's Checked state.
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply bold to the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    // The new state is the inverse of Checked, so the toggle relies on Checked
                    // showing the selection's current style. The button itself is not changed
                    // here.
                    targetForm.SetFaceBold(!this.toolStripButtonBold.Checked);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Font italic
        private void Italic_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply italics to the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    // This is the same inverse-of-Checked toggle as bold, with the italic button.
                    targetForm.SetFaceItalic(!this.toolStripButtonItalic.Checked);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Font underline
        private void Underline_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply underline the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    // This is the same inverse-of-Checked toggle as bold, with the underline
                    // button.
                    targetForm.SetFaceUnderline(!this.toolStripButtonUnderline.Checked);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Left alignment justification
        private void JustifyLeft_Click(object sender, EventArgs e)
        {
            // Each alignment handler sets a fixed value and does not toggle, so clicking twice
            // leaves the alignment unchanged.
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply a justification the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    // Horizontal and vertical alignment are set through separate calls, so setting
                    // one leaves the other as it was.
                    targetForm.SetHorizontalAlignment(HorizontalAlignmentTypes.Left);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Horizontal center justifi cation
        private void JustifyHorizontalCenter_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply a justification the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    targetForm.SetHorizontalAlignment(HorizontalAlignmentTypes.Center);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Right alignment justification
        private void JustifyRight_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply a justification the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    targetForm.SetHorizontalAlignment(HorizontalAlignmentTypes.Right);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Horizontal even spacing justifi cation
        private void JustifyEven_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply a justification the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    // Even spacing is a fourth horizontal mode alongside Left, Center and Right.
                    targetForm.SetHorizontalAlignment(HorizontalAlignmentTypes.Even);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Top alignment justification
        private void JustifyTop_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply a justification the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    targetForm.SetVerticalAlignment(VerticalAlignmentTypes.Top);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Vertical center justifi cation
        private void JustifyVerticalCenter_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply a justification the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    targetForm.SetVerticalAlignment(VerticalAlignmentTypes.Middle);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Bottom alignment justification
        private void JustifyBottom_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Apply a justification the selected element
                LayoutDesignWindow targetForm = ActiveMdiChild as LayoutDesignWindow;
                if (targetForm != null)
                {
                    targetForm.SetVerticalAlignment(VerticalAlignmentTypes.Bottom);
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // 0 degrees rotation
        private void SheetRotation0_Click(object sender, EventArgs e)
        {
            // The rotation handlers do not call ValidateActiveForm. They act on any active layout
            // window.
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // This is null when no layout window is active. The view menu is still updated
                // below, so its checks follow the real state.
                LayoutDesignWindow layoutForm = ActiveMdiChild as LayoutDesignWindow;
                if (layoutForm != null)
                {
                    // Rotation belongs to this window only, not to the shared settings, so other
                    // open layouts keep their rotation.
                    layoutForm.SheetRotation = SheetRotationTypes.Rotation0;
                }

                // Menu enabled / disabled setting
                UpdateViewMenu();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // 90 degrees rotation
        private void SheetRotation90_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                LayoutDesignWindow layoutForm = ActiveMdiChild as LayoutDesignWindow;
                if (layoutForm != null)
                {
                    // Rotation is set before the refresh, so the redraw uses the new orientation.
                    layoutForm.SheetRotation = SheetRotationTypes.Rotation90;

                    // As image may not be refreshed, readjust the layout window
                    List<object> paramList = new List<object>();

                    // An empty parameter list is enough here. The call is made only to force the
                    // window to redraw.
                    RefreshLayoutFormEventArgs eventArgs = new RefreshLayoutFormEventArgs(paramList);
                    // This is called directly with this form as sender, not raised as an event.
                    layoutForm.PBXRefresh(this, eventArgs);
                }

                // Menu enabled / disabled setting
                UpdateViewMenu();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // 180 degrees rotation
        private void SheetRotation180_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                LayoutDesignWindow layoutForm = ActiveMdiChild as LayoutDesignWindow;
                if (layoutForm != null)
                {
                    // Same as the 90-degree case: set the rotation first, then force a redraw with
                    // an empty parameter list.
                    layoutForm.SheetRotation = SheetRotationTypes.Rotation180;

                    // As image may not be refreshed, readjust the layout window
                    List<object> paramList = new List<object>();

                    RefreshLayoutFormEventArgs eventArgs = new RefreshLayoutFormEventArgs(paramList);
                    layoutForm.PBXRefresh(this, eventArgs);
                }

                // Menu enabled / disabled setting
                UpdateViewMenu();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // 270 degrees rotation
        private void SheetRotation270_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                LayoutDesignWindow layoutForm = ActiveMdiChild as LayoutDesignWindow;
                if (layoutForm != null)
                {
                    // Same as the 90-degree case: set the rotation first, then force a redraw with
                    // an empty parameter list.
                    layoutForm.SheetRotation = SheetRotationTypes.Rotation270;

                    // As image may not be refreshed, readjust the layout window
                    List<object> paramList = new List<object>();

                    RefreshLayoutFormEventArgs eventArgs = new RefreshLayoutFormEventArgs(paramList);
                    layoutForm.PBXRefresh(this, eventArgs);
                }

                // Menu enabled / disabled setting
                UpdateViewMenu();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Switch to millimeter unit
        private void CoordinateUnitMm_Click(object sender, EventArgs e)
        {
            // The length unit is held in the shared settings, so it applies to every open window.
            // No active-form check is needed.
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;

                // Unit setting
                Properties.Settings.Default.UnitOfLength = MeasureTypes.Mm;

                // Menu enabled / disabled setting
                UpdateViewMenu();

                // Display update of the place tool
                UpdatePositionTool();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Switch to dot unit
        private void CoordinateUnitDot_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;

                // Unit setting
                Properties.Settings.Default.UnitOfLength = MeasureTypes.Dot;

                // Menu enabled / disabled setting
                UpdateViewMenu();

                // Display update of the place tool
                UpdatePositionTool();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Switch to inch unit
        private void CoordinateUnitInch_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;

                // Unit setting
                Properties.Settings.Default.UnitOfLength = MeasureTypes.Inch;

                // Menu enabled / disabled setting
                UpdateViewMenu();

                // Display update of the place tool
                UpdatePositionTool();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Switch to an printer font unit (magnification)
        private void toolStripMenuItemPrinterFontUnitMagnification_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;

                // Unit setting
                Properties.Settings.Default.PrinterFontUnit = PrinterFontUnit.Magnification;

                // The menu is updated first so the unit checkmarks match the setting just written.
                UpdateViewMenu();

                // Display update of the property window
                UpdateActiveObjectForProperty();

                // Update of the font tool valu
                UpdateFontTool();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Switch to an printer font unit (point)
        private void toolStripMenuItemPrinterFontUnitPoint_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;

                // Unit setting
                Properties.Settings.Default.PrinterFontUnit = PrinterFontUnit.Point;

                UpdateViewMenu();

                // Display update of the property window
                UpdateActiveObjectForProperty();

                // The property window and font tool are refreshed after the unit change so their
                // values are shown in the new unit.
                UpdateFontTool();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Switch grid display on / off
        private void Grid_Click(object sender, EventArgs e)
        {
            // The grid flag is shared by all windows, but the toggle is still refused when
            // ValidateActiveForm fails.
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;

                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Grid display of all window ON / OFF
                Properties.Settings.Default.DisplayGrid = !Properties.Settings.Default.DisplayGrid;
                // Every layout child is redrawn, not just the active one, because they all read
                // the same DisplayGrid setting.
                foreach (Form form in this.MdiChildren)
                {
                    // Other kinds of MDI child are skipped, because only layout windows draw the
                    // grid.
                    if (form is LayoutDesignWindow)
                    {
                        ((LayoutDesignWindow)form).PBXRefresh(this, new DalleTro.Elements.RefreshEventArgs());
                    }
                }

                // Menu enabled / disabled setting
                UpdateViewMenu();
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }

        // Zoom in
        private void ZoomIn_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }
                // This is null when the active child is not a layout window. The zoom and the
                // remembered values are then left unchanged.
                LayoutDesignWindow activeForm = ActiveMdiChild as LayoutDesignWindow;
                if (activeForm != null)
                {
                    // The rate steps by a fixed amount. For example, with a step of 25, a rate of
                    // 100 becomes 125.
                    activeForm.ZoomRate += Properties.Settings.Default.IncreaseLargeRate;
                    // The rate and type are read back from the window after assignment, so the
                    // stored values match what the window actually holds.
                    this.mLastZoomRate = activeForm.ZoomRate;
                    this.mLastZoomType = activeForm.ZoomType;

                    // Menu enabled / disabled setting
                    UpdateViewMenu();
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Zoom out
        private void ZoomOut_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }
                // Zoom out
                LayoutDesignWindow activeForm = ActiveMdiChild as LayoutDesignWindow;
                if (activeForm != null)
                {
                    // This is the reverse step of zoom in. For example, with a step of 25, a rate
                    // of 100 becomes 75.
                    activeForm.ZoomRate -= Properties.Settings.Default.IncreaseLargeRate;
                    this.mLastZoomRate = activeForm.ZoomRate;
                    this.mLastZoomType = activeForm.ZoomType;

                    // Menu enabled / disabled setting
                    UpdateViewMenu();
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }

        // Normal size
        private void ZoomNormal_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Return the zoom rate to initial state
                LayoutDesignWindow activeForm = ActiveMdiChild as LayoutDesignWindow;
                if (activeForm != null)
                {
                    // 100 is the normal-size rate. The stored rate and type are then re-read from
                    // the window.
                    activeForm.ZoomRate = 100;
                    this.mLastZoomRate = activeForm.ZoomRate;
                    this.mLastZoomType = activeForm.ZoomType;

                    // Menu enabled / disabled setting
                    UpdateViewMenu();
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Fit to window size
        private void ZoomAdjust_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Adjust the zoom
                LayoutDesignWindow activeForm = ActiveMdiChild as LayoutDesignWindow;
                if (activeForm != null)
                {
                    // Only the zoom type changes here. The window works out its own rate, so
                    // mLastZoomRate keeps its previous value.
                    activeForm.ZoomType = LayoutDesignWindow.ZoomTypes.Adjustment;
                    // The stored zoom rate is not updated by fit-to-window.
                    this.mLastZoomType = activeForm.ZoomType;

                    // Menu enabled / disabled setting
                    UpdateViewMenu();
                }
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Operation mode (selection)
        private void Select_Click(object sender, EventArgs e)
        {
            // Selection mode is design mode None, which means no element type is armed for
            // placement.
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.None);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (character string)
        private void String_Click(object sender, EventArgs e)
        {
            // Each element button arms its element type through SetDesignMode, once the active
            // form passes the check.
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.String);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (price)
        private void Price_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.Price);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (barcode)
        private void Barcode_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.Barcode);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (date)
        private void DateTime_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.DateTime);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (Number)
        private void Sequence_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.Sequence);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (fixed figure)
        private void FixedGraphic_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.Graphic);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (switching figure)
        private void SwitchingGraphic_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.GraphicField);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (line)
        private void Line_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.Line);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }

        // Add operation mode (frame)
        private void Frame_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.Frame);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (table)
        private void Table_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.Table);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Add operation mode (command)
        private void Command_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.Command);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }

        // Add operation mode (barcode wizard)
        private void BarcodeWizard_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Design mode setting
                SetDesignMode(LayoutObjectType.BarcodeWizard);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }

        // Define the external data
        private void DefineExternalData_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }

                // Passing null leaves the dialog with nothing preselected.
                ShowDefineExternalData(null);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Import the external data
        private void ImportExternalData_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }
                // The dialog is opened with null, as for the other data dialogs.
                ShowImportExternalData(null);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Define the data composition order
        private void DefineDatasetOrder_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }
                // The dialog is opened with null, as for the other data dialogs.
                ShowDefineDatasetOrder(null);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }


        // Define the preset table
        private void DefinePresetTable_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }
                // Both preset table actions need an active project. Without one they return
                // quietly, with no message.
                DalleTro.Projects.Project project = ActiveProject;
                if (project == null)
                {
                    return;
                }
                // The project's own table object is passed, so the dialog edits it in place.
                ShowPresetTableDefinition(project.PresetTable);

                // Data set, update and redraw the design window
                LayoutDesignAllRefresh(project.PresetTable);
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }

        // Register the preset table
        private void RegisterPresetTable_Click(object sender, EventArgs e)
        {
            try
            {
                // Display initialization
                toolStripStatusLabel.Text = string.Empty;


                // Ascertain whether the activated form is only an element editor, when it is not a place form
                if (!ValidateActiveForm())
                {
                    return;
                }
                DalleTro.Projects.Project project = ActiveProject;
                if (project == null)
                {
                    return;
                }
                // Unlike the definition dialog, data entry is not followed by a refresh of the
                // design windows.
                ShowPresetTableDataEntry(project.PresetTable);

                // The status label is cleared again after the dialog returns, so the main window
                // ends with no status text.
                toolStripStatusLabel.Text = string.Empty;
            }
            catch (Exception ex)
            {
                #region Exception handling
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                #endregion
            }
        }

        #endregion
    }
}
