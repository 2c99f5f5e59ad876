using System;

namespace CaltaTia.DGViewCheckBoxHeaderCell
{
    /// <summary>
    /// Handler that will be invoked when the checkbox in the datagridview header cell has been clicked
    /// </summary>
    /// <param name="sender">Object that send data</param>
    /// <param name="ex">Arguments of event</param>
    public delegate void CheckBoxClickedHandler(object sender, DataGridViewCheckBoxHeaderCellEventArgs ex);
}
