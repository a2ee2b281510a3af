/*
 * Moves data between TVec or TMtx objects and the DataTable behind a Windows Forms DataGrid.
 * PrepareGrid creates that table or resizes it. The ValuesToGrid overloads write formatted text
 * into cells, optionally adding a header row and column of indexes. The GridToValues overloads
 * parse cell text with Units.Math387.StrToSample into a temporary object and then copy it into the
 * destination. Every transfer method throws unless grid.DataSource is already a DataTable, so
 * PrepareGrid normally runs first. A complex value takes two adjacent cells, Re and then Im.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Zalveria.Math.Single
{
	public class GridServices
	{
		/// <summary>
		/// A private constructor means the class is used only through its static members.
		/// </summary>
		private GridServices()
		{
		}

		private static void InitGrid(DataGrid grid)
		{
			// Attaches a new empty table whose default view forbids deleting rows and adding new
			// ones, so row count changes only through PrepareGrid.
			DataTable table = new DataTable();
			grid.DataSource = table;
			table.DefaultView.AllowDelete = false;
			table.DefaultView.AllowNew = false;
		}

		public static void PrepareGrid(DataGrid grid,int rows, int cols)
		{
			// Any source that is not a DataTable is replaced and its data is no longer bound.
			if ((grid.DataSource==null) ||(!(grid.DataSource is DataTable)))
				InitGrid(grid);
			// Layout is suspended while rows and columns change, and the finally block resumes it
			// even if resizing throws.
			grid.SuspendLayout();
			try {
				DataTable table =grid.DataSource as DataTable;
				// Empty rows are appended until the count reaches rows; otherwise rows are deleted
				// from the end.
				if (rows > table.Rows.Count)
					while (table.Rows.Count<rows)
						table.Rows.Add(table.NewRow());
				else
					while (table.Rows.Count>rows)
						table.Rows[table.Rows.Count-1].Delete();
				if (cols > table.Columns.Count)
					while (table.Columns.Count<cols)
					{
						DataColumn col = new DataColumn();
						// New columns default to empty text, so their cells start blank rather
						// than as DBNull.
						col.DefaultValue ="";
						table.Columns.Add(col);
					}
				else
					while (table.Columns.Count>cols)
						table.Columns.RemoveAt(table.Columns.Count-1);
			}	finally{
				grid.ResumeLayout();
			}
		}

		/// <summary>
		/// Copy connected TDataGrid from row(gridrow) and from column(gridcol).
		/// Actually the source vector to/from Grid can be reduce by their parametors index, len.
		/// </summary>
		public static void ValuesToGrid(TVec src ,DataGrid grid,int gridrow,int gridcol)
		{
			// Uses format "0.0000" and headers, with a horizontal layout, over the whole vector.
			ValuesToGrid(src ,grid,gridrow,gridcol,"0.0000",true,false);
		}


		/// Copy connected TDataGrid from row(gridrow) and from column(gridcol)
		/// with number formatting and set headers.
		public static void ValuesToGrid(TVec src ,DataGrid grid,int gridrow,int gridcol,
			string format,bool headers,bool vertical)
		{
			// Copies the whole vector, starting at element 0.
			ValuesToGrid(src ,grid,gridrow,gridcol,0,src.Length,format,headers,vertical);
		}

		// Copy connected TDataGrid from row(gridrow) and from column(gridcol)
		// with index, len, number formatting and set headers.
		public static void ValuesToGrid(TVec src ,DataGrid grid,int gridrow,int gridcol,int index,int len,
			string format,bool headers,bool vertical)
		{
			if ( (grid.DataSource==null)
				|| (!(grid.DataSource is DataTable)))
				throw new ArgumentNullException("DataSource is null or not DataTable.");
			DataTable tbl = grid.DataSource as DataTable;

			if (vertical)
			{
				// In vertical layout each sample is one row, with one value column, or two if the
				// vector is complex.
				if ((tbl.Columns.Count+1) < (2+Convert.ToInt16(src.Complex)))
					throw new ArgumentException("(tbl.Columns.Count+1) < (2+(int)(src.Complex))");
				if ((tbl.Rows.Count+1) <  (gridrow+len))
					throw new ArgumentException("(tbl.Rows.Count+1) < (gridrow+len)");
				if ((index+len) > src.Length)
					throw new ArgumentOutOfRangeException("(index+len) > src.Length");
				// create index of samples
				if (headers)
				{
					// The row labels count from 0 whatever index is. For example, index 5, len 3
					// and gridrow 0 put labels 0, 1, 2 into rows 1 to 3 of column gridcol.
					for (int x=index; x<(index+len);x++)
						tbl.Rows[x-index+gridrow+1][gridcol]= Units.Math387.FormatSample("0",x-index);
				}
				// copy complex or real samples to DataGrid from row 
				if (!src.Complex)
				{
					if (headers)
					{
						tbl.Rows[gridrow][gridcol+1]=Units.Math387.FormatSample("0",0);
						// Shifting both origins by one places the data below the header row and to
						// the right of the label column.
						gridrow++;
						gridcol++;
					}
					// Sample x goes to row x-index+gridrow. With headers and gridrow 0, samples
					// fill rows 1 to len.
					for (int x=index;x<(index+len);x++)
						tbl.Rows[x-index+gridrow][gridcol]=Units.Math387.FormatSample(format,src.Values[x]);
				}
				else
				{
					if (headers)
					{
						tbl.Rows[gridrow][gridcol+1]=Units.Math387.FormatSample("0-Re",0);
						tbl.Rows[gridrow][gridcol+2]=Units.Math387.FormatSample("0-Im",0);
						gridrow++;
						gridcol++;
					}
					for (int x=index;x<(index+len);x++)
					{
						// After the shift, Re goes in column gridcol and Im in gridcol+1 of the
						// same row.
						tbl.Rows[x-index+gridrow][gridcol]=Units.Math387.FormatSample(src.CValues[x].Re,format);
						tbl.Rows[x-index+gridrow][gridcol+1]=Units.Math387.FormatSample(src.CValues[x].Im,format);
					}
				}
			}
			else
			{
				// In horizontal layout, row gridrow holds the labels and the next row holds the
				// data.
				if ((tbl.Columns.Count+1) < src.Length)
					throw new ArgumentException("(tbl.Columns.Count+1) < src.Length");
				if ((tbl.Rows.Count+1) <  (2+Convert.ToInt16(src.Complex)))
					throw new ArgumentException("(tbl.Rows.Count+1) < (2+Convert.ToInt16(src.Complex))");
				if (!src.Complex)
				{
					if (headers)
					{
						// The single data row gets the label "0" in the label column.
						tbl.Rows[gridrow+1][gridcol]="0";
						for (int x=index; x<(index+len);x++)
							tbl.Rows[gridrow][x-index+gridcol+1]=Units.Math387.FormatSample("0",x-index);
						gridrow++;
						gridcol++;
					}
					for (int x=index; x<(index+len);x++)
						tbl.Rows[gridrow][gridcol+x-index]= Units.Math387.FormatSample(format,src.Values[x]);
				}
				else
				{
					if (headers)
					{
						tbl.Rows[gridrow+1][gridcol]="0";
						for (int x=index; x<(index+len);x++)
						{
							// Each sample takes two header columns. With index 0, sample 0 uses
							// gridcol+1 and +2, and sample 1 uses +3 and +4.
							tbl.Rows[gridrow][gridcol+2*(x-index)+1]=Units.Math387.FormatSample("0-Re",x);
							tbl.Rows[gridrow][gridcol+2*(x-index)+2]=Units.Math387.FormatSample("0-Im",x);
						}
						gridrow++;
						gridcol++;
					}
					for (int x=index; x<(index+len);x++)
					{
						// After the shift, sample k's Re goes to column gridcol+2k and its Im to
						// gridcol+2k+1.
						tbl.Rows[gridrow][gridcol+2*(x-index)+0]=Units.Math387.FormatSample(format,src.CValues[x].Re);
						tbl.Rows[gridrow][gridcol+2*(x-index)+1]=Units.Math387.FormatSample(format,src.CValues[x].Im);
					}
				}
			}
		}

		/// <summary>
		/// Copy connected TDataGrid from row(gridrow) and from column(gridcol).
		/// Actually the source vector to/from Grid can be reduce by their parametors index, len.
		/// </summary>
		public static void ValuesToGrid(TMtx src ,DataGrid grid,int gridrow,int gridcol)
		{
			// Copies the whole matrix without headers.
			ValuesToGrid(src ,grid,gridrow,gridcol,0,0,src.Rows,src.Cols,"0.0000",false);
		}

		/// Copy connected TDataGrid from row(gridrow) and from column(gridcol)
		/// with number formatting and headers.
		public static void ValuesToGrid(TMtx src ,DataGrid grid,int gridrow,int gridcol,
			string format,bool headers)
		{
			ValuesToGrid(src ,grid,gridrow,gridcol,0,0,src.Rows,src.Cols,format,headers);
		}
		// Copy connected TDataGrid from row(gridrow) and from column(gridcol)
		// with src row, src col, rowcount, colcount, number formatting and headers.
		public static void ValuesToGrid(TMtx src ,DataGrid grid,int gridrow,int gridcol,
			int srcrow,int srccol, int rowcount,int colcount,string format,bool headers)
		{
			if ((grid.DataSource==null)
				|| (!(grid.DataSource is DataTable)))
				throw new ArgumentNullException("Datasource is null or not DataTable.");
			DataTable tbl = grid.DataSource as DataTable;

			// A complex matrix needs twice as many grid columns as colcount.
			if ((tbl.Columns.Count+1) < (colcount*(1+Convert.ToInt16(src.Complex))+gridcol))
				throw new ArgumentException("(tbl.Columns.Count + 1) < (colcount*(1+Convert.ToInt16(src.Complex))+dstcol)");
			if ( (tbl.Rows.Count+1) < rowcount+gridrow)
				throw new ArgumentException("(tbl.Rows.Count + 1) < (rowcount+dstrowow)");
			if ((srcrow+rowcount) > src.Rows)
				throw new ArgumentOutOfRangeException("(srcrow + rowcount) > src.Rows");
			if ((srccol+colcount) > src.Cols)
				throw new ArgumentOutOfRangeException("(srccol + colcount) > src.Cols");
			// set headers srcrow
			if (headers)
			{
				// Row labels are the source row numbers themselves, so srcrow 2 gives labels 2, 3
				// and so on.
				for (int x= srcrow; x<srcrow+rowcount; x++)
					tbl.Rows[x-srcrow+gridrow+1][gridcol]=x.ToString();
			}
			// copy real or complex samples to DataGrid
			if (!src.Complex)
			{
				// set headers srccol
				if (headers)
				{
					for (int x= srccol; x<srccol+colcount; x++)
						tbl.Rows[gridrow][x-srccol+gridcol+1]=x.ToString();
					gridrow++;
					gridcol++;
				}

				for (int y= srcrow; y<srcrow+rowcount; y++)
					for (int x= srccol; x<srccol+colcount; x++)
						tbl.Rows[y-srcrow+gridrow][x-srccol+gridcol]=Units.Math387.FormatSample(format,src.Values[y,x]);
			}
			else
			{
				int x;
				// set headers srccol.Im and srccol.Re
				if (headers)
				{
					// y walks over twice the source columns, x = y/2 is the source column, and odd
					// y is Im. For example, srccol 1, colcount 2 and gridcol 0 label grid columns
					// 1 to 4 as 1-Re, 1-Im, 2-Re, 2-Im.
					for (int y= srccol*2; y<(srccol+colcount)*2; y++)
					{
						x = y/2;
						if (y%2==1)
							tbl.Rows[gridrow][y-2*srccol+gridcol+1]=(x).ToString()+"-Im";
						else
							tbl.Rows[gridrow][y-2*srccol+gridcol+1]=(x).ToString()+"-Re";
					}
					gridrow++;
					gridcol++;
				}
				for (int y= srcrow; y<srcrow+rowcount; y++)
					for (int z= srccol*2; z<2*(srccol+colcount); z++)
					{
						// The same pairing places each element's Re and Im in adjacent columns of
						// its grid row.
						x = z/2;
						if (z%2==1)
							tbl.Rows[y-srcrow+gridrow][z-2*srccol+gridcol]=Units.Math387.FormatSample(format,src.CValues[y,x].Im);
						else
							tbl.Rows[y-srcrow+gridrow][z-2*srccol+gridcol]=Units.Math387.FormatSample(format,src.CValues[y,x].Re);
					}
			}
		}

		/// <summary>
		/// Copy connected TDataGrid from row(gridrow) and from column(gridcol).
		/// with index, len and number complexity.
		/// </summary>
		public static TVec GridToValues(DataGrid grid,TVec dst,int gridrow,int gridcol,int index,int len,
			bool iscomplex,bool vertical)
		{
			if ((grid.DataSource==null)
				|| (!(grid.DataSource is DataTable)))
				throw new ArgumentNullException("Datasource is null or not DataTable.");
			DataTable tbl = grid.DataSource as DataTable;

			// Bounds are checked only when dst.ConditionCheck is set.
			if (dst.ConditionCheck)
			{
				if ((index+len) > dst.Length)
					throw new ArgumentOutOfRangeException("(index + len) > dst.Length");
				if (vertical)
				{
					if ((gridrow+len) > tbl.Rows.Count)
						throw new ArgumentException("(gridrow + len) > tbl.Rows.Count");
					if ((gridcol+(Convert.ToByte(iscomplex)+1)) > tbl.Columns.Count)
						throw new ArgumentException("(SrcCol+(Convert.ToByte(iscomplex)+1)");
				}
				else
				{
					if ((gridrow+1) > tbl.Rows.Count)
						throw new ArgumentException("(gridrow+1) > tbl.Rows.Count");
					if ((gridcol+ len*(Convert.ToByte(iscomplex)+1)) > tbl.Columns.Count)
						throw new ArgumentException("(gridcol + len*(Convert.ToByte(iscomplex) + 1)");
				}
			}
			// Cells are parsed into tmp first, so dst is written only after every cell has been
			// read. The finally block destroys tmp on every path.
			TVec tmp = new TVec();
			try
			{
				tmp.Size(len,iscomplex);
				// With c = 1 for complex, x>>c picks the row and x&c the column offset. For
				// example, x = 5 reads row gridrow+2, column gridcol+1, which is the Im of sample
				// 2. For real data c = 0, so x walks straight down one column.
				if (vertical)
				{
					// A complex vector reads 2*len cells, filling Values in Re, Im order from the
					// Re and Im columns of each row.
					for (int x=0;x< len*(Convert.ToByte(iscomplex)+1);x++)
						tmp.Values[x] = Units.Math387.StrToSample(tbl.Rows[gridrow+(x>>Convert.ToByte(iscomplex))][gridcol+(x&Convert.ToByte(iscomplex))].ToString());
				}
				else
				{
					// All cells come from row gridrow. For complex data, sample k reads columns
					// gridcol+2k and gridcol+2k+1.
					for (int x=0;x< len*(Convert.ToByte(iscomplex)+1);x++)
						tmp.Values[x] = Units.Math387.StrToSample(tbl.Rows[gridrow][gridcol+x].ToString());
				}
				if (iscomplex)
				{
					// Complex input turns dst complex. Real input going into a complex dst instead
					// extends tmp, so both sides match before Copy.
					if (!dst.Complex)
						dst.ExtendToComplex(true);
					// The len parsed samples are placed into dst starting at index.
					dst.Copy(tmp,0,index,len);
				}
				else
				{
					if (dst.Complex)
						tmp.ExtendToComplex(true);
					dst.Copy(tmp,0,index,len);
				}
			}
			finally
			{
				tmp.Destroy();
			}
			// Returns the same dst object that was passed in.
			return dst;
		}

		/// <summary>
		/// Copy connected TDataGrid from row(gridrow) and from column(gridcol).
		/// with index, len and number complexity.
		/// if headers=true then start gridrow=gridcol=1.
		/// </summary>
		public static TVec GridToValues(DataGrid grid,TVec dst,bool iscomplex,bool vertical,bool headers)
		{
			if ((grid.DataSource==null)
				|| (!(grid.DataSource is DataTable)))
				throw new ArgumentNullException("Datasource is null or not DataTable.");
			DataTable tbl = grid.DataSource as DataTable;

			if (vertical)
			{
				if (headers)
				{
					// With headers, the first row and column are skipped. For example, 11 rows
					// give 10 samples read from row 1, column 1.
					dst.Size(tbl.Rows.Count-1,iscomplex);
					return GridToValues(grid,dst,1,1,0,dst.Length,dst.Complex,vertical);
				}
				else
				{
					dst.Size(tbl.Rows.Count,iscomplex);
					return GridToValues(grid,dst,0,0,0,dst.Length,dst.Complex,vertical);
				}
			}
			else
			{
				if (headers)
				{
					// Integer division sets the length. For example, 9 columns with headers,
					// complex, give (9-1)/2 = 4 samples, and a leftover odd column is ignored.
					dst.Size((tbl.Columns.Count-1)/(Convert.ToByte(iscomplex)+1),iscomplex);
					return GridToValues(grid,dst,1,1,0,dst.Length,dst.Complex,vertical);
				}
				else
				{
					dst.Size(tbl.Columns.Count/(Convert.ToByte(iscomplex)+1),iscomplex);
					return GridToValues(grid,dst,0,0,0,dst.Length,dst.Complex,vertical);
				}
			}
		}
		/// <summary>
		/// Copy DataGrid contains matrix to matrix.
		/// </summary>
		public static TMtx GridToValues(DataGrid grid,TMtx dst,int gridrow,int gridcol,
			int Row,int Col,int RowCount,int ColCount, bool iscomplex)
		{
			if ((grid.DataSource==null)
				|| (!(grid.DataSource is DataTable)))
				throw new ArgumentNullException("Datasource is null or not DataTable.");
			DataTable tbl = grid.DataSource as DataTable;

			TMtx tmp = new TMtx();
			try
			{
				if (dst.ConditionCheck)
				{
					if ((Row+RowCount) > dst.Rows)
						throw new ArgumentOutOfRangeException("(Row + RowCount) > dst.Rows");
					if ((Col+ColCount) > dst.Cols)
						throw new ArgumentOutOfRangeException("(Col + ColCount) > dst.Cols");
					if ((gridrow+RowCount) > tbl.Rows.Count)
						throw new ArgumentException("(gridrow + RowCount) > tbl.Rows.Count");
					if ((gridcol+ColCount*(Convert.ToByte(iscomplex)+1))
						> tbl.Columns.Count)
						throw new ArgumentException("(gridcol + ColCount*(Convert.ToByte(iscomplex)+1)) > tbl.Columns.Count");
				}
				// tmp has exactly the requested block size, so the later Copy moves all of it.
				tmp.Size(RowCount,ColCount,iscomplex,false);
				if (!iscomplex)
				{
					for (int y=gridrow;y<gridrow+RowCount;y++)
						for (int x=gridcol;x<gridcol+ColCount;x++)
							tmp.Values[y-gridrow,x-gridcol] = Units.Math387.StrToSample(tbl.Rows[y][x].ToString());
				}
				else
				{
					// A complex row reads ColCount*2 cells in Re, Im order into consecutive Values
					// positions of that tmp row.
					for (int y=gridrow;y<gridrow+RowCount;y++)
						for (int x=gridcol; x<gridcol+ColCount*2;x++)
							tmp.Values[y-gridrow,x-gridcol] = Units.Math387.StrToSample(tbl.Rows[y][x].ToString());
				}

				if (iscomplex)
				{
					if (!dst.Complex)
						dst.ExtendToComplex(true);
					// The whole tmp block lands in dst with its top-left corner at (Row, Col).
					dst.Copy(tmp,0,0,Row,Col,tmp.Rows,tmp.Cols,false);
				}
				else
				{
					if (dst.Complex)
						tmp.ExtendToComplex(true);
					dst.Copy(tmp,0,0,Row,Col,tmp.Rows,tmp.Cols,false);
				}
			}
			finally
			{
				tmp.Destroy();
			}
			return dst;
		}

		/// <summary>
		/// Copy DataGrid contains matrix to matrix
		/// if headers=true then starts gridrow=gridcol=1.
		/// </summary>
		public static TMtx GridToValues(DataGrid grid,TMtx dst,bool iscomplex,bool headers)
		{
			if ((grid.DataSource==null)
				|| (!(grid.DataSource is DataTable)))
				throw new ArgumentNullException("Datasource is null or not DataTable.");
			DataTable tbl = grid.DataSource as DataTable;
			if (headers)
			{
				// dst is resized to fit the table minus its header row and column. For example, 6
				// rows and 9 columns, complex, give a 5 by 4 matrix.
				dst.Size(tbl.Rows.Count-1,(tbl.Columns.Count-1)/(Convert.ToByte(iscomplex)+1),iscomplex,false);
				return GridToValues(grid,dst,1,1,0,0,dst.Rows,dst.Cols,dst.Complex);
			}
			else
			{
				dst.Size(tbl.Rows.Count,(tbl.Columns.Count)/(Convert.ToByte(iscomplex)+1),iscomplex,false);
				return GridToValues(grid,dst,0,0,0,0,dst.Rows,dst.Cols,dst.Complex);
			}
		}
	}
}
