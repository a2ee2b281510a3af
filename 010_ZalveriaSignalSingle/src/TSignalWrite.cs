using System;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Zalveria;
using Zalveria.Math;
using Zalveria.Signal.Single.Units;
using Zalveria.Math.Single.Units;
using Zalveria.Math.Single;

namespace Zalveria.Signal.Single {
	/// <summary>
	/// Represents a component that saves its input stream. </summary>
	/// <remarks>
	/// <para>If no filename specified, it automatically appends a file extension according to the FileFormat property. 
	/// When FileFormat is fmtAsc, FileExt is 'asc' etc.</para>
	///   
	/// <para>The fmtwav file format is not completely implemented yet and must not be used. 
	/// When the Input changes its properties SamplingFrequency or ChannelCount during wav file saving, the RecordInitialized property 
	/// will be set to false and the wav file header will become corrupt.</para>
	///
	/// <para>When FileFormat is fmtSgl (sagles), channel number is increased by one so that the first channel is a time scale (referred to as X only channels).
	/// The SamplingFrequency is not saved in this format.</para>
	///
	/// <para>When FileFormat is fmtSfs (so far spacified file) the first string in the Strings property holds length of record and 
	/// the second holds the sampling time. To specify length and sampling time there for the saved record, set these strings appropriatelly before saving. 
	/// ChannelCount and SamplingFrequency error will be raised if channel count or sampling frequency changes.</para>
	///
	/// <para>When FileFormat is fmtRaw (PCM format saves the signal data to a file without any header. ChannelCount and SamplingFrequency 
	/// properties are will be saved as strings to Strings property. The precision property defines the firmat in which the Data will be saved.</para>
	///
	/// <para>When FileFormat is fmtDat, RecordLength, SamplingFrequency, the precision, the data format (complex or not complex) and ChannelCount will be saved to the beginning
	/// of each record. The first thing written as Int32 (Longint) will be the RecordLength, the second will be the SamplingFrequency saved as Double, the third
	/// will be the TPrecision enumerate mapped into Int32, the fourth will be an Int32 which is 1 for the Complex type and 0 for
	/// the Single type record and the fifth will be the ChannelCount saved as Int32. The format is used for OsciFYS analysator addin for visualisation and analysis of recorded datafiles.</para>
	///
	/// <para>When FileFormat is fmtBin, RecordLength will be saved as Int32 and the sampling time as Single before each record.</para>
	///
	///<para>When FileFormat is fmtDbn, RecordLength will be saved as Int32 and the sampling time as Double before each record.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Zalveria.Signal.Single.FileSignal")]
	[ToolboxBitmap(typeof(TSignalWrite), "TSignalWrite.bmp")]
	[ToolboxItem(true)]
	public partial class TSignalWrite : TFileStorage {
		internal bool RecordInitialized = false;
		internal bool DoInitRecord;
		internal int DataSize;
		internal long RecordStartOffset;
		private long FTotalRecordLength;
		private bool FAppendFile;
		private TRounding FRounding;
		private int FRecordNumber;
		private string FAuthorInfo = "Unknown";
		private string FReFormat;
		private string FImFormat;

