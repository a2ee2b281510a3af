/*
 * Presents a TMtx matrix or TVec vector as one ADO.NET DataTable named "MtxTable" and writes grid
 * edits back into the object. Fill rebuilds the table: AddColumns lays out a hidden RowIndex key
 * plus the value columns, AddRows copies the values in, and then RowChanged and ColumnChanged are
 * hooked so later edits flow back through WriteDataRow. Complex data appears either as one
 * formatted string per element or, with SplitComplexNumbers, as adjacent Re and Im numeric
 * columns. The shared chunk field is the row stride into the flat Values1D or CValues1D arrays and
 * must match the object before any value is read or written.
 */
using System;
using System.ComponentModel.Design;
using System.Data.Common;
using System.Data;
using System.ComponentModel;

using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single.Controls {
  [ToolboxItem(false)]
  public class MtxDataAdapter : DataAdapter {
    
    private TMtx mtx;
    private TVec vec;
    
    private bool splitcomplexnumbers;
    /// <summary>
    /// Row stride into the flat value arrays: the matrix column count, or 1 for a vector. It counts
    /// complex elements, not split Re/Im table columns.
    /// </summary>
    private int chunk;
    /// <summary>
    /// Set by any write-back or table change and exposed as DataObjectChanged, so the owner can
    /// tell the object was edited through the table.
    /// </summary>
    private bool idirty;

    /// <summary>
    /// Returns the vector when one is set, otherwise the matrix. The setter also resets chunk to
    /// the new object's stride.
    /// </summary>
    public TDenseMtxVec DataObject {
      get { 
        if (vec != null)
          return vec;
        else if (mtx != null)
          return mtx;
        else
          return null;
      }
      set {
        if (value is TMtx && value != null) {
          mtx = value as TMtx;
          chunk = mtx.Cols;
        } else if (value is TVec) {
          vec = value as TVec;
          chunk = 1;
        }
      }
    }

    public bool DataObjectChanged {
      get { return idirty; }
      set { idirty = value; }
    }

    public bool SplitComplexNumbers {
      get { return splitcomplexnumbers; }
      set { 
        if (value != splitcomplexnumbers) {          
          splitcomplexnumbers = value;
        }
      }
    }
    
    /// <summary>
    /// Number of value columns in the table. Reading it refreshes chunk to the unsplit column
    /// count, which AddColumns and AddRows rely on; split complex data doubles the result, e.g. a
    /// 3-column complex matrix gives 6.
    /// </summary>
    private int MaxColCount {
      get { 
        int c = 0;
        if (vec != null)
          c = 1;
        else if (mtx != null)
          c = mtx.Cols;         
        chunk = c;       
        if ((DataObject != null) && (DataObject.Complex)) {
          if (splitcomplexnumbers)
            c *= 2;
        }           
        return c;
      }
    }
    
    private int MaxRowCount {   
      get { 
        int c = 0;
        if (vec != null)
          c = vec.Length;
        else if (mtx != null)
          c = mtx.Rows;  
        return c;
      }   
    }
    
    /// <summary>
    /// With split complex columns, even indexes name the real part and odd indexes the imaginary
    /// part of element i/2, so i = 0..3 gives "0-Re", "0-Im", "1-Re", "1-Im".
    /// </summary>
    private string ColHeader(int i) { 
      string s;
      if ((DataObject.Complex)&&(splitcomplexnumbers))  {
        s = (i/2).ToString();
        if (i % 2 == 0) 
          s += "-Re";          
        else 
          s += "-Im";   
      } else
        s = i.ToString();        
      return s;    
    }

    /// <summary>
    /// col is a table column index and is halved for complex data, e.g. row 1, col 3 of a 3-column
    /// matrix reads CValues1D[1*3+1] and returns its Im part.
    /// </summary>
    private double GetRealValue(int row, int col) {     
      if (DataObject.Complex) {
        int c = col / 2;         
        TCplx cv = DataObject.CValues1D[row * chunk + c];
        if (col % 2 == 0) { 
          return cv.Re;    
        } else { 
          return cv.Im;
        }
      } else
        return DataObject.Values1D[row * chunk + col];
    }

    private TCplx GetCplxValue(int row, int col) { 
      return DataObject.CValues1D[row * chunk + col];
    }

    /// <summary>
    /// Copies every value column back into the object row named by the RowIndex cell, skipping
    /// column 0. Null cells become zero and values are narrowed to single precision.
    /// </summary>
    private void WriteDataRow(DataRow r)  {
      int i,j = (int)r["RowIndex"];        
      if (DataObject.Complex) {
        TCplx cv;        
        if (splitcomplexnumbers) {
          int count=0;
          // Each pass takes the Re cell at i+1 and the Im cell at i+2 for element count of the
          // row.
          for (i=0;i<2 * chunk;i+=2) {
            cv.Re=r.IsNull(i+1) ? 0 : Convert.ToSingle(r[i+1]);
            cv.Im=r.IsNull(i+2) ? 0 : Convert.ToSingle(r[i+2]);
            DataObject.CValues1D[j * chunk + count]=cv;
            count++; 
          }          
        } else {
          for (i=0;i<chunk;i++) {
            // Unsplit complex cells hold the strings built by FormatCplx in AddRows, so they are
            // parsed back here.
            cv=Zalveria.Math.Single.Units.Math387.StrToCplx(r.IsNull(i+1) ? "0" : r[i+1].ToString());
            DataObject.CValues1D[j * chunk + i]=cv;
          }                      
        }
      } else {
        for (i=0;i<chunk;i++) {
          DataObject.Values1D[j * chunk + i] = r.IsNull(i+1) ? 0 : Convert.ToSingle(r[i+1]);
        }        
      }
      idirty=true;
    }
    
    /// <summary>
    /// A changed row is written in place; an added row first grows the vector or matrix by one row
    /// so its RowIndex has storage. Other actions only mark the object dirty.
    /// </summary>
    private void RowChanged(object sender, DataRowChangeEventArgs e) {          
      if (e.Action == DataRowAction.Change) { 
        WriteDataRow(e.Row);
      } else if (e.Action == DataRowAction.Add) {
        if (this.DataObject is TVec) { 
          TVec v = this.DataObject as TVec;
          v.Resize(v.Length + 1, true);
          WriteDataRow(e.Row);
        } else if (this.DataObject is TMtx) { 
          TMtx m = this.DataObject as TMtx;
          m.Resize(m.Rows + 1, m.Cols);
          WriteDataRow(e.Row);
        }
      }
      idirty = true;
    }

    private void ColumnChanged(object sender, DataColumnChangeEventArgs e) {
      idirty = true;
    }

    public MtxDataAdapter() { 

    }

    public MtxDataAdapter(TMtx m) {
      mtx = m;
      chunk = mtx.Cols;
    }
    
    public MtxDataAdapter(TVec v) {
      vec = v;      
      chunk = 1;
    }

    protected override bool ShouldSerializeTableMappings() {
      return false;
    }

    public override IDataParameter[] GetFillParameters() {
      return null;
    }

    /// <summary>
    /// Nothing is pushed back here; edits already reach the object through the RowChanged handler.
    /// </summary>
    public override int Update(DataSet dataSet) { 
      return 0;
    }

    /// <summary>
    /// RowIndex is hidden, unique and auto-incrementing so rows added from a grid still get a key.
    /// </summary>
    private void AddColumns(DataTable d) {       
      d.Clear();
      d.Columns.Clear();
      DataColumn c = new DataColumn("RowIndex", typeof(int),"", MappingType.Hidden);
      c.Unique=true;
      c.AutoIncrement = true;
      c.AutoIncrementSeed = 0; 
      c.AutoIncrementStep = 1;
      d.Columns.Add(c);
      for (int i = 0; i < this.MaxColCount; i++) { 
        // Unsplit complex values are stored as formatted text, all others as double.
        if ((DataObject.Complex) && (!splitcomplexnumbers))
          c = new DataColumn(ColHeader(i), typeof(string));
        else
          c = new DataColumn(ColHeader(i), typeof(double));
        d.Columns.Add(c);
      }
    }

    private void AddRows(DataTable d) {
      int rows = MaxRowCount;
      int cols = MaxColCount;
      object[] r = new object[1+cols];
      d.Rows.Clear();
      for (int row=0; row < rows; row++) {
        r[0] = row;
        for (int col=0; col < cols; col++) {
          if ((DataObject.Complex) && (!splitcomplexnumbers)) {
            r[col+1] = Zalveria.Math.Single.Units.Math387.FormatCplx(GetCplxValue(row,col),"0.###;-0.###","+0.###i;-0.###i");
          } else
            r[col+1] = GetRealValue(row, col);
        }
        d.Rows.Add(r);
      }
      // Subscribed only after loading, so adding the rows above does not run WriteDataRow.
      d.RowChanged += new DataRowChangeEventHandler(RowChanged);
      d.ColumnChanged += new DataColumnChangeEventHandler(ColumnChanged);
    }
     
    /// <summary>
    /// Returns 0 without touching dataSet when no object is set; otherwise every table in dataSet
    /// is replaced by a freshly built "MtxTable" and the row count is returned.
    /// </summary>
    public override int Fill(DataSet dataSet) {
      if (DataObject == null)
        return 0;
      dataSet.Tables.Clear();
      DataTable d = dataSet.Tables.Add("MtxTable");
      d.BeginInit();
      d.BeginLoadData();
      try {
        AddColumns(d); 
        AddRows(d);     
      } finally {
        d.EndInit();
        d.EndLoadData();
      }
      return MaxRowCount;
    }

    /// <summary>
    /// Builds only the column layout on a new table that is not added to dataSet; no rows are
    /// loaded and no handlers are hooked.
    /// </summary>
    public override DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) {
      DataTable[] t = new DataTable[1];
      t[0] = new DataTable("MtxTable");  
      t[0].BeginInit();
      t[0].BeginLoadData();
      try {
        AddColumns(t[0]); 
      } finally {
        t[0].EndInit();
        t[0].EndLoadData();
      }
      return t;
    }
  }
}
