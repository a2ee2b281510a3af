/*
 * Named binary blobs are kept and a working object is switched between them. TStringStreamList
 * pairs every string with an owned MemoryStream and writes itself as an int32 length with the
 * ASCII text of all strings, followed by an int64 length and the bytes of each stream; its
 * ISerializable support also uses this form. TStreamedList is a list base whose stream and update
 * hooks do nothing here and whose Clear deletes items one at a time. TStreamTemplates holds a
 * TStringStreamList of saved templates plus one live TStreamedList; changing TemplateIndex writes
 * the live template back into its stream and then decodes the newly chosen stream into it.
 */
namespace Zalveria.Signal.Single
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using Borland.Delphi;
	using Zalveria.Math.Single.Units;
	using Zalveria;

	[Serializable()]
	[TUnitName("Zalveria.Signal.Single.SignalTools")]
	public class TStringStreamList : Zalveria.Math.Single.TStringList, ISerializable, IDisposable
	{
		public TStringStreamList() : base()
		{
		}

		/// <summary>
		/// Deserialization constructor: the list is rebuilt from the byte array that GetObjectData
		/// stored under TStringStreamData.
		/// </summary>
		public TStringStreamList(SerializationInfo Info, StreamingContext Context) : this()
		{
			byte[] LBuffer1 = null;
			LBuffer1 = Info.GetValue("TStringStreamData", typeof(byte[])) as byte[];
			this.SetObjectFromByteArray((byte[])LBuffer1);
		}

		public void GetObjectData(SerializationInfo Info, StreamingContext Context)
		{
			byte[] LBuffer1 = default(byte[]);
			this.GetObjectToByteArray(ref LBuffer1);
			Info.AddValue("TStringStreamData", LBuffer1);
		}

		/// <summary>
		/// Each added string gets its own new empty MemoryStream as its object; Delete frees it
		/// later, and the Streams indexer reads it.
		/// </summary>
		public override int Add([In()] string S)
		{
			int Result = 0;
			MemoryStream MStream = new MemoryStream();
			Result = base.Add(S);
			this.set_Objects(Result, MStream);
			return Result;
		}

		/// <summary>
		/// Another TStringStreamList is copied through a full save and load into a temporary
		/// stream, after Clear has freed the existing streams.
		/// </summary>
		public override void Assign(MarshalByRefObject Source)
		{
			if (Source is TStringStreamList)
			{
				this.Clear();
				MemoryStream LStream = new MemoryStream();
				try
				{
					(Source as TStringStreamList).SaveToStream(LStream);
					LStream.Position = 0L;
					this.LoadFromStream(LStream);
				}
				finally
				{
					TObjectHelper.Free(LStream);
				}
			}
			else
			{
				base.Assign(Source);
			}
		}

		/// <summary>
		/// The owned stream is freed and unlinked before the base removes the entry.
		/// </summary>
		public override void Delete(int Index)
		{
			TObjectHelper.Free(this.get_Objects(Index));
			this.set_Objects(Index, null);
			base.Delete(Index);
		}

		/// <summary>
		/// Deleting index 0 once per entry routes every entry through Delete, so each stream is
		/// freed.
		/// </summary>
		public override void Clear()
		{
			int I = 0;
			{
				I = this.Count - 1;
				if (I >= 0)
				{
					do
					{
						this.Delete(0);
						I--;
					}
					while (!(I == -1));
				}
			}
		}

		internal MemoryStream GetStreams(int Index)
		{
			MemoryStream Result = null;
			Result = this.get_Objects(Index) as MemoryStream;
			return Result;
		}

		/// <summary>
		/// Keeps the owned stream object and replaces its contents: the stream is truncated, then
		/// WriteTo copies all of Value into it, leaving its Position at the end.
		/// </summary>
		internal void SetStreams(int Index, [In()] MemoryStream Value)
		{
			(this.get_Objects(Index) as MemoryStream).SetLength(0L);
			Value.WriteTo(this.get_Objects(Index) as MemoryStream);
		}

		[IndexerName("Streams")]
		[Browsable(false)]
		public MemoryStream this[int Index]
		{
			get
			{
				MemoryStream Result = null;
				Result = this.GetStreams(Index);
				return Result;
			}

			[param: In()]
			set
			{
				this.SetStreams(Index, value);
			}
		}

		/// <summary>
		/// For each entry in order, writes its length as 8 bytes (MemoryStream.Length is a long)
		/// and then only Length bytes, because GetBuffer can be longer than the data.
		/// </summary>
		protected internal virtual void SaveBinaryStream(Stream Dst)
		{
			byte[] LBuffer = null;
			{
				int I = 0;
				I = 0;
				int stop = this.Count - 1;
				if (I <= stop)
				{
					do
					{
						LBuffer = BitConverter.GetBytes(this[I].Length);
						Dst.Write(LBuffer, 0, MtxVecUtils.aGetLength(LBuffer));
						Dst.Write(this[I].GetBuffer(), 0, (int)this[I].Length);
						I++;
					}
					while (I <= stop);
				}
			}
		} //SaveBinaryStream

		/// <summary>
		/// Reads one 8-byte length and one data block for each current entry, so Count must already
		/// match the saved list, which the text loaded just before sets. A zero length leaves that
		/// entry's stream untouched.
		/// </summary>
		protected internal virtual void LoadBinaryStream(Stream Src)
		{
			int I = 0;
			int S = 0;
			byte[] LBuffer = null;
			{
				I = 0;
				int stop = this.Count - 1;
				if (I <= stop)
				{
					do
					{
						Array.Resize(ref LBuffer, 8);
						Src.Read(LBuffer, 0, LBuffer.Length);
						long LSize = BitConverter.ToInt64(LBuffer, 0);
						CheckDataLength(Src, LSize);
						S = (int)LSize;
						if (S != 0)
						{
							this[I].SetLength(S);
							Src.Read(this[I].GetBuffer(), 0, S);
						}
						I++;
					}
					while (I <= stop);
				}
			}
		} //LoadBinaryStream

		/// <summary>
		/// Refuses sizes that are negative or too big for an int and, on a seekable stream, sizes
		/// larger than the bytes left: with Length 100 and Position 96, a size of 10 is refused.
		/// </summary>
		private static void CheckDataLength(Stream Src, long Size)
		{
			if (Size < 0 || Size > int.MaxValue || (Src.CanSeek && Size > Src.Length - Src.Position))
			{
				Math387.ERaise("Stream data length out of range.");
			}
		} //CheckDataLength

		/// <summary>
		/// Saves into a temporary MemoryStream and copies its full contents into DstBuffer, which
		/// is resized to the stream length.
		/// </summary>
		protected internal void GetObjectToByteArray(ref byte[] DstBuffer)
		{
			MemoryStream MStream = default(MemoryStream);
			MStream = new MemoryStream();
			this.SaveToStream(MStream);
			MStream.Position = 0L;
			MtxVecUtils.ASetLength(ref DstBuffer, (int)MStream.Length);
			MStream.Read(DstBuffer, 0, MtxVecUtils.aGetLength(DstBuffer));
			TObjectHelper.Free(MStream);
		} //GetObjectToByteArray

		protected internal void SetObjectFromByteArray([In()] byte[] SrcBuffer)
		{
			MemoryStream MStream = default(MemoryStream);
			MStream = new MemoryStream();
			MStream.Write(SrcBuffer, 0, MtxVecUtils.aGetLength(SrcBuffer));
			MStream.Position = 0L;
			this.LoadFromStream(MStream);
			TObjectHelper.Free(MStream);
		} //SetObjectFromByteArray

		/// <summary>
		/// Reads a 4-byte text length, that many ASCII bytes as the list text, and then the stream
		/// blocks; EndUpdate runs even when a read fails.
		/// </summary>
		public override void LoadFromStream(Stream Stream)
		{
			int TmpLength = 0;
			System.Text.Encoding Enc = default(System.Text.Encoding);
			byte[] ArrByte = default(byte[]);
			this.BeginUpdate();
			try
			{
				ArrByte = new byte[4];
				Stream.Read(ArrByte, 0, 4);
				TmpLength = BitConverter.ToInt32(ArrByte, 0);
				CheckDataLength(Stream, TmpLength);
				ArrByte = new byte[TmpLength];
				Stream.Read(ArrByte, 0, TmpLength);
				Enc = System.Text.Encoding.ASCII;
				this.SetTextStr(Enc.GetString((byte[])ArrByte, 0, TmpLength));
				this.LoadBinaryStream(Stream);
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Writes the layout that LoadFromStream reads; Encoding.ASCII writes characters outside
		/// ASCII as '?'.
		/// </summary>
		public override void SaveToStream(Stream Stream)
		{
			System.Text.Encoding Enc = default(System.Text.Encoding);
			byte[] ArrByte = default(byte[]);
			byte[] ArrLength = default(byte[]);
			Enc = System.Text.Encoding.ASCII;
			ArrByte = Enc.GetBytes((string)this.GetTextStr());
			ArrLength = BitConverter.GetBytes(ArrByte.Length);
			Stream.Write(ArrLength, 0, ArrLength.Length);
			Stream.Write(ArrByte, 0, ArrByte.Length);
			this.SaveBinaryStream(Stream);
		}

		public virtual void AppendFromStream(Stream Stream)
		{
			TStringStreamList LStrStreamList = default(TStringStreamList);
			LStrStreamList = new TStringStreamList();
			try
			{
				LStrStreamList.LoadFromStream(Stream);
				this.AppendFromList(LStrStreamList);
			}
			finally
			{
				TObjectHelper.Free(LStrStreamList);
			}
		}

		/// <summary>
		/// Each source entry is added as a new string with its own stream, and the source stream's
		/// whole contents are copied in; Add returns the index used to reach the new stream.
		/// Existing entries stay.
		/// </summary>
		public virtual void AppendFromList(TStringStreamList List)
		{
			{
				int I = 0;
				I = 0;
				int stop = List.Count - 1;
				if (I <= stop)
				{
					do
					{
						List[I].Position = 0L;
						List[I].WriteTo(this[this.Add(List.get_Strings(I))]);
						I++;
					}
					while (I <= stop);
				}
			}
		}

		/// <summary>
		/// Clear frees every owned stream; Disposed_ makes later calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				this.Clear();
				this.Disposed_ = true;
			}
		}

		static TStringStreamList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
		}

		protected internal bool Disposed_;
	} //TStringStreamList

	[TUnitName("Zalveria.Signal.Single.SignalTools")]
	public partial class TStreamedList : Zalveria.Math.Single.TList
	{
		/// <summary>
		/// SaveToStream, LoadFromStream and Update are empty hooks here; TStreamTemplates calls
		/// them on its Template, so the actual format comes from a subclass.
		/// </summary>
		public virtual void SaveToStream(Stream Dst)
		{
		}

		public virtual void LoadFromStream(Stream Src)
		{
		}

		public virtual void Delete(int Index)
		{
			base.Delete(Index);
		}

		/// <summary>
		/// Clears through the base directly, skipping the per-item Delete calls that Clear makes.
		/// </summary>
		public virtual void ClearPointers()
		{
			base.Clear();
		}

		/// <summary>
		/// Deletes from the last index down through the virtual Delete, so an override can release
		/// each item, and then calls the base Clear.
		/// </summary>
		public override void Clear()
		{
			int I = 0;
			{
				I = this.Count - 1;
				if (I >= 0)
				{
					do
					{
						this.Delete(I);
						I--;
					}
					while (!(I == -1));
				}
			}
			base.Clear();
		}

		public virtual void Update()
		{
		}

		static TStreamedList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
		}
	} //TStreamedList

	[Serializable()]
	[TUnitName("Zalveria.Signal.Single.SignalTools")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class TStreamTemplates : MarshalByRefObject, IDisposable
	{
		/// <summary>
		/// Template comes from the virtual GetStreamedTemplate, which returns null in this class;
		/// an index of -1 means no template is selected.
		/// </summary>
		public TStreamTemplates(Component AOwner) : base()
		{
			this.FOwner = AOwner;
			this.FTemplate = this.GetStreamedTemplate();
			this.FTemplates = new TStringStreamList();
			this.FTemplateIndex = -1;
		}

		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Holds the list of streams containing data to be decoded to the Template property.")]
		public TStringStreamList Templates
		{
			get
			{
				TStringStreamList Result = null;
				Result = this.FTemplates;
				return Result;
			}

			[param: In()]
			set
			{
				this.SetTemplates(value);
			}
		}

		/// <summary>
		/// When the old index names an existing stream, that stream is emptied and Template is
		/// saved into it. A valid new index is then decoded into Template; an out-of-range one,
		/// such as -1 or 5 with 3 templates, is still stored but clears Template. Positions are
		/// rewound so that later reads start at 0, and setting the current index again does
		/// nothing.
		/// </summary>
		internal void SetTemplateIndex([In()] int Value)
		{
			if (Value != this.FTemplateIndex)
			{
				if (this.Templates.Count > this.FTemplateIndex && this.FTemplateIndex >= 0)
				{
					this.FTemplates[this.FTemplateIndex].SetLength(0L);
					this.FTemplate.SaveToStream(this.FTemplates[this.FTemplateIndex]);
					this.FTemplates[this.FTemplateIndex].Position = 0L;
				}
				if (this.Templates.Count > Value && Value >= 0)
				{
					this.FTemplates[Value].Position = 0L;
					this.FTemplate.LoadFromStream(this.FTemplates[Value]);
					this.FTemplates[Value].Position = 0L;
					this.FTemplateIndex = Value;
				}
				else
				{
					this.FTemplateIndex = Value;
					this.FTemplate.Clear();
				}
			}
		}

		[Description("Set TemplateIndex to decode the stream at position TemplateIndex to Template property.")]
		[Category("Behavior")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(true)]
		public int TemplateIndex
		{
			get
			{
				int Result = 0;
				Result = this.FTemplateIndex;
				return Result;
			}

			[param: In()]
			set
			{
				this.SetTemplateIndex(value);
			}
		}

		/// <summary>
		/// A name that is not found is ignored; a match selects the first entry with that string.
		/// </summary>
		internal void SetTemplateName([In()] string Value)
		{
			int I = 0;
			I = this.Templates.IndexOf(Value);
			if (I != -1)
			{
				this.TemplateIndex = I;
			}
		}

		[SpecialName()]
		public string get_TemplateName()
		{
			string Result = null;
			Result = this.GetTemplateName();
			return Result;
		}

		[SpecialName()]
		public void set_TemplateName([In()] string Value)
		{
			this.SetTemplateName(Value);
		}

		public bool stored_TemplateName()
		{
			bool Result = false;
			return Result;
		}

		/// <summary>
		/// Ignores null and the list already held. Deselecting first writes Template back before
		/// the contents are replaced, and the old index is then restored, clamped to the new count:
		/// index 4 with a 2-entry list becomes 1, while -1 stays -1.
		/// </summary>
		internal void SetTemplates([In()] TStringStreamList Value)
		{
			int I = 0;
			if (Value != null && !object.Equals(Value, this.FTemplates))
			{
				I = this.TemplateIndex;
				this.TemplateIndex = -1;
				this.FTemplates.Assign(Value);
				if (this.Templates.Count > 0)
				{
					this.TemplateIndex = Math387.Min(I, this.Templates.Count - 1);
				}
			}
		}

		/// <summary>
		/// Gives an empty string when TemplateIndex is outside 0..Count-1, including -1.
		/// </summary>
		internal string GetTemplateName()
		{
			string Result = null;
			if (Math387.CheckRange(0, this.TemplateIndex, this.Templates.Count - 1))
			{
				Result = this.Templates.get_Strings(this.FTemplateIndex);
			}
			else
			{
				Result = "";
			}
			return Result;
		}

		virtual protected TStreamedList GetStreamedTemplate()
		{
			TStreamedList Result = null;
			Result = null;
			return Result;
		}

		protected void SetTemplate([In()] TStreamedList Value)
		{
			this.FTemplate = Value;
		}

		[Browsable(false)]
		public TStreamedList Template
		{
			get
			{
				TStreamedList Result = null;
				Result = this.FTemplate;
				return Result;
			}

			[param: In()]
			set
			{
				this.SetTemplate(value);
			}
		}

		/// <summary>
		/// Deselecting flushes Template first; after the copy, selecting the source's index decodes
		/// that template here.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source is TStreamTemplates)
			{
				this.TemplateIndex = -1;
				this.Templates.Assign((Source as TStreamTemplates).Templates);
				this.TemplateIndex = (Source as TStreamTemplates).TemplateIndex;
			}
		}

		/// <summary>
		/// Deselecting before the save writes the current template back and then clears Template,
		/// so the new entry gets a cleared template. With template 0 selected, its edits are
		/// stored, an empty template is added at index 1, and index 1 is selected.
		/// </summary>
		public virtual void AddTemplate([In()] string S)
		{
			int I = 0;
			I = this.Templates.Add(S);
			this.TemplateIndex = -1;
			this.Template.SaveToStream(this.Templates[I]);
			this.TemplateIndex = I;
		}

		/// <summary>
		/// Template is saved into the new stream without being cleared, so the new entry starts as
		/// a copy; selecting it also writes the current template back to its old stream when one is
		/// selected.
		/// </summary>
		public virtual void AddCopyTemplate([In()] string S)
		{
			int I = 0;
			I = this.Templates.Add(S);
			this.Template.SaveToStream(this.Templates[I]);
			this.TemplateIndex = I;
		}

		public virtual void Clear()
		{
			this.TemplateIndex = -1;
			this.Templates.Clear();
			this.Template.Clear();
		}

		/// <summary>
		/// Deselecting before the removal flushes the current template and keeps the index from
		/// pointing at a shifted entry; no template is selected afterward.
		/// </summary>
		public virtual void Delete(int Index)
		{
			this.TemplateIndex = -1;
			this.Templates.Delete(Index);
		}

		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				TObjectHelper.Free(this.FTemplates);
				this.FTemplate.Free();
				this.Disposed_ = true;
			}
		}

		/// <summary>
		/// Deselecting and then reselecting writes Template into its stream and decodes it back, so
		/// the stream holds the latest edits.
		/// </summary>
		public void Consolidate()
		{
			int I = 0;
			I = this.TemplateIndex;
			this.TemplateIndex = -1;
			this.TemplateIndex = I;
		}

		public virtual void Update()
		{
			this.Template.Update();
		}

		/// <summary>
		/// Writes the owner class name as a short string, the 4-byte selected index and then the
		/// templates list; Consolidate runs first so that unsaved edits are included.
		/// </summary>
		public virtual void SaveToStream(Stream Stream)
		{
			this.Consolidate();
			MtxVecUtils.WriteShortString(Stream, TObjectHelper.ClassName(this.FOwner));
			byte[] ArrByte = default(byte[]);
			ArrByte = BitConverter.GetBytes(this.FTemplateIndex);
			Stream.Write(ArrByte, 0, ArrByte.Length);
			this.Templates.SaveToStream(Stream);
		}

		/// <summary>
		/// Deselects before reading, which flushes and clears Template. The stored owner name must
		/// match this owner's class name, ignoring case, unless there is no owner. The final
		/// assignment decodes the saved selection.
		/// </summary>
		public virtual void LoadFromStream(Stream Stream)
		{
			int LTemplateIndex = 0;
			this.TemplateIndex = -1;
			string LOwner = MtxVecUtils.ReadShortString(Stream);
			if (this.FOwner != null && string.Compare(TObjectHelper.ClassName(this.FOwner), LOwner, StringComparison.OrdinalIgnoreCase) != 0)
			{
				Math387.ERaise("Data format type missmatch: " + LOwner + " <> " + TObjectHelper.ClassName(this));
			}
			byte[] ArrByte = default(byte[]);
			ArrByte = new byte[4];
			Stream.Read(ArrByte, 0, 4);
			LTemplateIndex = BitConverter.ToInt32(ArrByte, 0);
			this.Templates.LoadFromStream(Stream);
			this.TemplateIndex = LTemplateIndex;
		}

		/// <summary>
		/// FileMode.Create replaces an existing file; the stream is closed even if saving fails.
		/// </summary>
		public virtual void SaveToFile(string FileName)
		{
			FileStream FStream = null;
			FStream = File.Open(FileName, FileMode.Create);
			try
			{
				this.SaveToStream(FStream);
			}
			finally
			{
				FStream.Close();
			}
		}

		public virtual void LoadFromFile(string FileName)
		{
			FileStream FStream = null;
			FStream = File.OpenRead(FileName);
			try
			{
				this.LoadFromStream(FStream);
			}
			finally
			{
				FStream.Close();
			}
		}

		static TStreamTemplates()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalTools).TypeHandle);
		}

		[NonSerialized()]
		internal TStreamedList FTemplate;
		/// <summary>
		/// Index of the stream Template was decoded from; -1 or any out-of-range value means none.
		/// </summary>
		internal int FTemplateIndex;
		internal TStringStreamList FTemplates;
		[NonSerialized()]
		protected internal Component FOwner;
		protected internal bool Disposed_;
	} //TStreamTemplates
}