		internal void SetAppendFile(/*[In]*/ bool Value) {
			FAppendFile = Value;
		}
		internal void SetRounding(/*[In]*/ TRounding Value) {
			FRounding = Value;
		}
		/// <summary>
		/// Only the formats that carry a leading length per record (Dat, Bin, Dbn) take the value
		/// and reposition the stream. For every other format the assignment is dropped.
		/// </summary>
		internal void SetRecordNumber(/*[In]*/ int Value) {
			switch (FileFormat) {
				case TFileFormat.ffDat:
				case TFileFormat.ffBin:
				case TFileFormat.ffDbn:
					FRecordNumber = Value;
					SeekRecordNumber();
					break;
			}
		}
		internal bool SeekRecordNumber() {
			int CurrentIndex;
			long RecordLength;
			bool SeekRecordNumber_v = false;
			int AChannelCount = 0;
			if (FileStream != null) {
				FileStream.Position = 0;
				// The first Int32 of the file is taken as the first record's length, with
				// AChannelCount passed by reference into the same read.
				RecordLength = Math387.StreamReadInt32(FileStream, ref AChannelCount);

				int StopLoopTo = RecordNumber;
				CurrentIndex = 0;
				// Each pass skips the rest of one record header and its body of RecordLength *
				// DataSize bytes and reads the next record's leading length; the loop also stops
				// once AChannelCount (the bytes read) drops to zero.
				while (AChannelCount > 0 && CurrentIndex != StopLoopTo) {
					CurrentIndex++;
					// After the length, a Dat header holds 20 more bytes, a Bin header 4 and a Dbn
					// header 8. For example, a Bin length of 1000 with DataSize 4 skips 4004 bytes.
					FileStream.Seek(RecordLength * DataSize + (FileFormat == TFileFormat.ffDat ? 20 : (FileFormat == TFileFormat.ffBin ? 4 : 8)), SeekOrigin.Current);
					RecordLength = Math387.StreamReadInt32(FileStream, ref AChannelCount);
				}
				// The cursor goes back over the length just read, to the start of the record.
				FileStream.Seek(-AChannelCount, SeekOrigin.Current);
				// Returns true only when all RecordNumber records were skipped. With RecordNumber
				// 0 no skip is made and the result is true.
				SeekRecordNumber_v = CurrentIndex == RecordNumber;
			}
			return SeekRecordNumber_v;
		}
		internal void SetPrecision(/*[In]*/ TPrecision Value) {
			// prDouble is stored as prSingle, so Precision never reads back as prDouble, even
			// though prDouble is the declared default.
			if (Value == TPrecision.prDouble) {
				FPrecision = TPrecision.prSingle;
			} else {
				FPrecision = Value;
			}
		}
		internal void SetRecordLength(/*[In]*/ long Value) {
		}
		internal void SetRecordTime(/*[In]*/ float Value) {
		}
		internal long GetRecordLength() {
			// FTotalRecordLength counts samples over all channels, so dividing by ChannelCount
			// gives samples per channel. For example, 2000 values over 2 channels gives 1000. A
			// ChannelCount of zero throws.
			long GetRecordLength_v = FTotalRecordLength / ChannelCount;
			return GetRecordLength_v;
		}
		internal float GetRecordTime() {
			// Both values are widened to double before dividing. For example, 1000 samples at 500
			// Hz gives 2.0 seconds.
			float GetRecordTime_v = (float)((double)RecordLength / (double)SamplingFrequency);
			return GetRecordTime_v;
		}
		internal void SetTotalRecordLength(/*[In]*/ long Value) {
		}
		internal void SetAuthorInfo(/*[In]*/ string Value) {
			if (string.IsNullOrEmpty(Value)) {
				FAuthorInfo = "Unknown";
			} else {
				FAuthorInfo = Value;
			}
		}
		internal void SaveTxtBlock() {
			TMtx RealData = null;
			MtxVec.CreateIt(out RealData);
			try {
				// The interleaved data is laid out as rows of samples with one column per channel.
				// SaveBlock and SaveRecord check beforehand that Data.Length divides evenly by
				// ChannelCount.
				RealData.Size(Input.Data.Length / Input.ChannelCount, Input.ChannelCount);
				RealData.Copy(Input.Data);
				RealData.ValuesToStrings(Strings, "\t", ReFormat, ImFormat);
			} finally {
				MtxVec.FreeIt(ref RealData);
			}
		}
		internal void SetReFormat(/*[In]*/ string Value) {
			FReFormat = Value;
		}
		internal void SetImFormat(/*[In]*/ string Value) {
			FImFormat = Value;
		}

		protected override TPipeState InternalUpdate() {
			TPipeState InternalUpdate_v = default;
			// Channel count and sampling frequency are copied from Input before every block, so
			// the header values always match the block being written.
			ChannelCount = Input.ChannelCount;
			SamplingFrequency = Input.SamplingFrequency;
			SaveBlock();
			// The file is closed on pipeEnd so that CloseRecord can patch the record length into
			// the header.
			if (Input.PipeState == TPipeState.pipeEnd) {
				CloseFile();
			}
			InternalUpdate_v = TPipeState.pipeOK;
			return InternalUpdate_v;
		}

