/*
 * Binds a DataTable to a collection of VecColumn entries, each of which holds a TVec, and fills
 * those vectors from the table. Setting DataTable passes the table on to every column already in
 * the collection. ReadDataRow picks the read path from the read/write mode: column mode converts
 * every table row into each vector, while the other mode loads each byte-array column of one row
 * as a stored vector. AfterReadDataRow is raised after either path. ColumnsToMtx then packs the
 * vectors into a matrix.
 */
using System;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Controls;

namespace Zalveria.Math.Single.Controls {
  #region MtxDataSet
  /// <summary>
  /// The MtxDataset component defines a connection to the DataTable containing data that is used by the  
  /// controls.
  /// </summary>
  [ToolboxBitmap(typeof(MtxDataset), "Images.MtxDataset.bmp"), ToolboxItem(true) ]
  public class MtxDataset : Component {
    #region Fields
    VecColumns fVecColumns;
    DataTable fTable;
    private  EventHandler fAfterReadDataRow;
    /// <summary>
    /// Selects the path taken by ReadDataRow; it is not copied to the individual columns.
    /// </summary>
    ReadWriteMode rwMode = ReadWriteMode.wmColumn;
    private double ColValue(DataRow row, DataColumn col) {
      return (double) row[col];
    }
      #endregion

    #region Constructor
    public MtxDataset() : base() {
      fVecColumns = new VecColumns(this);
    }
    #endregion

    #region Reading
    private void ReadNumericColumns(bool ReadAsComplex) {
      int RowCount = fTable.Rows.Count;
      // Each vector is resized to the row count before any cell is read, so a failed conversion
      // leaves vectors sized but only partly filled.
      for(int k = 0; k < fVecColumns.Count; k++)
        fVecColumns[k].Vector.Size(RowCount, false);
      try {
        int I = 0;
        foreach(DataRow row in fTable.Rows) {
          for(int k = 0; k < fVecColumns.Count; k++) {
            DataColumn col = fVecColumns[k].Column;
            if(col != null && (col.DataType != typeof(Byte[]))) fVecColumns[k].Vector.Values[I] = Convert.ToSingle(row[col]);
          }
          I++;
        }
      }
      finally {
        // Because this runs in finally, the Complex flag is applied even if a cell conversion
        // throws partway.
        for(int k = 0; k < fVecColumns.Count; k++) fVecColumns[k].Vector.Complex = ReadAsComplex;
      }
    }

    /// <summary>
    /// Read Blob column.
    /// </summary>
    private void ReadBLOBColumns(DataRow row) {
      DataColumn col;
      foreach(VecColumn MCol in fVecColumns) {
        col = MCol.Column;
        if(col != null && col.DataType == typeof(Byte[])) {
          using(MemoryStream m = new MemoryStream()) {
            // The cell is cast directly, so a DBNull or non-byte-array value throws here.
            byte[] B = (byte[]) row[col];
            m.SetLength(B.Length);
            m.Write(B, 0, ((int) m.Length));
            // The stream is rewound after writing so that LoadFromStream reads from the start.
            m.Seek(0, SeekOrigin.Begin);
            MCol.Vector.LoadFromStream(m);
          }
        }
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Defines control DataTable.
    /// </summary>
    [Category("Data"), Description("Defines control DataTable.")]
    public DataTable DataTable {
      get { return fTable; }
      set {
        fTable = value;
        // Only existing columns are updated here; VecColumns.Add() copies the owner's table into
        // columns created later.
        foreach(VecColumn MCol in fVecColumns) MCol.DataTable = fTable;
      }
    }

    /// <summary>
    /// Returns the collection of VecColumn objects.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public VecColumns Columns {
      get { return fVecColumns; }
      set { fVecColumns = value; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Removes all VecColumn objects from the Columns collection.
    /// </summary>
    public void Clear() {
      fVecColumns.Clear();
    }

    /// <summary>
    /// Clears data in vectors from the Columns collection.
    /// </summary>
    public void ClearData() {
      foreach(VecColumn MCol in fVecColumns) MCol.Vector.Length = 0;
    }

    /// <summary>
    /// Copies the vectors of all columns to dst, as rows if transpose is true, otherwise as columns.
    /// </summary>
    public void ColumnsToMtx(TMtx dst, bool transpose) {
      // With no columns, dst is left untouched.
      if(fVecColumns.Count > 0) {
        try {
          if(transpose) {
            // Size and complexity come from the first column. For example, 3 columns of length 10
            // give a 3x10 matrix when transposed, otherwise 10x3.
            dst.Size(fVecColumns.Count, fVecColumns[0].Vector.Length, fVecColumns[0].Vector.Complex, false);
            for(int i = 0; i < fVecColumns.Count; i++) dst.SetRow(fVecColumns[i].Vector, i);
          }
          else {
            dst.Size(fVecColumns[0].Vector.Length, fVecColumns.Count, fVecColumns[0].Vector.Complex, false);
            for(int i = 0; i < fVecColumns.Count; i++) dst.SetCol(fVecColumns[i].Vector, i);
          }
        }
        catch {}
      }
    }
      #endregion

    #region Properties
    /// <summary>
    /// Defines the read/write mode for all VecColumns.
    /// </summary>
    [Description("Defines the read/write mode for all VecColumns.")]
    public ReadWriteMode ReadWriteMode {
      get { return rwMode; }
      set { rwMode = value; }
    }
    #endregion

    #region Events
    public void ReadDataRow(DataRow row, bool ReadAsComplex) {
      // In column mode the row argument is ignored and the whole table is read.
      if(rwMode == ReadWriteMode.wmColumn) ReadNumericColumns(ReadAsComplex);
      else ReadBLOBColumns(row);
      if(fAfterReadDataRow != null) fAfterReadDataRow(this, new EventArgs());
    }

    public event EventHandler AfterReadDataRow {
      add { fAfterReadDataRow = (EventHandler) (fAfterReadDataRow + value); }
      remove { fAfterReadDataRow = (EventHandler) (fAfterReadDataRow - value); }
    }
    #endregion

  }
  #endregion
}
