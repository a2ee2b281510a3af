/*
 * Shows a dense matrix or vector in a virtual-mode DataGridView and writes edited cells back into
 * it. Setting DataObject or SplitCplx rebuilds columns and rows through UpdateGrid. UpdateGrid
 * also records chunk, the number of data columns per row, which all flat index arithmetic uses.
 * Cell reads and writes go through OnCellValueNeeded and OnCellValuePushed, which map a grid row
 * and column to element row * chunk + col. Complex data is shown either as one text per element
 * or, with SplitCplx, as two numeric columns per element. isDirty records possible changes and is
 * read through DataObjectChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

using Zalveria.Math.Single.Units;
using Zalveria.Math.Single;

namespace Zalveria.Math.Single.Controls
{


	/// <summary>
	/// MtxGridView derived from DataGridView 
	/// </summary>
	[ToolboxItem(true), ToolboxBitmap(typeof(MtxGridView), "Images.MtxGridView.bmp")]
	public class MtxGridView : DataGridView
	{
		/// <summary>
		/// The shown matrix or vector; while it is null, the row and column counts are zero.
		/// </summary>
		private TDenseMtxVec dataobject = null;

		// -- PMtx & PVec
		private bool splitCplx = false;
		private bool showobjectinfo = false;
		private DataGridViewCellStyle dataGridViewCellStyleMtx;

		/// <summary>
		/// Data columns per row: Cols for a matrix, 1 for a vector, 0 with no data. Example: in a 3
		/// x 4 matrix, row 2, column 1 is flat element 2 * 4 + 1 = 9.
		/// </summary>
		private int chunk = 0;

		/// <summary>
		/// Set by cell edits and by UpdateGrid, cleared when a new DataObject is attached, and left
		/// as it was by SplitCplx.
		/// </summary>
		private bool isDirty = false;
		private bool isInteger = false;

		/// <summary>
		/// Sets up the default cell style of the grid.
		/// </summary>
		private void SetupDefaultCellStyle()
		{
			dataGridViewCellStyleMtx.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyleMtx.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyleMtx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			dataGridViewCellStyleMtx.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyleMtx.Format = "0.0000";
			dataGridViewCellStyleMtx.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyleMtx.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyleMtx.WrapMode = System.Windows.Forms.DataGridViewTriState.False;

		}

		/// <summary>
		/// Rebuilds the grid when called as a size-change handler; the sender is not used.
		/// </summary>
		private void dataobject_OnSetSize(object Sender)
		{
			UpdateGrid();
		}

		/// <summary>
		/// Builds string with Rows x Cols, (Complex/Real) and Info
		/// </summary>
		/// <returns>Info string for Vector/Matrix</returns>
		private string CaptionText()
		{
			string scaptiontext = objectinfotext;
			// A non-empty ObjectInfoText replaces the generated text. Example: a real 3 x 4 matrix
			// gives "3 x 4" and then "(Real)" on a second line, and a vector of length 5 gives "5
			// x 1".
			if ((scaptiontext == "") && (dataobject != null))
			{
				if (dataobject is TVec) scaptiontext = ((TVec)dataobject).Length.ToString() + " x 1\n";
				else scaptiontext = ((dataobject as TMtx).Rows).ToString() + " x " + (dataobject as TMtx).Cols.ToString() + "\n";
				scaptiontext += ((TMtxVec)dataobject).Complex ? "(Complex)" : "(Real)";
			}
			return scaptiontext;
		}

		// Draws the row index in the row header cells.
		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);
			// Only row header cells, which have column index -1, are custom painted.
			if ((e.ColumnIndex == -1) && (e.RowIndex >= 0) && (RowHeadersVisible == true)) // Row headers
			{
				using (Brush gridBrush = new SolidBrush(this.GridColor), 
				  backColorBrush = new SolidBrush(e.CellStyle.BackColor))
				{
					using (Pen gridLinePen = new Pen(gridBrush))
					{
						// Erase the cell.
						e.Graphics.FillRectangle(backColorBrush, e.CellBounds);
						// Draw the row index near the top-left corner.
						e.Graphics.DrawString(e.RowIndex.ToString(), e.CellStyle.Font,
							Brushes.Black, e.CellBounds.X + 2,
							e.CellBounds.Y + 2, StringFormat.GenericDefault);
						// Marking the event handled stops the default header painting from drawing
						// over the index.
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// Updates the top-left header cell when the data source changes.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			TopLeftHeaderCell.Value = showobjectinfo ? CaptionText() : null;
		}

		// -- PMtx & PVec
		private string objectinfotext = "";

		public MtxGridView()
		{
			this.dataGridViewCellStyleMtx = new System.Windows.Forms.DataGridViewCellStyle();

			this.AllowUserToOrderColumns = false;
			this.AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			this.AllowUserToResizeColumns = false;
			AllowUserToResizeRows = false;
			ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader;
			this.MultiSelect = false;
			this.SelectionMode = DataGridViewSelectionMode.CellSelect;

			// In virtual mode the grid stores no cell values; they are fetched and saved through
			// OnCellValueNeeded and OnCellValuePushed.
			this.VirtualMode = true;

			this.DoubleBuffered = true;
			this.SetupDefaultCellStyle();
			this.DefaultCellStyle = this.dataGridViewCellStyleMtx;
		}

		protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
		{
			e.Value = GetCellValue(e.RowIndex, e.ColumnIndex);
			base.OnCellValueNeeded(e);
		}

		protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
		{
			SetCellValue(e.RowIndex, e.ColumnIndex, e.Value);
			base.OnCellValuePushed(e);
		}

		private void SetCellValue(int row, int col, object value)
		{
			if (((TMtxVec)DataObject).Complex)
			{
				TCplx cvalue;
				// Even grid columns edit the real part and odd columns the imaginary part of
				// element col / 2. The element is read, one part is changed, and then it is
				// written back whole. Example: in a 3-column matrix, column 5 of row 1 changes the
				// imaginary part of element 1 * 3 + 2 = 5.
				if (splitCplx)
				{
					int colbs2 = col / 2;
					cvalue = ((TMtxVec)DataObject).CValues1D[row * chunk + colbs2];

					if ((col % 2) == 0) cvalue.Re = Math387.StrToSample(value.ToString());
					else cvalue.Im = Math387.StrToSample(value.ToString());

					((TMtxVec)DataObject).CValues1D[row*chunk + colbs2] = cvalue;
				}
				else
				{
					// Without splitting, the cell text is parsed as a whole complex number.
					cvalue = Math387.StrToCplx(value.ToString());
					((TMtxVec)DataObject).CValues1D[row*chunk + col] = cvalue;
				}
			}
			else
			{
				// Real data: the text is parsed to a sample and stored as float at row * chunk +
				// col.
				for (int i = 0; i < chunk; i++)
					((TMtxVec)DataObject).Values1D[row * chunk + col] = (float)Math387.StrToSample(value.ToString());
			}
			isDirty = true;
		}

		/// <summary>
		/// Attach a matrix or a vector to the Grid.
		/// </summary>
		[Browsable(false), Description("Datasource Object."),
		Category("Data"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TDenseMtxVec DataObject
		{
			get { return dataobject; }
			set 
			{
				if (dataobject != value)
				{
					dataobject = value;
					if ((value is TMtx) && (value != null)) 
						chunk = ((TMtx)value).Cols;
					else if (value is TVec) 
						chunk = 1;

					UpdateGrid();
					// Cleared after UpdateGrid, which sets the flag, so a freshly attached object
					// reads as unchanged.
					isDirty = false;
				}
			}
		}

		private string ColHeader(int i)
		{
			string colhead;
			// Example with SplitCplx: grid column 3 is headed "1-Im" and column 4 is headed
			// "2-Re".
			if ((DataObject.Complex) && (splitCplx))
			{
				colhead = (i / 2).ToString();
				if ((i % 2) == 0)
					colhead += "-Re";
				else
					colhead += "-Im";
			}
			else colhead = i.ToString();
			return colhead;
		}

		private TCplx GetCplxValue(int row, int col)
		{
			return ((TMtxVec)DataObject).CValues1D[row * chunk + col];
		}

		private object GetCellValue(int row, int col)
		{
			if (DataObject == null) return "DataObject is null";

			if ((DataObject.Complex) && (!splitCplx))
			{
				// An unsplit complex element is shown as one string built from separate real and
				// imaginary formats, with up to three decimals each.
				return Math387.FormatCplx(GetCplxValue(row, col), "0.###;-0.###", "+0.###i;-0.###i");
			}
			else
			{
				return GetRealValue(row, col);
			}
		}

		private double GetRealValue(int row, int col)
		{
			// For complex data this is reached only when SplitCplx is on, so col is a grid column:
			// col / 2 picks the element and its parity picks the part. Real data uses col
			// directly.
			if (((TMtxVec)DataObject).Complex)
			{
				int cc = col / 2;
				TCplx cvalue = ((TMtxVec)DataObject).CValues1D[row * chunk + cc];
				if ((col % 2) == 0) return cvalue.Re;
				else return cvalue.Im;
			}
			else return (float)((TMtxVec)DataObject).Values1D[row * chunk + col];
		}

		/// <summary>
		/// Updates matrix/vector display.
		/// </summary>
		public void UpdateGrid()
		{
			// The grid is emptied first; the new columns are built and added, and only then is
			// RowCount set from the data.
			RowCount = 0;
			Columns.Clear();
			// GetColumnsCount also updates chunk, so chunk matches the current DataObject and
			// SplitCplx before any cell is fetched.
			DataGridViewColumn[] cols = new DataGridViewColumn[GetColumnsCount()];
			for (int i = 0; i < GetColumnsCount(); i++)
			{
				cols[i] = new DataGridViewTextBoxColumn();
				cols[i].Width = 60;
				cols[i].FillWeight = 1;
				cols[i].HeaderText = ColHeader(i);
				cols[i].SortMode = DataGridViewColumnSortMode.NotSortable;
				cols[i].Resizable = DataGridViewTriState.False;
			}
			Columns.AddRange(cols);
			RowCount = GetRowsCount();
			// The grid is rebuilt after a change of the shown data, which counts as an edit.
			isDirty = true;
		}

		private int GetRowsCount()
		{
			int result = 0;
			if (dataobject is TVec) result = (dataobject as TVec).Length;
			else if (dataobject is TMtx) result = (dataobject as TMtx).Rows;
			return result;
		}

		private int GetColumnsCount()
		{
			int result = 0;
			if (dataobject is TVec) result = 1;
			else if (dataobject is TMtx) result = (dataobject as TMtx).Cols;
			chunk = result;
			// chunk keeps the element count, and only the grid column count doubles. Example: a
			// complex 3 x 4 matrix with SplitCplx gets chunk 4 and 8 columns.
			if ((DataObject != null) && (DataObject.Complex) && (splitCplx)) result *= 2; // Where 2=Real+Imag
			return result;
		}

		/// <summary>
		/// Display Real and Imaginary part individually in a matrix.
		/// </summary>
		[DefaultValue(false), Description("Split complex number into real and imaginary part."), Category("Appearance")]
		public bool SplitCplx
		{
			get { return splitCplx; }
			set
			{
				if (splitCplx != value)
				{
					splitCplx = value;
					// Only the view changes: the changed flag keeps its value.
					bool changed = isDirty;
					UpdateGrid();
					isDirty = changed;
				}
			}
		}

		/// <summary>
		/// Toggles display of both Row and Column indexes at the same time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Show/hide row and column indexes at the same time."), Category("Apperance")]
		public bool ShowRowColIndexes
		{
			// Reads true if either header is visible; setting the property assigns both.
			get { return ColumnHeadersVisible | RowHeadersVisible; }
			set
			{
				ColumnHeadersVisible = value; RowHeadersVisible = value;
			}
		}

		// -- PMtx & PVec --

		/// <summary>
		/// Object info text, displayed in top-left cell.
		/// </summary>
		[Category("Misc"), Description("Object info text, displayed in top-left cell.")]
		public string ObjectInfoText
		{
			get { return objectinfotext; }
			set
			{
				// The top-left cell is not refreshed here; the new text appears on the next
				// ShowObjectInfo set or data source change.
				objectinfotext = value;
			}
		}

		/// <summary>
		/// Show object info in top-left cell.
		/// </summary>
		[Category("Appearance"), DefaultValue(false), Description("Show object info in top-left cell.")]
		public bool ShowObjectInfo
		{
			get { return showobjectinfo; }
			set
			{
				showobjectinfo = value;
				TopLeftHeaderCell.Value = showobjectinfo ? CaptionText() : null;
			}
		}

		/// <summary>
		/// Checks, if data elements were changed.
		/// </summary>
		/// <returns>True, if data has been changed.</returns>
		public bool DataObjectChanged()
		{
			return isDirty;
		}

		public bool IsInteger
		{
			set
			{
				isInteger = value;
				// Switches the shared default style to a whole-number format. Setting false leaves
				// the current format in place.
				if (isInteger) DefaultCellStyle.Format = "0";
			}
			get
			{
				return isInteger;
			}
		}

	}
}