		protected void SaveAscBlock() {
			TMtx RealData = null;
			MtxVec.CreateIt(out RealData);
			TVec AllTime = null;
			MtxVec.CreateIt(out AllTime);
			try {
				AllTime.Size(Input.Data);
				// The time column continues from the samples already written. For example, after
				// 1000 samples at a sample interval Dt of 0.001, this block starts at 1.0.
				AllTime.Ramp((float)((double)FTotalRecordLength * (double)Input.Dt), Input.Dt);
				RealData.Size(Input.Length, 2, Input.Complex, false);
				RealData.SetCol(Input.Data, 1);
				RealData.SetCol(AllTime, 0);
				RealData.ValuesToStrings(Strings, "\t", ReFormat, ImFormat);
			} finally {
				MtxVec.FreeIt(ref RealData);
				MtxVec.FreeIt(ref AllTime);
			}
		}

		public long BytesWritten() {
			// The result is a byte count derived from samples written times bytes per sample in
			// the current Precision and Complex form. It does not include header bytes.
			long BytesWritten_v = FTotalRecordLength * MtxVec.SizeOfPrecision(FPrecision, Complex);
			return BytesWritten_v;
		}
		public bool FileIsOpen() {
			bool FileIsOpen_v = FileReady;
			return FileIsOpen_v;
		}
		/// <summary>
		/// Appends the record to file </summary>
		/// <remarks>
		/// <para>Opens the file with AppendFile set to true, calls SaveRecord and closes the file.</para>
		/// </remarks>
		public void AppendRecord() {
			// AppendFile is saved here and put back after the file is closed, so the caller's
			// setting is left unchanged.
			bool SaveAppendFile = AppendFile;
			AppendFile = true;
			ChannelCount = Input.ChannelCount;
			SamplingFrequency = Input.SamplingFrequency;
			SaveFile();
			SaveRecord();
			CloseFile();
			AppendFile = SaveAppendFile;
		}
		/// <summary>
		/// Creates a space for a new record in the file </summary>
		public void InitRecord() {
			if (RecordInitialized) {
				CloseRecord();
			}
			// With DoInitRecord set, SaveRecord writes only the header with Input.Length as a
			// placeholder and writes no samples. CloseRecord later patches the real length into
			// that header.
			DoInitRecord = true;
			SaveRecord();
			DoInitRecord = false;
		}
		/// <summary>
		/// Repairs record header information in the file </summary>
		public void CloseRecord() {
			long OldPos;
			switch (FileFormat) {
				case TFileFormat.ffSfs:
					if (Strings.Count >= 2) {
						// For Sfs, the first two lines of Strings hold the length and the time, so
						// they are overwritten in place rather than added.
						Strings[0] = Math387.IntToStr((int)FTotalRecordLength);
						Strings[1] = Math387.SampleToStr((float)((double)FTotalRecordLength * (double)Input.Dt));
					}
					break;
				case TFileFormat.ffDat:
					if (FileStream != null) {
						// The write position is saved and restored so that later blocks keep
						// appending after the data, not after the patched header.
						OldPos = FileStream.Position;
						FileStream.Seek(RecordStartOffset, SeekOrigin.Begin);
						// The length is truncated to Int32 to match the header field. A total
						// above int.MaxValue would be written wrong.
						Math387.StreamWriteInt32(FileStream, (int)FTotalRecordLength);
						FileStream.Position = OldPos;
					}
					break;
				case TFileFormat.ffBin:
					if (FileStream != null) {
						OldPos = FileStream.Position;
						FileStream.Seek(RecordStartOffset, SeekOrigin.Begin);
						Math387.StreamWriteInt32(FileStream, (int)FTotalRecordLength);
						// The Bin header's second field is rewritten as length divided by sampling
						// frequency, which is the record's total time and not its sampling time.
						Math387.StreamWriteSingle(FileStream, (float)((double)FTotalRecordLength / (double)Input.SamplingFrequency));
						FileStream.Position = OldPos;
					}
					break;
				case TFileFormat.ffDbn:
					if (FileStream != null) {
						OldPos = FileStream.Position;
						FileStream.Seek(RecordStartOffset, SeekOrigin.Begin);
						Math387.StreamWriteInt32(FileStream, (int)FTotalRecordLength);
						Math387.StreamWriteDouble(FileStream, (double)FTotalRecordLength / (double)Input.SamplingFrequency);
						FileStream.Position = OldPos;
					}
					break;
			}
			RecordInitialized = false;
		}
		/// <summary>
		/// Writes content of Input to file as a single record </summary>
		/// <remarks>
		/// <para>If the FileReady property is set to false, the SaveFile method will be automatically called.</para>
		/// </remarks>
		public void SaveRecord() {

			byte[] TempAData = null;

			// Partial frames are rejected before anything is written, so every record holds whole
			// multichannel frames.
			if (Input.Data.Length % Input.ChannelCount != 0) {
				Math387.ERaise("Input.Data.Length must be divisable with Input.ChannelCount!");
			}
			if (Active) {
				if (!FileReady) {
					ChannelCount = Input.ChannelCount;
					SamplingFrequency = Input.SamplingFrequency;
					SaveFile();
				}
				// This flag is set before the format switch, so SaveBlock will not start another
				// record even if the write below throws.
				RecordInitialized = true;
				switch (FileFormat) {
					case TFileFormat.ffSgl:
						if (!DoInitRecord) {
							Strings.Add(Math387.IntToStr(Input.Length));
							Strings.Add(Math387.SampleToStr(Input.SamplingTime));
							TMtx TempData = null;
							MtxVec.CreateIt(out TempData);
							try {
								TempData.CopyVec(Input.Data, 1);
								TempData.ValuesToStrings(Strings, ";", ReFormat, ImFormat);
							} finally {
								MtxVec.FreeIt(ref TempData);
							}
							FTotalRecordLength = Input.Length;
						}
						break;
					case TFileFormat.ffSfs:
						Strings.Clear();
						Strings.Add(Math387.IntToStr(Input.Length));
						Strings.Add(Math387.FormatSample(Input.SamplingTime, "0.###"));
						Strings.Add("");
						if (!DoInitRecord) {
							Input.Data.ValuesToStrings(Strings, ReFormat, ImFormat);
							FTotalRecordLength = Input.Length;
						}
						break;
					case TFileFormat.ffDbn:
						if (FileStream == null) {
							Math387.ERaise("FileStream = nil");
						}
						// DataSize gives the bytes per sample in the record body. SeekRecordNumber
						// relies on it to skip whole records.
						DataSize = 8;
						// The header position is kept so that CloseRecord can seek back and
						// overwrite the length once all blocks are written.
						RecordStartOffset = FileStream.Position;
						Math387.StreamWriteInt32(FileStream, Input.Length);
						Math387.StreamWriteDouble(FileStream, Input.SamplingTime);
						if (!DoInitRecord) {
							Input.Data.WriteValues(FileStream, TPrecision.prDouble, TRounding.rnTrunc, TEndianness.boLittleEndian);
							FTotalRecordLength = Input.Length;
						}
						break;
					case TFileFormat.ffBin:
						if (FileStream == null) {
							Math387.ERaise("FileStream = nil");
						}
						DataSize = 4;
						RecordStartOffset = FileStream.Position;
						Math387.StreamWriteInt32(FileStream, Input.Length);
						Math387.StreamWriteSingle(FileStream, Input.SamplingTime);
						if (!DoInitRecord) {
							Input.Data.WriteValues(FileStream, TPrecision.prSingle, TRounding.rnTrunc, TEndianness.boLittleEndian);
							FTotalRecordLength = Input.Length;
						}
						break;
					case TFileFormat.ffDat:
						if (FileStream == null) {
							Math387.ERaise("FileStream = nil");
						}
						DataSize = MtxVec.SizeOfPrecision(Precision, Input.Complex);
						RecordStartOffset = FileStream.Position;
						Math387.StreamWriteInt32(FileStream, Input.Length);
						Math387.StreamWriteDouble(FileStream, Input.SamplingFrequency);
						// The header is five fields: length, sampling frequency as a Double,
						// precision as an Int32, a complex flag (1 or 0) and channel count.
						// Readers depend on this order.
						Math387.StreamWriteInt32(FileStream, (int)Precision);
						Math387.StreamWriteInt32(FileStream, Input.Complex ? 1 : 0);
						Math387.StreamWriteInt32(FileStream, Input.ChannelCount);
						if (!DoInitRecord) {
							Input.Data.WriteValues(FileStream, Precision, Rounding, TEndianness.boLittleEndian);
							FTotalRecordLength = Input.Length;
						}
						break;
					case TFileFormat.ffDbl:
						if (FileStream == null) {
							Math387.ERaise("FileStream = nil");
						}
						if (!DoInitRecord) {
							Input.Data.WriteValues(FileStream, TPrecision.prDouble, TRounding.rnTrunc, TEndianness.boLittleEndian);
							FTotalRecordLength = Input.Length;
						}
						break;
					case TFileFormat.ffRaw:
					case TFileFormat.ffPCM:
						if (FileStream == null) {
							Math387.ERaise("FileStream = nil");
						}
						if (!DoInitRecord) {
							Input.Data.WriteValues(FileStream, Precision, Rounding, TEndianness.boLittleEndian);
							FTotalRecordLength = Input.Length;
						}
						break;
					case TFileFormat.ffTxt:
						Strings.Clear();
						if (!DoInitRecord) {
							SaveTxtBlock();
							FTotalRecordLength = Input.Length;
							TempAData = Borland.Delphi.Units.System.BytesOf(Strings.Text);
							FileStream.Write(TempAData, 0, TempAData.Length);
						}
						break;
					case TFileFormat.ffAsc:
						Strings.Clear();
						if (!DoInitRecord) {
							SaveAscBlock();
							FTotalRecordLength = Input.Length;
							TempAData = Borland.Delphi.Units.System.BytesOf(Strings.Text);
							FileStream.Write(TempAData, 0, TempAData.Length);
						}
						break;
					case TFileFormat.ffWav:
						if (!DoInitRecord) {
							if (fIOHandle == IntPtr.Zero) {
								Math387.ERaise("FIOHandle = nil");
							}

							TPrecision APrecision = Precision;
							if (!(APrecision == TPrecision.prDouble || APrecision == TPrecision.prSingle || APrecision == TPrecision.prInteger ||
								APrecision == TPrecision.prSmallInt ||
								APrecision == TPrecision.prShortInt || APrecision == TPrecision.prByte ||
								APrecision == TPrecision.prInt64)) {
								Math387.ERaise("Dynamics not supported WaveFormat.wBitsPerSample = " + Math387.IntToStr(WaveFormat.Format.Format.wBitsPerSample));
							}

							TempAData = new byte[Input.Length * MtxVec.SizeOfPrecision(Precision, false)];
							// 8-bit wave samples are unsigned, so the data is shifted by 128
							// before conversion and shifted back afterwards. This leaves
							// Input.Data as it was, unless the conversion throws.
							if (Precision == TPrecision.prByte) {
								Input.Data.Offset(128);
							}
							MtxVecUtils.WriteBinaryValues(TempAData, 0, Input.Data.SData, Input.Data.SDataIndex(0), Precision, Rounding, TEndianness.boLittleEndian, Input.Length);
							if (Precision == TPrecision.prByte) {
								Input.Data.Offset(-128);
							}
							FileSignal.mmioWrite1(fIOHandle, TempAData, Input.Length * MtxVec.SizeOfPrecision(Precision, false));
							FTotalRecordLength = Input.Length;
						}
						break;
				}
			}
		}
		/// <summary>
		/// Writes content of Input to file as a single block </summary>
		/// <remarks>
		/// <para>The same function as the SaveRecord method, except the format will not be saved to the file records headers.</para>
		///
		/// <para>If the FileReady property is set to false, the SaveFile,methdo will be automatically called.</para>
		/// </remarks>
		public void SaveBlock() {
			int Size;
			byte[] bts = null;
			if (Input.Data.Length % Input.ChannelCount != 0) {
				Math387.ERaise("Input.Data.Length must be divisable with Input.ChannelCount!");
			}
			if (Active) {
				if (!FileReady) {
					SaveFile();
				}
				// The first block after opening writes the record header, so each record's length
				// field has a known offset.
				if (!RecordInitialized) {
					InitRecord();
				}
				switch (FileFormat) {
					case TFileFormat.ffSfs:
						Input.Data.ValuesToStrings(Strings, "", "");
						break;
					case TFileFormat.ffAsc:
						Strings.Clear();
						SaveAscBlock();
						bts = Borland.Delphi.Units.System.BytesOf(Strings.Text);
						FileStream.Write(bts, 0, (bts?.Length ?? 0) - 1 + 1);
						Strings.Clear();
						break;
					case TFileFormat.ffTxt:
						Strings.Clear();
						SaveTxtBlock();
						bts = Borland.Delphi.Units.System.BytesOf(Strings.Text);
						FileStream.Write(bts, 0, (bts?.Length ?? 0) - 1 + 1);
						Strings.Clear();
						break;
					case TFileFormat.ffDbn:
					case TFileFormat.ffDbl:
						Input.Data.WriteValues(FileStream, TPrecision.prDouble, TRounding.rnTrunc, TEndianness.boLittleEndian);
						break;
					case TFileFormat.ffBin:
						Input.Data.WriteValues(FileStream, TPrecision.prSingle, TRounding.rnTrunc, TEndianness.boLittleEndian);
						break;
					case TFileFormat.ffDat:
					case TFileFormat.ffRaw:
					case TFileFormat.ffPCM:
						Input.Data.WriteValues(FileStream, Precision, Rounding, TEndianness.boLittleEndian);
						break;
					case TFileFormat.ffWav:
						// SaveRecord resets FTotalRecordLength to the block length. The running
						// total is restored here so the addition below keeps counting across
						// blocks.
						Size = (int)FTotalRecordLength;
						SaveRecord();
						FTotalRecordLength = Size;
						break;
					default:
						Math387.ERaise("Block save not supported for this FileFormat!");
						break;
				}
				// The running total of values written is what CloseRecord stores into the header.
				FTotalRecordLength += Input.Length;
			}
		}
		/// <summary>
		/// Closes the opened file </summary>
		/// <remarks>
		/// <para>If FileFormat is fmtSgl or fmtSfs, the Strings will be saved to the file.</para>
		/// </remarks>
		
