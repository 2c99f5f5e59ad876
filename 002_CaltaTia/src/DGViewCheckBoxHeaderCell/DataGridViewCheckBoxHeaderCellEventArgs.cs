/*
 * Carries a grid header checkbox's checked state to event handlers; the value is fixed at
 * construction and is read-only afterward.
 */
using System;

namespace CaltaTia.DGViewCheckBoxHeaderCell
{
    public class DataGridViewCheckBoxHeaderCellEventArgs : EventArgs
    {
        private bool _bChecked;

        public DataGridViewCheckBoxHeaderCellEventArgs(bool bChecked)
        {
            _bChecked = bChecked;
        }

        public bool Checked
        {
            get { return _bChecked; }
        }
    }
}
