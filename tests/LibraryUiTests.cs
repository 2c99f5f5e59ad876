/*
 * Exercises the library's form and control classes through their public members and, where needed,
 * their protected event methods. Proportional resizing of registered child controls is checked on
 * frmBase and BaseUserControl, including saving and restoring a form's bounds and buffer data.
 * Further checks cover HeaderUnitView header merging and row dragging, uNumericUpDown focus
 * selection, the DataGridViewCheckBoxHeaderCell glyph click, and BaseCtrlJpgMap zooming, centring,
 * point handling and area zoom. Each test builds its controls, pumps the message queue so layout
 * and painting take place, then asserts sizes, pixels or event traces.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CaltaTia.BaseControl;
using CaltaTia.BaseForm;
using CaltaTia.BasePublic;
using CaltaTia.DGViewCheckBoxHeaderCell;
using CaltaTia.JpgMap;
using CaltaTia.Log;
using Xunit;

namespace Tests
{
    // Forms and controls of the library under Xvfb (DISPLAY from .ci/test), made, shown and
    // disposed on the test thread.
    public class LibraryUiTests
    {
        /// <summary>
        /// Runs a few passes of DoEvents so that queued layout, resize and paint messages are
        /// handled before the next assertion reads sizes or pixels.
        /// </summary>
        static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Form with two children registered for resizing inside the AddResizeControlEvent handler
        /// that frmBase raises. The numbers are percentages of the form's size change: txtNote
        /// widens by half of any width change, and btnOk moves by the whole change in both
        /// directions.
        /// </summary>
        class ResizeForm : frmBase
        {
            public TextBox txtNote = new TextBox();
            public Button btnOk = new Button();
            public ResizeForm()
            {
                Name = "LibraryUiTestsForm";
                txtNote.Name = "txtNote";
                txtNote.SetBounds(10, 10, 200, 20);
                btnOk.Name = "btnOk";
                btnOk.SetBounds(300, 300, 80, 30);
                Controls.Add(txtNote);
                Controls.Add(btnOk);
                AddResizeControlEvent += delegate
                {
                    addResizeControl(txtNote, ResizeType.ResizeX, 50);
                    addResizeControl(btnOk, ResizeType.MoveXY, 100);
                };
            }
        }

        [Fact]
        public void FormResizesRegisteredControlsAndRestoresItsStatusAndBuffer()
        {
            // FormStatusSettings.xml lives beside the program; any file there is put back afterwards
            string strFile = Path.Combine(Application.StartupPath, "FormStatusSettings.xml");
            // A null here means no file existed beforehand, so the finally block only deletes the
            // file the test wrote.
            string strOld = File.Exists(strFile) ? File.ReadAllText(strFile) : null;
            Rectangle rectSaved;
            try
            {
                // Starts the first form with no saved status, so its place and size come only from
                // the code below.
                File.Delete(strFile);
                using (ResizeForm objForm = new ResizeForm())
                {
                    // Manual start position keeps the form from being re-placed by the system when
                    // Bounds is set below.
                    objForm.StartPosition = FormStartPosition.Manual;
                    objForm.Show();
                    Pump();
                    // Widens the form by 100 and heightens it by 60; the bounds after pumping are
                    // kept to compare with the reopened form.
                    objForm.Bounds = new Rectangle(40, 30, objForm.Width + 100, objForm.Height + 60);
                    Pump();
                    rectSaved = objForm.Bounds;
                    // Worked example: txtNote goes from 200 to 200 + 50% × 100 = 250, and btnOk
                    // moves from (300, 300) by (100, 60) to (400, 360).
                    Assert.Equal(250, objForm.txtNote.Width);
                    Assert.Equal(new Point(400, 360), objForm.btnOk.Location);
                    objForm.AddBufferData("Note", "hello");
                    // Closing writes the form's status and the buffer entry to
                    // FormStatusSettings.xml, which the assertion below reads.
                    objForm.Close();
                }
                Assert.Contains("<BufferData_Note>hello</BufferData_Note>", File.ReadAllText(strFile));
                using (ResizeForm objForm = new ResizeForm())
                {
                    // No Manual start position here: the bounds asserted below must come back from
                    // the saved file.
                    objForm.Show();
                    Pump();
                    Assert.Equal(rectSaved, objForm.Bounds);
                    // GetBufferDate reads back the value stored by AddBufferData on the previous
                    // instance.
                    Assert.Equal("hello", objForm.GetBufferDate("Note"));
                    Assert.Equal(250, objForm.txtNote.Width);
                    Assert.Equal(new Point(400, 360), objForm.btnOk.Location);
                    // a border dragged a pixel at a time: the half pixels add up
                    for (int i = 0; i < 10; i++)
                    {
                        objForm.Width += 1;
                    }
                    // Ten one-pixel steps at 50% give 0.5 each; if each half pixel were dropped
                    // the width would stay 250, so 255 shows the fractions are carried between
                    // steps.
                    Assert.Equal(255, objForm.txtNote.Width);
                    objForm.Close();
                }
            }
            finally
            {
                // Removes the file this test wrote and then writes back any earlier content read
                // into strOld.
                File.Delete(strFile);
                if (strOld != null)
                {
                    File.WriteAllText(strFile, strOld);
                }
            }
        }

        /// <summary>
        /// User control whose list box takes half of every change in both width and height;
        /// IntegralHeight is off so the list box can take any height and is not rounded to whole
        /// items.
        /// </summary>
        class ResizeUserControl : BaseUserControl
        {
            public ListBox lstItems = new ListBox();
            public ResizeUserControl()
            {
                lstItems.Name = "lstItems";
                lstItems.IntegralHeight = false;
                lstItems.SetBounds(10, 10, 100, 100);
                Controls.Add(lstItems);
                AddResizeControlEvent += delegate { addResizeControl(lstItems, ResizeType.ResizeXY, 50); };
            }
        }

        [Fact]
        public void UserControlResizesRegisteredControls()
        {
            using (Form objForm = new Form())
            {
                ResizeUserControl ucTest = new ResizeUserControl();
                // The starting size is set before the control is added, so the resize measured
                // afterwards starts from 300 × 300.
                ucTest.Size = new Size(300, 300);
                objForm.Controls.Add(ucTest);
                objForm.Show();
                Pump();
                ucTest.Size = new Size(400, 260);
                Pump();
                // Worked example: width +100 and height −40 at 50% turn the 100 × 100 list box
                // into 150 × 80.
                Assert.Equal(new Size(150, 80), ucTest.lstItems.Size);
                for (int i = 0; i < 10; i++)
                {
                    ucTest.Width += 1;
                }
                // As on the form, ten one-pixel widenings add up to 5 pixels: 150 becomes 155.
                Assert.Equal(155, ucTest.lstItems.Width);
                objForm.Close();
            }
        }

        /// <summary>
        /// Lets the test call the protected OnDragDrop with a DataObject wrapping the row;
        /// DragEventArgs takes screen coordinates, so callers pass a point already converted to the
        /// screen.
        /// </summary>
        class DropGrid : HeaderUnitView
        {
            public void Drop(DataGridViewRow row, Point ptScreen)
            {
                OnDragDrop(new DragEventArgs(new DataObject(row), 0, ptScreen.X, ptScreen.Y, DragDropEffects.Move, DragDropEffects.Move));
            }
        }

        [Fact]
        public void HeaderUnitViewMergesHeadersAndMovesDraggedRow()
        {
            using (Form objForm = new Form())
            {
                DropGrid dgvTest = new DropGrid();
                dgvTest.SetBounds(0, 0, 500, 250);
                dgvTest.AllowUserToAddRows = false;
                dgvTest.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                dgvTest.Columns.Add("b", "b");
                dgvTest.Columns.Add("c", "c");
                dgvTest.Columns.Add("d", "d");
                dgvTest.Columns[0].Width = 100;
                dgvTest.Columns[1].Width = 200;
                for (int i = 0; i < 5; i++)
                {
                    dgvTest.Rows.Add("r" + i, "", "");
                }
                TreeView tvHeader = new TreeView();
                TreeNode objNode = tvHeader.Nodes.Add("A");
                objNode.Nodes.Add("B");
                objNode.Nodes.Add("C");
                tvHeader.Nodes.Add("D");
                // Header tree: A has children B and C, and D stands alone; with ColumnDeep 2 the
                // header gets two rows, and the leaves B, C and D map onto the three grid columns.
                dgvTest.HeaderTreeView = tvHeader;
                dgvTest.ColumnDeep = 2;
                dgvTest.AllowDragRow = true;
                objForm.Controls.Add(dgvTest);
                objForm.Show();
                Pump();

                // A spans B and C in the top header row: no line between them there, but one below
                Assert.Equal(34, dgvTest.ColumnHeadersHeight);
                // NadirColumnList holds the leaf nodes in column order, one for each grid column.
                Assert.Equal("B,C,D", string.Join(",", dgvTest.NadirColumnList.Cast<TreeNode>().Select(n => n.Text)));
                int nDataCellsPainted = 0;
                // Counts only data cells (row and column index both 0 or above), showing that the
                // custom header painting still lets body cells paint.
                dgvTest.CellPainting += (sender, e) => nDataCellsPainted += e.RowIndex >= 0 && e.ColumnIndex >= 0 ? 1 : 0;
                using (Bitmap bmp = new Bitmap(dgvTest.Width, dgvTest.Height))
                {
                    dgvTest.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                    Rectangle rectB = dgvTest.GetColumnDisplayRectangle(0, false);
                    // The last pixel column of column B, where the grid line between B and C would
                    // be drawn.
                    int nLineX = rectB.Right - 1;
                    // In the lower header row (25 pixels down) the line between B and C is drawn
                    // in GridColor.
                    Assert.Equal(dgvTest.GridColor.ToArgb(), bmp.GetPixel(nLineX, rectB.Top + 25).ToArgb());
                    // In the top row (8 pixels down) the same x matches a pixel from the middle of
                    // B, so no line splits the merged A cell.
                    Assert.Equal(bmp.GetPixel(rectB.Left + 50, rectB.Top + 8), bmp.GetPixel(nLineX, rectB.Top + 8));
                }
                Assert.True(nDataCellsPainted > 0);

                string strEvents = "";
                dgvTest.BeforeRowDragEvent += delegate { strEvents += "before;"; };
                dgvTest.AfterRowDragEvent += delegate { strEvents += "after;"; };
                Rectangle rectRow3 = dgvTest.RectangleToScreen(dgvTest.GetRowDisplayRectangle(3, false));
                Point ptRow3 = new Point(rectRow3.Left + 50, rectRow3.Top + rectRow3.Height / 2);
                // GetRowFromPoint takes screen coordinates; the middle of row 3 maps to 3, and a
                // point 200 pixels above it lies outside any row and gives −1.
                Assert.Equal(3, dgvTest.GetRowFromPoint(ptRow3.X, ptRow3.Y));
                Assert.Equal(-1, dgvTest.GetRowFromPoint(rectRow3.Left + 50, rectRow3.Top - 200));

                dgvTest.Rows[1].Selected = true;
                Pump();
                dgvTest.Drop(dgvTest.Rows[1], ptRow3);
                Pump();
                // Row r1 is taken out and put in at index 3 where it was dropped: r0, r2, r3, r4
                // becomes r0, r2, r3, r1, r4.
                Assert.Equal("r0,r2,r3,r1,r4", string.Join(",", dgvTest.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value)));
                Assert.Equal("before;after;", strEvents);
                // The moved row keeps the selection at its new index.
                Assert.True(dgvTest.Rows[3].Selected);
                // a row dropped on itself stays and raises nothing
                dgvTest.Drop(dgvTest.Rows[3], ptRow3);
                // Dropping row 3 on row 3 changes no order and raises neither drag event, so the
                // trace is unchanged.
                Assert.Equal("before;after;", strEvents);
                objForm.Close();
            }
        }

        [Fact]
        public void NumericUpDownSelectsItsTextOnFocusOnlyWithSelectText()
        {
            using (Form objForm = new Form())
            {
                uNumericUpDown nudSelect = new uNumericUpDown();
                nudSelect.DecimalPlaces = 2;
                nudSelect.Value = 12.5m;
                // With two decimal places the value 12.5 shows as "12.50", which is five
                // characters long.
                nudSelect.SelectText = true;
                uNumericUpDown nudPlain = new uNumericUpDown();
                nudPlain.Top = 40;
                nudPlain.Value = 34;
                // The plain text box is added first, so it is the first control in tab order and
                // takes focus when the form is shown; each Focus call below is then a real change
                // of focus.
                objForm.Controls.Add(new TextBox());
                objForm.Controls.Add(nudSelect);
                objForm.Controls.Add(nudPlain);
                objForm.Show();
                objForm.Activate();
                Pump();
                nudSelect.Focus();
                Pump();
                // SelectText selects the whole text of the inner edit box on focus: all five
                // characters of "12.50".
                Assert.Equal(5, nudSelect.Controls.OfType<TextBoxBase>().Single().SelectionLength);
                nudPlain.Focus();
                Pump();
                // Without SelectText, focusing leaves nothing selected.
                Assert.Equal(0, nudPlain.Controls.OfType<TextBoxBase>().Single().SelectionLength);
                objForm.Close();
            }
        }

        /// <summary>
        /// Feeds a left click through the protected mouse handlers in the order a real click gives:
        /// down, up, then click.
        /// </summary>
        class ClickGrid : DataGridView
        {
            public void ClickAt(int x, int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        [Fact]
        public void HeaderCheckBoxFlipsOnClickOnItsGlyph()
        {
            using (Form objForm = new Form())
            {
                ClickGrid dgvTest = new ClickGrid();
                dgvTest.SetBounds(0, 0, 300, 150);
                DataGridViewCheckBoxColumn colCheck = new DataGridViewCheckBoxColumn();
                colCheck.Width = 80;
                DataGridViewCheckBoxHeaderCell cellHeader = new DataGridViewCheckBoxHeaderCell();
                colCheck.HeaderCell = cellHeader;
                dgvTest.Columns.Add(colCheck);
                string strStates = "";
                // Logs the checked state reported by each OnCheckBoxClicked event, so the trace
                // shows both how many events came and their order.
                cellHeader.OnCheckBoxClicked += (sender, e) => strStates += e.Checked + ";";
                objForm.Controls.Add(dgvTest);
                objForm.Show();
                Pump();
                Rectangle rectHeader = dgvTest.GetCellDisplayRectangle(0, -1, false);
                int nY = rectHeader.Top + rectHeader.Height / 2;
                // The middle of the header cell hits the check box glyph and checks it.
                dgvTest.ClickAt(rectHeader.Left + rectHeader.Width / 2, nY);
                Pump();
                // A second click on the glyph unchecks it; the click 5 pixels from the left edge
                // misses the glyph and raises nothing, leaving two entries.
                dgvTest.ClickAt(rectHeader.Left + rectHeader.Width / 2, nY);
                dgvTest.ClickAt(rectHeader.Left + 5, nY);
                Assert.Equal("True;False;", strStates);
                objForm.Close();
            }
        }

        [Fact]
        public void JpgMapZoomsMovesAndKeepsPointsOnTheMap()
        {
            // A unique temp folder holds both the map image and the library log for this test.
            string strDir = Path.Combine(Path.GetTempPath(), "LibraryUiTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            string strOldLogPath = LogInfo.GetInstance().FileLogPath;
            // LogInfo is a shared instance, so its log path is redirected here and put back in the
            // finally block.
            LogInfo.GetInstance().FileLogPath = strDir + Path.DirectorySeparatorChar;
            try
            {
                string strJpg = Path.Combine(strDir, "map.jpg");
                // A blank 1500 × 1000 image; points are placed by fractions of this size.
                using (Bitmap bmp = new Bitmap(1500, 1000))
                {
                    bmp.Save(strJpg, ImageFormat.Jpeg);
                }
                using (Form objForm = new Form())
                {
                    BaseCtrlJpgMap ctlMap = new BaseCtrlJpgMap();
                    ctlMap.Size = new Size(600, 450);
                    ctlMap.MapImageUrl = strJpg;
                    objForm.Controls.Add(ctlMap);
                    objForm.Show();
                    ctlMap.LoadImageJpg();
                    ctlMap.AddPoint(new MapPoint("p1", 0.6, 0.4, "one"));
                    ctlMap.AddPoint(new MapPoint("p2", 0.5, 0.5, "two"));
                    // ShowPoint gives 0 for a known ID and 1 for an unknown one.
                    Assert.Equal(0, ctlMap.ShowPoint("p1", false));
                    Assert.Equal(1, ctlMap.ShowPoint("none", false));
                    MapPoint mpOne = ctlMap.GetMapPoint("p1");
                    // Centre of p1's icon in map-control coordinates, read fresh on each call so
                    // it reflects the latest zoom and move.
                    Func<Point> Centre = () => new Point(mpOne.ShowIcon.Left + mpOne.ShowIcon.Width / 2, mpOne.ShowIcon.Top + mpOne.ShowIcon.Height / 2);
                    Pump();
                    // the map is centred: p1 lies 150 right of and 100 above the middle (300, 225)
                    ctlMap.MoveToPosition(new MapPosition(0.5, 0.5));
                    // Worked example: at scale 1 p1 lies (0.6 − 0.5) × 1500 = 150 right and (0.4 −
                    // 0.5) × 1000 = −100 off the centre (300, 225), giving (450, 125).
                    Assert.Equal(new Point(450, 125), Centre());
                    Assert.True(mpOne.ShowIcon.Visible);
                    ctlMap.ZoomLarge();
                    // The offsets 165 and −110 match a scale of 1.1.
                    Assert.Equal(new Point(465, 115), Centre());
                    ctlMap.ZoomNarrow();
                    ctlMap.ZoomNarrow();
                    // After two ZoomNarrow calls the offsets match 1.1 × 0.9 × 0.9 = 0.891: 150 ×
                    // 0.891 ≈ 134 and 100 × 0.891 ≈ 89.
                    Assert.Equal(new Point(434, 136), Centre());
                    ctlMap.ZoomRestore();
                    // ZoomRestore returns to scale 1 and the point is back at (450, 125).
                    Assert.Equal(new Point(450, 125), Centre());
                    ctlMap.MoveToPosition(new MapPosition(0.6, 0.4));
                    // Centring on p1's own position puts its icon at the middle of the control.
                    Assert.Equal(new Point(300, 225), Centre());

                    string strClicked = "";
                    ctlMap.MapPointClickEvent += strID => strClicked += strID;
                    mpOne.ShowIcon.PerformClick();
                    // A click on the icon raises MapPointClickEvent with the point's ID.
                    Assert.Equal("p1", strClicked);

                    ctlMap.UpdatePointInfo(new MapPoint("p1", 0.7, 0.4, "moved"));
                    Assert.Equal("moved", ctlMap.GetMapPoint("p1").Message);
                    // Updating p1 with a new MapPoint object takes the old object's icon off the
                    // map control.
                    Assert.False(ctlMap.Controls.Contains(mpOne.ShowIcon));
                    ctlMap.RemovePoint("p2");
                    Assert.False(ctlMap.ContainsMapPoint("p2"));
                    Assert.Equal(1, ctlMap.GetMapPointCount());
                    // the same point added and updated again still raises one click
                    MapPoint mpMoved = ctlMap.GetMapPoint("p1");
                    ctlMap.AddPoint(mpMoved);
                    ctlMap.UpdatePointInfo(mpMoved);
                    ctlMap.ShowPoint("p1", false);
                    strClicked = "";
                    mpMoved.ShowIcon.PerformClick();
                    // Adding and updating the same object again still yields exactly one ID per
                    // click, so its click handler has not been attached twice.
                    Assert.Equal("p1", strClicked);
                    // a new point under the same ID takes the old one's icon off the map
                    ctlMap.AddPoint(new MapPoint("p1", 0.2, 0.2, "again"));
                    // Adding a new object under an existing ID removes the earlier object's icon
                    // from the map.
                    Assert.False(ctlMap.Controls.Contains(mpMoved.ShowIcon));

                    // an area of 250 x 200 dragged up-left on the 600 x 450 map zooms 2.25 times
                    PictureBox pbMap = ctlMap.Controls.OfType<PictureBox>().Single();
                    // Calls Control's protected OnMouseDown, OnMouseMove and OnMouseUp by name on
                    // the map's PictureBox through reflection, passing a left-button event at (x,
                    // y).
                    Action<string, int, int> Mouse = (strOn, x, y) => typeof(Control).GetMethod(strOn, BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(pbMap, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                    ctlMap.OperateModel = BaseCtrlJpgMap.OperateType.PartZoom;
                    Mouse("OnMouseDown", 350, 300);
                    Mouse("OnMouseMove", 100, 100);
                    Mouse("OnMouseUp", 100, 100);
                    // Worked example: the area is 350 − 100 = 250 wide and 300 − 100 = 200 high;
                    // 600 / 250 = 2.4 and 450 / 200 = 2.25, the smaller factor is used, and 1500 ×
                    // 2.25 = 3375, 1000 × 2.25 = 2250.
                    Assert.Equal(new Size(3375, 2250), pbMap.Size);
                    objForm.Close();
                }
            }
            finally
            {
                LogInfo.GetInstance().FileLogPath = strOldLogPath;
                // The log path is restored before the folder is deleted, so later log writes do
                // not go to a removed folder.
                Directory.Delete(strDir, true);
            }
        }
    }
}