		public override void CloseFile() {
			_MMCKINFO chunk_icrd = new _MMCKINFO(), chunk_list = new _MMCKINFO(), chunk_isft = new _MMCKINFO();

			switch (FFileFormat) {
				case TFileFormat.ffWav:
					// If the wav file is open
					if (fIOHandle != IntPtr.Zero) {
						try {
							string DateStr = Units.FileSignal.DateToStr(Units.FileSignal.Date());
							IntPtr lpBuffer;

							// Ascend out of the data chunk
							Units.ZalveriaMMSystem.mmioAscend(fIOHandle, ref data_info, 0);

							// Write the LIST chunk
							chunk_list.fccType = Units.ZalveriaMMSystem.mmioStringToFOURCC("INFO", 0);
							Units.ZalveriaMMSystem.mmioCreateChunk(fIOHandle, ref chunk_list, Units.ZalveriaMMSystem.MMIO_CREATELIST);
							// Write the icrd chunk
							chunk_icrd.ckid = Units.ZalveriaMMSystem.mmioStringToFOURCC("ICRD", 0);
							Units.ZalveriaMMSystem.mmioCreateChunk(fIOHandle, ref chunk_icrd, 0);
							lpBuffer = Marshal.StringToHGlobalAuto(DateStr);
							if (lpBuffer != IntPtr.Zero) {
								// The byte count passed is the string's character length, while
								// StringToHGlobalAuto may produce two bytes per character.
								Units.FileSignal.mmioWrite2(fIOHandle, lpBuffer, DateStr.Length);
								Marshal.FreeHGlobal(lpBuffer);
							}
							// Ascend out of icrd chunk
							Units.ZalveriaMMSystem.mmioAscend(fIOHandle, ref chunk_icrd, 0);

							// Move onto the ISFT chunk
							chunk_isft.ckid = Units.ZalveriaMMSystem.mmioStringToFOURCC("ISFT", 0);
							Units.ZalveriaMMSystem.mmioCreateChunk(fIOHandle, ref chunk_isft, 0);
							lpBuffer = Marshal.StringToHGlobalAuto(FAuthorInfo);
							if (lpBuffer != IntPtr.Zero) {
								Units.FileSignal.mmioWrite2(fIOHandle, lpBuffer, FAuthorInfo.Length);
								Marshal.FreeHGlobal(lpBuffer);
							}
							Units.ZalveriaMMSystem.mmioAscend(fIOHandle, ref chunk_isft, 0);

							// Ascend out of the LIST chunk
							Units.ZalveriaMMSystem.mmioAscend(fIOHandle, ref chunk_list, 0);

							// Ascend out of the RIFF chunk
							Units.ZalveriaMMSystem.mmioAscend(fIOHandle, ref ck_info, 0);

							Units.ZalveriaMMSystem.mmioClose(fIOHandle, 0);

							// The handle is cleared so that a second CloseFile skips the wave
							// branch.
							fIOHandle = IntPtr.Zero;

						} catch (Exception) {
							Math387.ERaise("Error closing wav file!");
						}
					}
					break;
				case TFileFormat.ffDat:
				case TFileFormat.ffBin:
				case TFileFormat.ffAsc:
				case TFileFormat.ffDbn:
				case TFileFormat.ffDbl:
				case TFileFormat.ffRaw:
				case TFileFormat.ffPCM:
				case TFileFormat.ffTxt:
					CloseRecord();
					if (FileStream != null) {
						TObjectHelper.Free(FileStream);
					}
					FileStream = null;
					break;
				case TFileFormat.ffSfs:
				case TFileFormat.ffSgl:
					CloseRecord();
					// Text formats write their file only at close, from Strings. An empty Strings
					// leaves the file unwritten.
					if (Strings.Count > 0) {
						Strings.SaveToFile(FFileName);
					}
					break;
			}
			Strings.Clear();
			FileReady = false;

			// The count and the record flag are reset so that the next save starts a fresh record
			// header.
			FTotalRecordLength = 0;
			RecordInitialized = false;
		}
		/// <summary>
		/// Saves data in Input stream to file while the FileName property value will be set to the aFileName </summary>
		/// <param name="aFileName">The file name.</param>
		public void SaveDataToFile(/*[In]*/ string aFileName) {
			FileName = aFileName;
			ChannelCount = Input.ChannelCount;
			SamplingFrequency = Input.SamplingFrequency;
			SaveFile();
			SaveBlock();
			CloseFile();
		}
		public override TPipeState InternalPull() {
			TPipeState InternalPull_v = default;
			InternalPull_v = base.InternalPull();
			// The file is closed at the end of a pull as well, so that the header gets its final
			// length.
			if (InternalPull_v == TPipeState.pipeEnd) {
				CloseFile();
			}
			return InternalPull_v;
		}

