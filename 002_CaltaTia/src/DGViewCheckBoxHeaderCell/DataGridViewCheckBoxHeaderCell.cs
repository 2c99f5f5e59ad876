/*
 * A column header cell that draws a checkbox glyph in the middle of the header and flips its own
 * checked state when a click lands on that glyph. Paint records where the glyph was drawn, and
 * OnMouseClick uses those coordinates for its hit test, so a click is recognised only after the
 * cell has been painted at least once.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CaltaTia.DGViewCheckBoxHeaderCell
{
    public class DataGridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        bool _checked = false;
        public event CheckBoxClickedHandler OnCheckBoxClicked;
        private Point _cellLocation = new Point();
        Point checkBoxLocation;
        Size checkBoxSize;
        CheckBoxState _cbState = CheckBoxState.UncheckedNormal;

        public DataGridViewCheckBoxHeaderCell()
        {
        }

        protected override void Paint(System.Drawing.Graphics graphics,
            System.Drawing.Rectangle clipBounds,
            System.Drawing.Rectangle cellBounds,
            int rowIndex,
            DataGridViewElementStates dataGridViewElementState,
            object value,
            object formattedValue,
            string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex,
            dataGridViewElementState, value,
            formattedValue, errorText, cellStyle,
            advancedBorderStyle, paintParts);

            Point p = new Point();
            Size s = CheckBoxRenderer.GetGlyphSize(graphics,
                System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
            // Centres the glyph: a cell at 100,0 that is 80 by 20, with a 13 by 13 glyph, puts the
            // glyph at 100 + 40 - 6 - 1 = 133 and 0 + 10 - 6 = 4.
            p.X = cellBounds.Location.X + (cellBounds.Width / 2) - (s.Width / 2) - 1;
            p.Y = cellBounds.Location.Y + (cellBounds.Height / 2) - (s.Height / 2);
            _cellLocation = cellBounds.Location;
            checkBoxLocation = p;
            checkBoxSize = s;

            if (_checked)
                _cbState = CheckBoxState.CheckedNormal;
            else
                _cbState = CheckBoxState.UncheckedNormal;
            CheckBoxRenderer.DrawCheckBox(graphics,
                checkBoxLocation,
                _cbState
                );
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Mouse coordinates are relative to the cell, so the saved cell origin is added to
            // compare them with the glyph position saved in grid coordinates.
            Point p = new Point(e.X + _cellLocation.X, e.Y + _cellLocation.Y);

            if (p.X >= checkBoxLocation.X && p.X <= checkBoxLocation.X + checkBoxSize.Width
                && p.Y >= checkBoxLocation.Y && p.Y <= checkBoxLocation.Y + checkBoxSize.Height)
            {
                // The state flips on every hit, and the cell is invalidated, which shows the new
                // glyph, only after a subscribed handler has run.
                _checked = !_checked;
                DataGridViewCheckBoxHeaderCellEventArgs e1 =
                    new DataGridViewCheckBoxHeaderCellEventArgs(_checked);
                if (OnCheckBoxClicked != null)
                {
                    OnCheckBoxClicked(this, e1);
                    //Force cell repaint
                    DataGridView.InvalidateCell(this);
                }
            }
            base.OnMouseClick(e);
        }

        // Mono's DataGridView raises only ColumnHeaderMouseClick for a click on a column header and
        // never calls the header cell's OnMouseClick, so the cell takes that event and hands it on.
        DataGridView _dgvOwner;
        protected override void OnDataGridViewChanged()
        {
            if (_dgvOwner != null)
                _dgvOwner.ColumnHeaderMouseClick -= DataGridView_ColumnHeaderMouseClick;
            _dgvOwner = DataGridView;
            if (_dgvOwner != null && System.Type.GetType("Mono.Runtime") != null)
                _dgvOwner.ColumnHeaderMouseClick += DataGridView_ColumnHeaderMouseClick;
            base.OnDataGridViewChanged();
        }

        private void DataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == ColumnIndex)
                OnMouseClick(e);
        }
    }
}
