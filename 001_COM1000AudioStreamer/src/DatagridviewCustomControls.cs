using System;

using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace COM1000AudioStreamer
{
    class DatagridviewCustomControls
    {
        #region datagridviewbutton

        //**FOLLOWING CODE ADDDITION WE ADD A BUTTONCOLUMN WHICH IS INHERITED FROM DATAGRIDVIEWBUTTONCOLUMN
        //**ITS CELLS HAVE PROPERTY ENABLED TO ENABLE OR DISABLE THE BUTTON, INITIALLY "TRUE" 

        public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
        {
            /// <summary>
            /// The cell template makes every cell added to this column a disable-capable button
            /// cell.
            /// </summary>
            public DataGridViewDisableButtonColumn()
            {
                //**USE DATAGRIDVIEWDISABLEBUTTONCELL AS CELL TEMPLATE
                this.CellTemplate = new DataGridViewDisableButtonCell();
            }
        }

        //**DATAGRIDVIEWDISABLEBUTTONCELL INHERITED FROM DATAGRIDVIEWBUTTONCELL
        public class DataGridViewDisableButtonCell : DataGridViewButtonCell
        {
            //**ENABLED VARIABLE TO CHECK IF BUTTON IS ENABLED OR NOT NOW IT IS "TRUE" FOR ENABLED
            private bool enabledValue;
            public bool Enabled
            {
                get
                {
                    return enabledValue;
                }
                set
                {
                    enabledValue = value;
                }
            }

            //**FOLLOWING CODE OVERRIDES CLONE SO THE ENABLED PROPERTY IS COPIED
            public override object Clone()
            {
                // base.Clone does not copy Enabled, so it is copied here; without that, cells made
                // from the template would always start enabled.
                DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
                cell.Enabled = this.Enabled;
                return cell;
            }

            public DataGridViewDisableButtonCell()
            {
                // New cells start enabled.
                this.enabledValue = true;
            }

            //**HERE IS THE CORE PART OF CODE WHICH PERFORM ACTUAL IMPLEMENTATION OF DISABLE BUTTON
            //**PAINT EVENT ON BUTTONCELL OR CREATION EVENT IS HANDLED TO DRAW CUSTOM BUTTONCELL OR BUTTON CELL 
            //**IF IT IDSABLED
            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                //**IF BUTTON IS DISENABLED THEN PAINT CUSTOM BUTTONCELL OTHER WISE CALL BASE CLASS PAINT EVENT TO CREATE DEFAULT BUTTON
                if (!enabledValue)
                {
                    //**FOLLOWING CODE CONTROLS THE PAINTING OF BACKGROUND COLOR OF BUTTON SELL IF IT IS DISABLED
                    if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
                    {
                        // A disabled cell is painted by hand, so it ignores clicks only in looks;
                        // clicks must still be filtered by the caller.
                        SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
                        graphics.FillRectangle(cellBackground, cellBounds);
                        cellBackground.Dispose();
                    }
                    //**FOLLOWING CODE CONTROLS THE PAINTING OF BORDER COLOR OF BUTTON SELL IF IT IS DISABLED
                    if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                    {
                        PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
                    }

                    // The button is drawn inside the borders by shrinking the cell by the border
                    // widths.
                    Rectangle buttonArea = cellBounds;
                    Rectangle buttonAdjustment = this.BorderWidths(advancedBorderStyle);
                    buttonArea.X += buttonAdjustment.X;
                    buttonArea.Y += buttonAdjustment.Y;
                    buttonArea.Height -= buttonAdjustment.Height;
                    buttonArea.Width -= buttonAdjustment.Width;
                    //**FOLLOWING CODE DRAW BUTTON SELL IN DISABLE MODE
                    ButtonRenderer.DrawButton(graphics, buttonArea, PushButtonState.Disabled);
                    //**FOLLOWING CODE DRAW THE TEXT OF THEE BUTTON SELL
                    if (this.FormattedValue is String)
                    {
                        // Only string values get text; any other formatted value leaves the
                        // disabled button blank.
                        TextRenderer.DrawText(graphics, (string)this.FormattedValue, this.DataGridView.Font, buttonArea, SystemColors.GrayText);
                    }
                }
                else
                {
                    // Enabled cells fall back to the standard button painting.
                    base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                }
            }
        }
        #endregion
    }
}