		public TSignalWrite(Component AOwner) : base(AOwner) {
			FAppendFile = false;
			FTotalRecordLength = 0;
			DoInitRecord = false;
			Precision = TPrecision.prSingle;
			FRecordNumber = 0;
			RecordInitialized = false;
		}
		public TSignalWrite()
			: this((Component)null) {
			// Site is cleared after construction, so a component created without a container has
			// no designer site.
			this.Site = null;
		}
		public TSignalWrite(IContainer Container)
			: this() {
			Container.Add(this);
		}

		#region Properties

		/// <summary>
		/// Complex number format definition for text filo formats.
		/// </summary>
		/// <remarks>
		/// <para>If a complex number is saved to a text file (Strings) as [Re, Im] pair. If it depends on Complex property. When Complex is false, values are saved as strings 
		/// according to the ReFormat. When the Complex is true, values are saved as complex in form of Re+i*Im or Re in case of
		/// the number is a pure real. General format forms can be defined.</para>
		/// <para>General format is used if this string is empty ''.</para>
		/// </remarks>
		[Category("Behavior")]
		[Description("Complex number format definition for text file formats. General format is used if string is empty. ")]
		[DefaultValue("")]
		[Browsable(true)]
		public string ReFormat {
			get {
				return FReFormat;
			}
			set {
				SetReFormat(value);
			}
		}
		[Category("Behavior")]
		[Description("Complex number format definition for text file formats. General format is used if string is empty. ")]
		[DefaultValue("")]
		[Browsable(true)]
		public string ImFormat {
			get {
				return FImFormat;
			}
			set {
				SetImFormat(value);
			}
		}

