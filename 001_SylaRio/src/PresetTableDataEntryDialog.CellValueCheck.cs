/*
 * Repaints or recolors the preset table grid when a delivery start or end date cell is emptied,
 * and offers checks of such date values against today. The value-changed handler branches on the
 * input mode. In List mode each grid column maps to a definition and the record is the grid row's
 * bound item. In Page mode each grid row maps to a definition and the record is the binding
 * source's current item. In Page mode an emptied date is written back to that record before the
 * page colors are refreshed at the current position.
 */
using DalleTro;
using DalleTro.Elements;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SylaRio
{
    public partial class PresetTableDataEntryDialog
        : Form, ISearchReplace
    {
        private static readonly Color mImportErrorBackGoroundCellColor
            = Color.Red;

        private static readonly Color mNotWritableBackGoroundCellColor
            = Color.Yellow;

        private static readonly Color mCellColorGray = Color.LightGray;
        private static readonly Color mCellColorWhite = SystemColors.Window;



        /// <summary>
        /// Returns true only when the value parses, with the current culture, to a moment later
        /// than today's midnight. With today the 10th, the 11th gives true and the 9th false, and
        /// today with a time after midnight also counts as later. Null, empty or unparseable input
        /// gives false.
        /// </summary>
        private bool deliveryStartDateDifferenceCheck(object sender)
        {
            if (sender != null && !String.IsNullOrEmpty(sender.ToString()))
            {
                try
                {
                    DateTime date = DateTime.Parse(sender.ToString());
                    DateTime currentDate = DateTime.Now.Date;

                    return currentDate.CompareTo(date) < 0;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Mirror of the start check: true only when the parsed value is before today's midnight,
        /// so today's date with no time gives false and yesterday gives true. Null, empty or
        /// unparseable input gives false.
        /// </summary>
        private bool deliveryEndDateDifferenceCheck(object sender)
        {
            if (sender != null && !String.IsNullOrEmpty(sender.ToString()))
            {
                try
                {
                    DateTime date = DateTime.Parse(sender.ToString());
                    DateTime currentDate = DateTime.Now.Date;

                    return currentDate.CompareTo(date) > 0;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        private void dataGridViewPresetTableData_CellValueChanged(
            object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells report index -1 and have no data cell to check.
                if (e.RowIndex < 0 || e.ColumnIndex < 0)
                {
                    return;
                }

                switch (this.InputMode)
                {
                    case PresetTableDataInputModes.List:
                        {
                            int columnIndex = e.ColumnIndex;
                            int rowIndex = e.RowIndex;

                            // In List mode grid columns line up with AllDefinitions, so the column
                            // index picks the field's definition.
                            PresetTableDefinition definition
                                = this.mPresetTable.AllDefinitions[columnIndex];

                            DataRowView dataRowView = this.dataGridViewPresetTableData
                                .Rows[rowIndex].DataBoundItem as DataRowView;

                            switch (definition.DefinitionType)
                            {
                                case PresetTableDefinitionTypes.DeliveryStartDate:
                                    // When a date is cleared the row is repainted. The cast
                                    // expects a string value, and any exception in this handler is
                                    // swallowed by the outer catch.
                                    if (String.IsNullOrEmpty((string)dataRowView.Row[definition.Name]))
                                    {
                                        this.dataGridViewPresetTableData.InvalidateRow(rowIndex);
                                    }
                                    break;

                                case PresetTableDefinitionTypes.DeliveryEndDate:
                                    if (String.IsNullOrEmpty((string)dataRowView.Row[definition.Name]))
                                    {
                                        this.dataGridViewPresetTableData.InvalidateRow(rowIndex);
                                    }
                                    break;
                            }
                        }
                        break;

                    case PresetTableDataInputModes.Page:
                        {
                            DataGridViewCell cell = this.dataGridViewPresetTableData[e.ColumnIndex, e.RowIndex];

                            int rowIndex = this.bindingSource.Position;
                            DataRowView dataRowView = this.bindingSource.Current as DataRowView;
                            // In Page mode the grid is turned sideways: the grid row index selects
                            // the definition, and the record shown is the binding source's current
                            // item.
                            PresetTableDefinition definition = this.mPresetTable.AllDefinitions[cell.RowIndex];

                            switch (definition.DefinitionType)
                            {
                                case PresetTableDefinitionTypes.DeliveryStartDate:
                                    {
                                        definition = this.mPresetTable
                                            .GetDefinition(PresetTableDefinitionTypes.DeliveryStartDate);

                                        // Only an empty formatted value goes on to the write-back
                                        // and recolor.
                                        string inputValue = Convert.ToString(cell.FormattedValue, CultureInfo.InvariantCulture);

                                        if ( String.IsNullOrEmpty(inputValue))
                                        {
                                            this.dataGridViewPresetTableDataIsNullOrEmptyCheck(dataRowView, definition, inputValue, e);
                                        }
                                    }
                                    break;

                                case PresetTableDefinitionTypes.DeliveryEndDate:
                                    {
                                        definition = this.mPresetTable
                                            .GetDefinition(PresetTableDefinitionTypes.DeliveryEndDate);

                                        string inputValue = Convert.ToString(cell.FormattedValue, CultureInfo.InvariantCulture);

                                        if (String.IsNullOrEmpty(inputValue))
                                        {
                                            this.dataGridViewPresetTableDataIsNullOrEmptyCheck(dataRowView, definition, inputValue, e);
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
            catch
            {
                // 無視
            }
        }

        /// <summary>
        /// Writes the empty input into the current record, then refreshes the page colors if the
        /// stored field is empty.
        /// </summary>
        private void dataGridViewPresetTableDataIsNullOrEmptyCheck(DataRowView dataRowView, PresetTableDefinition definition, string inputValue, DataGridViewCellEventArgs e)
        {
            if (dataRowView != null && definition != null)
            {
                dataRowView.BeginEdit();
                // The grid row index is used as the column ordinal, as in Page mode each grid row
                // stands for one field. BeginEdit and EndEdit commit the change as a single edit.
                dataRowView[e.RowIndex] = inputValue;
                dataRowView.EndEdit();
            }

            // Reads the value back by the definition's name, so the recolor follows the stored
            // value rather than the input string.
            if (String.IsNullOrEmpty((string)dataRowView.Row[definition.Name]))
            {
                this.UpdatePageCellColor(this.bindingSource.Position);
            }
        }
    }
}
