using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GridTextCombo
{

    /// <summary>
    /// Image menu cell class for DataGridView
    /// </summary>
    public class DataGridViewTextComboImageCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Declare editing control class
        /// </summary>
        public override Type EditType
        {
            // Text box cell that can also hold an Image value. Images are painted scaled to fit,
            // and any other value is formatted and parsed as text through a converter for its
            // runtime type.
            get
            {
                return typeof(DataGridViewTextComboImageEditingControl);
            }
        }

        /// <summary>
        /// Button click event processing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void button_Click(object sender, EventArgs e)
        {
            //Declare a cell click event
            DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(this.ColumnIndex, this.RowIndex);
            // Relays the editing control's button click as a CellContentClick on this cell's
            // column and row, so grid handlers treat it like a click on the cell content.
            RaiseCellContentClick(args);
        }

        /// <summary>
        /// Declare initialize for editing
        /// </summary>
        /// <param name="rowIndex">Row index</param>
        /// <param name="initialFormattedValue">initial formatted value</param>
        /// <param name="dataGridViewCellStyle">Cell style</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // Set type of the data to edit
            Type type;
            object val = this.Value;
            if (val == null)
            {
                // An empty cell is edited as an Image, so a new cell starts out as an image cell.
                type = typeof(Image);
            }
            else
            {
                type = val.GetType();
            }

            DataGridViewTextComboImageEditingControl ctl = this.DataGridView?.EditingControl as DataGridViewTextComboImageEditingControl;
            if (ctl != null)
            {
                // Set the data to edit
                ctl.Initialize(initialFormattedValue, type);

                // Add a click event handler
                ctl.button.Click -= button_Click;
                // The grid reuses one editing control for many cells, and this may run again on
                // the same control. Removing the handler first leaves exactly one subscription, so
                // one click raises one event. Removing a handler that is not attached does
                // nothing.
                ctl.button.Click += button_Click;
            }
        }

        /// <summary>
        /// Declare detach for editing
        /// </summary>
        public override void DetachEditingControl()
        {
            // Remove the click event handler
            DataGridViewTextComboImageEditingControl ctl = this.DataGridView?.EditingControl as DataGridViewTextComboImageEditingControl;
            if (ctl != null)
            {
                // Without this, the shared control would keep raising clicks for this cell after
                // editing moves to another cell.
                ctl.button.Click -= button_Click;
            }
            base.DetachEditingControl();
        }

        /// <summary>
        /// Acquire value to be displayed
        /// </summary>
        /// <param name="value"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellStyle"></param>
        /// <param name="valueTypeConverter"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override object GetFormattedValue(object value,
                                                    int rowIndex,
                                                    ref DataGridViewCellStyle cellStyle,
                                                    TypeConverter valueTypeConverter,
                                                    TypeConverter formattedValueTypeConverter,
                                                    DataGridViewDataErrorContexts context)
        {
            object formatedValue;
            // Images pass through unconverted; Paint draws them.
            if (value is Image)
            {
                // If it is an image type, display the image as is
                formatedValue = value;
            }
            else
            {
                TypeConverter converter;
                // If the value to be displayed cannot be converted by the string, get the converter
                if (valueTypeConverter == null)
                {
                    // With no column converter, null and strings use base formatting with no
                    // converter. Other values get the TypeDescriptor converter for their own
                    // runtime type rather than the column's type.
                    if (value == null || value is string)
                    {
                        // If a converter does not exist, or the string type do not draw TypeConverter
                        converter = null;
                    }
                    else
                    {
                        // In addition, the types have a converter
                        converter = TypeDescriptor.GetConverter(value);
                    }
                }
                else
                {
                    // Use as is if it can be converted
                    converter = valueTypeConverter;
                }

                // Execute basic processing using the acquired converter
                formatedValue = base.GetFormattedValue(value,
                                                        rowIndex,
                                                        ref cellStyle,
                                                        converter,
                                                        formattedValueTypeConverter,
                                                        context);
            }

            return formatedValue;
        }

        /// <summary>
        /// Process of storing the set value in the value cell
        /// </summary>
        /// <param name="rowIndex">Row index</param>
        /// <param name="value">Value to be stored</param>
        /// <returns></returns>
        protected override bool SetValue(int rowIndex, object value)
        {
            // The stored value is pushed to the editor only when base accepted it. This keeps an
            // open editor in step with values set from code.
            bool ret = base.SetValue(rowIndex, value);

            DataGridView dgv = DataGridView;
            if (ret && dgv != null)
            {
                // Reflect to the editing control extended value
                DataGridViewTextComboImageEditingControl eic = dgv.EditingControl as DataGridViewTextComboImageEditingControl;
                if (eic != null && dgv.IsCurrentCellInEditMode && object.ReferenceEquals(dgv.CurrentCell, this))
                {
                    eic.UpdateValue(this.FormattedValue);
                }
            }

            return ret;
        }

        /// <summary>
        /// Acquire the value to the editing control formatting value
        /// </summary>
        /// <param name="formattedValue"></param>
        /// <param name="cellStyle"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="valueTypeConverter"></param>
        /// <returns></returns>
        public override object ParseFormattedValue(object formattedValue,
                                                    DataGridViewCellStyle cellStyle,
                                                    TypeConverter formattedValueTypeConverter,
                                                    TypeConverter valueTypeConverter)
        {
            TypeConverter converter;
            Type type;
            object val;

            // Judge whether value can be converted
            if (valueTypeConverter == null)
            {
                // The target type for parsing is the type of the current Value. When Value is null
                // or a string, the text is parsed with no converter, so it stays text.
                val = this.Value;
                if (val == null)
                {
                    type = null;
                }
                else
                {
                    type = val.GetType();
                }

                if (type == null || type == typeof(string))
                {
                    // Converter does not exist or the string type do not draw a TypeConverter
                    converter = null;
                }
                else
                {
                    // In addition, the types have a converter
                    converter = TypeDescriptor.GetConverter(type);
                }
            }
            else
            {
                // Use as it can be converted
                converter = valueTypeConverter;
            }

            // Execute basic processing using the acquired converter
            return base.ParseFormattedValue(formattedValue,
                                            cellStyle,
                                            formattedValueTypeConverter,
                                            converter);
        }

        /// <summary>
        /// Process of drawing
        /// </summary>
        /// <param name="graphics">Drawing interface</param>
        /// <param name="clipBounds">Clipping area</param>
        /// <param name="cellBounds">Drawing area</param>
        /// <param name="rowIndex">Cell row index</param>
        /// <param name="cellState">Cell state</param>
        /// <param name="value">Value of the cell</param>
        /// <param name="formattedValue">Character string representation of the value of the cell</param>
        /// <param name="errorText">Error message of the row</param>
        /// <param name="cellStyle">Cell style</param>
        /// <param name="advancedBorderStyle">Border style structure</param>
        /// <param name="paintParts">The work to be drawn</param>
        protected override void Paint(Graphics graphics,
                                        Rectangle clipBounds,
                                        Rectangle cellBounds,
                                        int rowIndex,
                                        DataGridViewElementStates cellState,
                                        object value,
                                        object formattedValue,
                                        string errorText,
                                        DataGridViewCellStyle cellStyle,
                                        DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                        DataGridViewPaintParts paintParts)
        {
            // Only Image values are painted here; everything else uses the base text painting.
            Image image = value as Image;

            // If the value of the cell is not an image data base class should perform drawing
            if (image == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                           value, formattedValue, errorText, cellStyle,
                           advancedBorderStyle, paintParts);
                return;
            }


            // Proceed only if you have a background draw
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                Color backColor;
                // A selected cell uses the selection back color, so the image sits on the same
                // highlight as text cells.
                if ((cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    // back ground color at selected state
                    backColor = cellStyle.SelectionBackColor;
                }
                else
                {
                    //Background color at the time of non-selection state
                    backColor = cellStyle.BackColor;
                }

                //Draw a background
                using (SolidBrush backBrush = new SolidBrush(backColor))
                {
                    graphics.FillRectangle(backBrush, cellBounds);
                }
            }

            // Proceed only if perform a border line drawing
            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
            {
                //Drwa a border
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }

            //Get width of border 
            Rectangle borderWidths = BorderWidths(advancedBorderStyle);


            // Firstly prepare the various settings to draw
            Rectangle paintingRect = cellBounds;
            // BorderWidths puts the left and top widths in X and Y, and the right and bottom
            // widths in Width and Height. For example, a 100x40 cell with only 1px right and
            // bottom borders leaves a 99x39 area at the same origin.
            paintingRect.X += borderWidths.X;
            paintingRect.Y += borderWidths.Y;
            paintingRect.Height -= borderWidths.Height;
            paintingRect.Width -= borderWidths.Width;

            // Scale the image to fit the cell, keeping its aspect ratio
            float rateW = (float)paintingRect.Width / (float)image.Width;
            float rateH = (float)paintingRect.Height / (float)image.Height;
            // The smaller ratio makes both sides fit, and small images are enlarged as well. For
            // example, a 99x39 area and a 200x50 image give rateW 0.495 and rateH 0.78, so the
            // rate is 0.495.
            float rate = Math.Min(rateW, rateH);

            Rectangle clippingImageRect = paintingRect;
            // Adding 0.5 rounds to the nearest pixel. Math.Min stops rounding up from exceeding
            // the area by one pixel. In the example, 24.75 becomes 25, giving 99x25.
            clippingImageRect.Width = Math.Min((int)(image.Width * rate + 0.5), paintingRect.Width);
            clippingImageRect.Height = Math.Min((int)(image.Height * rate + 0.5), paintingRect.Height);
            // Centres the image. Integer division puts an odd leftover pixel on the right or
            // bottom. In the example, (39 - 25) / 2 = 7 pixels from the top.
            clippingImageRect.X += (paintingRect.Width - clippingImageRect.Width) / 2;
            clippingImageRect.Y += (paintingRect.Height - clippingImageRect.Height) / 2;

            // Redisplay in setting does not change if you perform the drawing every time
            graphics.DrawImage(image, clippingImageRect);
        }

        public DataGridViewTextComboImageCell()
        {
        }

    }
}