		/// <summary>
		/// String added to the header of the saved wav file.
		/// </summary>
		[Category("Behavior")]
		[Description("Holds the string added to the header of the saved wav file.")]
		[DefaultValue("")]
		[Browsable(true)]
		public string AuthorInfo {
			get {
				return FAuthorInfo;
			}
			set {
				SetAuthorInfo(value);
			}
		}
		[SpecialName]
		public new TSignal get_Input() {
			TSignal get_Input_v = base.Input;
			return get_Input_v;
		}
		[SpecialName]
		public new void set_Input(/*[In]*/ TSignal Value) {
			base.Input = Value;
		}
		public new bool stored_Input() {
			bool stored_Input_v = base.stored_Input();
			return stored_Input_v;
		}
		[Category("Behavior")]
		[Description("If True, the SaveFile method will set the file cursor at the end of the file.")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool AppendFile {
			get {
				return FAppendFile;
			}
			set {
				SetAppendFile(value);
			}
		}
		[Category("Behavior")]
		[Description("Define the rounding mode when saving to integer types.")]
		[DefaultValue(typeof(TRounding), "rnTrunc")]
		[Browsable(true)]
		public TRounding Rounding {
			get {
				return FRounding;
			}
			set {
				SetRounding(value);
			}
		}
		[Category("Behavior")]
		[Description("Move the file position cursor to the beginging of the record number RecordNumber.")]
		[DefaultValue(0)]
		[Browsable(true)]
		public int RecordNumber {
			get {
				return FRecordNumber;
			}
			set {
				SetRecordNumber(value);
			}
		}

		/// <summary>
		/// Defines the precision with which the Data will be saved in binary formats.
		/// </summary>
		/// <remarks>
		/// <para>Data saved in a binary format will be converted from a vector or matrix of type TMtx to the values of type TPrecision before saving.</para>
		/// <para>If the value is prDouble, the prSingle precision will be used.</para>
		/// </remarks>
		[Category("Behavior")]
		[Description("Defines the precision with which the Data will be saved in binary formats.")]
		[DefaultValue(typeof(TPrecision), "prDouble")]
		[Browsable(true)]
		public new TPrecision Precision {
			get {
				return FPrecision;
			}
			set {
				SetPrecision(value);
			}
		}
		[SpecialName]
		public new long get_RecordLength() {
			long get_RecordLength_v = GetRecordLength();
			return get_RecordLength_v;
		}
		[SpecialName]
		public new void set_RecordLength(/*[In]*/ long Value) {
			SetRecordLength(Value);
		}
		public new bool stored_RecordLength() {
			bool stored_RecordLength_v;
			stored_RecordLength_v = false;
			return stored_RecordLength_v;
		}
		[SpecialName]
		public new float get_RecordTime() {
			float get_RecordTime_v = GetRecordTime();
			return get_RecordTime_v;
		}
		[SpecialName]
		public new void set_RecordTime(/*[In]*/ float Value) {
			SetRecordTime(Value);
		}
		public new bool stored_RecordTime() {
			bool stored_RecordTime_v;
			stored_RecordTime_v = false;
			return stored_RecordTime_v;
		}

		[SpecialName]
		public long get_TotalRecordLength() {
			long get_TotalRecordLength_v;
			get_TotalRecordLength_v = FTotalRecordLength;
			return get_TotalRecordLength_v;
		}
		[SpecialName]
		public void set_TotalRecordLength(/*[In]*/ long Value) {
			SetTotalRecordLength(Value);
		}
		public bool stored_TotalRecordLength() {
			bool stored_TotalRecordLength_v;
			stored_TotalRecordLength_v = false;
			return stored_TotalRecordLength_v;
		}
		#endregion
	}
}
