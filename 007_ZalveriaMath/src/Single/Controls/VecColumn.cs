using System;
using System.Data;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Math.Single.Controls;

namespace Zalveria.Math.Single.Controls {
  #region TVecColumn
  /// <summary>
  /// Defines TVecColumn.
  /// </summary>
  [DesignTimeVisible(false), ToolboxItem(false)]
  public class VecColumn : MarshalByValueComponent {
    #region Fields
    private TVec fVector;
    private DataTable dataTable;
    private string fColumnName;
    private  EventHandler fAfterReadDataRow;
    ReadWriteMode rwMode = ReadWriteMode.wmColumn;
    #endregion

    #region Constructor
    /// <summary>
    /// Create an instance of TVecColumn.
    /// </summary>
    public VecColumn() : base() {
      fVector             = new TVec();
    }
    #endregion

    #region Properties

    /// <summary>
    /// Defines how data is saved in DataTable column.
    /// </summary>
    [DefaultValue(ReadWriteMode.wmColumn), Category("Data"),
     Description("Defines how data is saved in DataTable column.")]
    public ReadWriteMode ReadWriteMode {
      get { return rwMode; }
      set { rwMode = value; }
    }
    #endregion

    #region Reading
    /// <summary>
    /// Reads a numeric field.
    /// </summary>
    private void ReadNumericField(bool ReadAsComplex) {
      // The vector is resized to the row count before any cell is read, and the row argument is
      // ignored: in column mode the whole column is read, not one row.
      fVector.Size(DataTable.Rows.Count, false);
      int I = 0;
      foreach (DataRow Row in DataTable.Rows) {
        // Each cell is converted to float, so a null or DBNull cell throws here; the vector has
        // already been resized by then.
        fVector.Values[I] = Convert.ToSingle(Row[Column]);
        I++;
      }
      // Complex is set only after the values are filled, so a complex read reinterprets the same
      // row values as pairs instead of converting them.
      fVector.Complex = ReadAsComplex;
    }

    private void WriteNumericColumn() {
      // k counts float slots: a complex vector of length 3 fills 6 rows.
      int k = fVector.Complex ? fVector.Length * 2 : fVector.Length;
      if(Column.DataType != typeof(Byte[])) {
        int OldRowsCount;
        // Rows are only ever added, never removed, so a shorter vector leaves the old values in
        // the rows past k.
        if(k > DataTable.Rows.Count) {
          DataRow NewRow;
          OldRowsCount = DataTable.Rows.Count;
          for(int i = OldRowsCount; i < k; i++) {
            NewRow = DataTable.NewRow();
            DataTable.Rows.Add(NewRow);
          }
        }
        for(int i = 0; i < k; i++) DataTable.Rows[i][Column] = fVector.Values[i];
        return;
      }
      // Reached only when the column holds byte arrays; numeric mode cannot write into a blob
      // column.
      throw new ArgumentOutOfRangeException("Vector.Length > DataTable.Rows.Count");
    }

    /// <summary>
    /// Read Blob column.
    /// </summary>
    private void ReadBLOBField(DataRow row) {
      // A column of any other type is silently skipped and the vector keeps its previous contents.
      if(Column.DataType == typeof(Byte[])) {
        using(MemoryStream m = new MemoryStream()) {
          // A DBNull cell makes this cast throw.
          byte[] B = (byte[]) row[Column];
          m.SetLength(B.Length);
          m.Write(B, 0, ((int) m.Length));
          // The stream must be rewound after writing, or LoadFromStream would start at the end and
          // read nothing.
          m.Seek(0, SeekOrigin.Begin);
          fVector.LoadFromStream(m);
        }
      }
    }

    private void WriteBLOBColumn(DataRow row) {
      if(Column.DataType == typeof(Byte[])) {
        using(MemoryStream m = new MemoryStream()) {
          fVector.SaveToStream(m);
          // Rewind so Read copies the whole serialized block from the start.
          m.Seek(0, SeekOrigin.Begin);
          byte[] B = new byte[m.Length];
          m.Read(B, 0, ((int) m.Length));
          row[Column] = B;
        }
      }
    }
    #endregion

    /// <summary>
    /// Reads a data row, for reading purposes specify the complex format.
    /// </summary>
    public void ReadDataRow(DataRow row, bool ReadAsComplex) {
      // With no resolvable column the vector is emptied and AfterReadDataRow is not raised.
      if(Column != null) {
        if(rwMode == ReadWriteMode.wmColumn) ReadNumericField(ReadAsComplex);
        else if(row != null) ReadBLOBField(row);
        // Raised after both modes, including blob mode with a null row where nothing was read.
        if(fAfterReadDataRow != null) fAfterReadDataRow(this, new EventArgs());
      }
      else fVector.Length = 0;
    }

    /// <summary>
    /// Reads a data row, for reading purposes specify the complex format.
    /// </summary>
    public void ReadDataRow(DataRow row) {
      ReadDataRow(row, false);
    }

    public void WriteDataRow(DataRow row) {
      // In column mode the row argument is ignored and the whole vector is written down the
      // column.
      if(rwMode == ReadWriteMode.wmColumn) WriteNumericColumn();
      else if(row != null) WriteBLOBColumn(row);
    }

    #region Properties
    /// <summary>
    /// Defines the DataTable component.
    /// </summary>
    [Category("Data"), Browsable(false) , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataTable DataTable {
      get { return dataTable; }
      set {
        dataTable = value;
      }
    }

    /// <summary>
    /// Defines the DataColumn component.
    /// </summary>
    [Category("Data"), Browsable(false) ]
    public DataColumn Column {
      get {
        // Looked up by name on every access, so renaming or removing the table column takes effect
        // without any notice to this object.
        if(DataTable != null) return DataTable.Columns[ColumnName];
        return null;
      }
    }

    /// <summary>
    /// Defines the name of the column in the DatatTable object the data will be read from.
    /// </summary>
    [Category("Data"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string ColumnName {
      get { return fColumnName; }
      set {
        if(fColumnName != value) {
          fColumnName = value;
          // Changing the name discards the loaded data so the vector never holds values from a
          // different column.
          fVector.Length = 0;
        }
      }
    }

    /// <summary>
    /// Defines the TVec object where the data in the DataTable is to be read/written.
    /// </summary>
    [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TVec Vector {
      get { return fVector; }
      // Copies the given vector into the owned one; the instance held by this object is never
      // replaced.
      set { fVector.Assign(value); }
    }
    #endregion

    #region Events
    [Browsable(true)]
    public event EventHandler AfterReadDataRow {
      add { fAfterReadDataRow = (EventHandler) (fAfterReadDataRow + value); }
      remove { fAfterReadDataRow = (EventHandler) (fAfterReadDataRow - value); }
    }
    #endregion
  }
  #endregion

  #region TVecColumns class
  /// <summary>
  /// The VecColumns class is a collection of VecColumn objects. This class implements indexer, so it 
  /// is possible to reference the VecColumn instances using the indexer reader.
  /// </summary>
  public class VecColumns : CollectionBase  {
    #region Fields
    MtxDataset fMtxDataset;
    #endregion

    #region Constructor
    /// <summary>
    /// Create an instance of VecColumns.
    /// </summary>
    /// <param name="owner">The MtxDataset object that owns the VecColumns collection.</param>
    public VecColumns(MtxDataset owner) : base() {
      this.fMtxDataset   = owner;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Defines the owner of the collection.
    /// </summary>
    public MtxDataset Owner {
      get { return this.fMtxDataset; }
    }

    /// <summary>
    /// Maintains access to the items in the collection. Validation is done before an item is added to the collection.
    /// </summary>
    public VecColumn this[int index] {
      get {
        return List[index] as VecColumn;
      }
      set {
        List[index] = value;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Create an new instance of VecColumn objects and add the new instance to the collection.
    /// </summary>
    /// <returns>Returns a new instance of VecColumn.</returns>
    public VecColumn Add() {
      VecColumn column = new VecColumn();
      // The new column shares the owner's current table; later table changes reach it through
      // MtxDataset.DataTable.
      if(this.Owner != null) column.DataTable = Owner.DataTable;
      this.Add(column);
      return column;
    }

    /// <summary>
    /// Add an instance of VecColumn and pass the VecColumn you want to add.
    /// </summary>
    public void Add(VecColumn column) {
      this.List.Add(column);
    }

    /// <summary>
    /// Remove an instance of VecColumn.
    /// </summary>
    public void Remove(VecColumn column) {
      this.List.Remove(column);
    }
    #endregion
  }
  #endregion

}
