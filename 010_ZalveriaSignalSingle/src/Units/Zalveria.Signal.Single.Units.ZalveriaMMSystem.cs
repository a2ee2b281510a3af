/*
 * Declares managed bindings to the Windows multimedia library winmm.dll: numeric constants for
 * messages, flags, error codes and device IDs, P/Invoke declarations for its aux, joystick, MCI,
 * MIDI, mixer, mmio, sound, timer and wave functions, and a few bit-packing helpers. The extern
 * methods keep no managed state; each call marshals its arguments to the export named in its
 * attribute and reports back through a result code, a handle or an out/ref structure. Handles
 * produced by the open functions are what the later calls on that device take, so a caller opens
 * first, works through the handle and closes it at the end. The helpers at the bottom pack and
 * unpack the 32-bit MSF, TMSF and HMS time values that MCI uses.
 */
namespace Zalveria.Signal.Single.Units
{
	using System;
	using System.Text;
	using Borland.Delphi;
	using Zalveria.Math.Single;
	using Zalveria;
	using System.Runtime.InteropServices;
	using System.Security;
	using Borland.Delphi.Units;
	
	/// <summary>
	/// <para><see cref="Zalveria.Signal.Single.Units.ZalveriaMMSystem"/>, is a program unit of Zalveria.Signal.Single.</para>
	/// </summary>
	public sealed class ZalveriaMMSystem
	{
		/// <summary>
		/// Buffer lengths in characters. MAXPNAMELEN is the size of the product-name field in
		/// winmm's capability structures, and MAXERRORLENGTH is a capacity large enough for the
		/// text filled in by mciGetErrorString or the *GetErrorText functions. The size argument
		/// passed to those functions should match the StringBuilder's capacity.
		/// </summary>
		public const byte MAXPNAMELEN = 32;
		public const byte MAXERRORLENGTH = 128;
		public const ushort MAX_JOYSTICKOEMVXDNAME = 260;
		/// <summary>
		/// Manufacturer and product identifiers as winmm reports them in a capabilities structure.
		/// The first constant is a manufacturer value and the rest are product values, so the
		/// shared value 1 does not clash because the values live in different fields.
		/// </summary>
		public const byte MM_MICROSOFT = 1;
		public const byte MM_MIDI_MAPPER = 1;
		public const byte MM_WAVE_MAPPER = 2;
		public const byte MM_SNDBLST_MIDIOUT = 3;
		public const byte MM_SNDBLST_MIDIIN = 4;
		public const byte MM_SNDBLST_SYNTH = 5;
		public const byte MM_SNDBLST_WAVEOUT = 6;
		public const byte MM_SNDBLST_WAVEIN = 7;
		public const byte MM_ADLIB = 9;
		public const byte MM_MPU401_MIDIOUT = 10;
		public const byte MM_MPU401_MIDIIN = 11;
		public const byte MM_PC_JOYSTICK = 12;
		/// <summary>
		/// Single-bit selectors for the type field of an mmtime_tag. A caller sets one before a
		/// position query, and winmm may answer in a different format the device does support. For
		/// that reason the type must be read back before the union is interpreted.
		/// </summary>
		public const byte TIME_MS = 1;
		public const byte TIME_SAMPLES = 2;
		public const byte TIME_BYTES = 4;
		public const byte TIME_SMPTE = 8;
		public const byte TIME_MIDI = 16;
		public const byte TIME_TICKS = 32;
		/// <summary>
		/// Window message numbers that winmm posts when a device is opened with CALLBACK_WINDOW, or
		/// that joySetCapture posts to its capture window. The wave and MIDI entries hold the same
		/// numbers as the WOM_, WIM_, MIM_ and MOM_ constants further down, for example MM_WOM_DONE
		/// = WOM_DONE = 957, so a handler may test against either name.
		/// </summary>
		public const ushort MM_JOY1MOVE = 928;
		public const ushort MM_JOY2MOVE = 929;
		public const ushort MM_JOY1ZMOVE = 930;
		public const ushort MM_JOY2ZMOVE = 931;
		public const ushort MM_JOY1BUTTONDOWN = 949;
		public const ushort MM_JOY2BUTTONDOWN = 950;
		public const ushort MM_JOY1BUTTONUP = 951;
		public const ushort MM_JOY2BUTTONUP = 952;
		/// <summary>
		/// Posted to the callback window of an MCI command issued with MCI_NOTIFY. The message's
		/// wParam carries one of the MCI_NOTIFY_SUCCESSFUL to MCI_NOTIFY_FAILURE codes, and its
		/// lParam carries the device ID.
		/// </summary>
		public const ushort MM_MCINOTIFY = 953;
		public const ushort MM_WOM_OPEN = 955;
		public const ushort MM_WOM_CLOSE = 956;
		public const ushort MM_WOM_DONE = 957;
		public const ushort MM_WIM_OPEN = 958;
		public const ushort MM_WIM_CLOSE = 959;
		public const ushort MM_WIM_DATA = 960;
		public const ushort MM_MIM_OPEN = 961;
		public const ushort MM_MIM_CLOSE = 962;
		public const ushort MM_MIM_DATA = 963;
		public const ushort MM_MIM_LONGDATA = 964;
		public const ushort MM_MIM_ERROR = 965;
		public const ushort MM_MIM_LONGERROR = 966;
		public const ushort MM_MOM_OPEN = 967;
		public const ushort MM_MOM_CLOSE = 968;
		public const ushort MM_MOM_DONE = 969;
		public const ushort MM_DRVM_OPEN = 976;
		public const ushort MM_DRVM_CLOSE = 977;
		public const ushort MM_DRVM_DATA = 978;
		public const ushort MM_DRVM_ERROR = 979;
		public const ushort MM_STREAM_OPEN = 980;
		public const ushort MM_STREAM_CLOSE = 981;
		public const ushort MM_STREAM_DONE = 982;
		public const ushort MM_STREAM_ERROR = 983;
		public const ushort MM_MOM_POSITIONCB = 970;
		public const ushort MM_MCISIGNAL = 971;
		public const ushort MM_MIM_MOREDATA = 972;
		public const ushort MM_MIXM_LINE_CHANGE = 976;
		public const ushort MM_MIXM_CONTROL_CHANGE = 977;
		/// <summary>
		/// Each error family numbers its codes upward from its base. For example, WAVERR_BADFORMAT
		/// = WAVERR_BASE + 0 = 32, MIDIERR_UNPREPARED = 64 + 0, TIMERR_NOCANDO = 96 + 1 = 97,
		/// JOYERR_PARMS = 160 + 5 = 165, MCIERR_INVALID_DEVICE_ID = 256 + 1 = 257 and
		/// MIXERR_INVALLINE = 1024 + 0. The family of a nonzero result can therefore be read from
		/// the range it falls in.
		/// </summary>
		public const byte MMSYSERR_BASE = 0;
		public const byte WAVERR_BASE = 32;
		public const byte MIDIERR_BASE = 64;
		public const byte TIMERR_BASE = 96;
		public const byte JOYERR_BASE = 160;
		public const ushort MCIERR_BASE = 256;
		public const ushort MIXERR_BASE = 1024;
		/// <summary>
		/// Bases for device-specific MCI constants. For example, MCI_DEVTYPE_VCR =
		/// MCI_STRING_OFFSET + 1 = 513, MCI_VD_MODE_PARK = MCI_VD_OFFSET + 1 = 1025,
		/// MCI_CDA_TRACK_AUDIO = MCI_CD_OFFSET = 1088, MCI_WAVE_PCM = MCI_WAVE_OFFSET = 1152 and
		/// MCI_SEQ_DIV_PPQN = MCI_SEQ_OFFSET = 1216.
		/// </summary>
		public const ushort MCI_STRING_OFFSET = 512;
		public const ushort MCI_VD_OFFSET = 1024;
		public const ushort MCI_CD_OFFSET = 1088;
		public const ushort MCI_WAVE_OFFSET = 1152;
		public const ushort MCI_SEQ_OFFSET = 1216;
		/// <summary>
		/// General results returned as uint by many of the winmm functions below. Zero means
		/// success, and any other value can be turned into text with the matching *GetErrorText
		/// function. Family-specific codes such as WAVERR_ and MIDIERR_ start above
		/// MMSYSERR_LASTERROR (20), so comparing a result against that bound separates general
		/// errors from device-family ones.
		/// </summary>
		public const byte MMSYSERR_NOERROR = 0;
		public const byte MMSYSERR_ERROR = 1;
		public const byte MMSYSERR_BADDEVICEID = 2;
		public const byte MMSYSERR_NOTENABLED = 3;
		public const byte MMSYSERR_ALLOCATED = 4;
		public const byte MMSYSERR_INVALHANDLE = 5;
		public const byte MMSYSERR_NODRIVER = 6;
		public const byte MMSYSERR_NOMEM = 7;
		public const byte MMSYSERR_NOTSUPPORTED = 8;
		public const byte MMSYSERR_BADERRNUM = 9;
		public const byte MMSYSERR_INVALFLAG = 10;
		public const byte MMSYSERR_INVALPARAM = 11;
		public const byte MMSYSERR_HANDLEBUSY = 12;
		public const byte MMSYSERR_INVALIDALIAS = 13;
		public const byte MMSYSERR_BADDB = 14;
		public const byte MMSYSERR_KEYNOTFOUND = 15;
		public const byte MMSYSERR_READERROR = 16;
		public const byte MMSYSERR_WRITEERROR = 17;
		public const byte MMSYSERR_DELETEERROR = 18;
		public const byte MMSYSERR_VALNOTFOUND = 19;
		public const byte MMSYSERR_NODRIVERCB = 20;
		public const byte MMSYSERR_LASTERROR = 20;
		/// <summary>
		/// Standard messages that SendDriverMessage and DefDriverProc exchange with an installable
		/// driver. The driver receives them in its message argument, and DefDriverProc supplies the
		/// default reply for any it does not handle itself.
		/// </summary>
		public const byte DRV_LOAD = 1;
		public const byte DRV_ENABLE = 2;
		public const byte DRV_OPEN = 3;
		public const byte DRV_CLOSE = 4;
		public const byte DRV_DISABLE = 5;
		public const byte DRV_FREE = 6;
		public const byte DRV_CONFIGURE = 7;
		public const byte DRV_QUERYCONFIGURE = 8;
		public const byte DRV_INSTALL = 9;
		public const byte DRV_REMOVE = 10;
		public const byte DRV_EXITSESSION = 11;
		public const byte DRV_POWER = 15;
		/// <summary>
		/// Message ranges. Numbers from DRV_RESERVED (2048) are kept for the system, and DRV_USER
		/// (16384) is the first number a driver may define for its own use when called through
		/// SendDriverMessage.
		/// </summary>
		public const ushort DRV_RESERVED = 2048;
		public const ushort DRV_USER = 16384;
		/// <summary>
		/// Replies to a configure request. The DRVCNF_ and the plain DRV_ names carry the same
		/// values 0, 1 and 2, so either set may be compared against the result.
		/// </summary>
		public const byte DRVCNF_CANCEL = 0;
		public const byte DRVCNF_OK = 1;
		public const byte DRVCNF_RESTART = 2;
		public const byte DRV_CANCEL = 0;
		public const byte DRV_OK = 1;
		public const byte DRV_RESTART = 2;
		/// <summary>
		/// Bounds of the MCI command range inside the reserved driver messages: 2048 through 6143,
		/// that is DRV_RESERVED plus 0 to 4095. Every MCI_ command below falls inside it, for
		/// example MCI_OPEN = 2051 = DRV_MCI_FIRST + 3.
		/// </summary>
		public const ushort DRV_MCI_FIRST = 2048;
		public const ushort DRV_MCI_LAST = 6143;
		/// <summary>
		/// Callback kinds carried in bits 16 to 18 of the dwFlags passed to the wave, MIDI and
		/// mixer open functions. Masking with CALLBACK_TYPEMASK (0x70000) isolates them, so for
		/// flags 196610 the masked value is 196608, which is CALLBACK_FUNCTION. The low bits stay
		/// free for flags such as WAVE_FORMAT_QUERY.
		/// </summary>
		public const uint CALLBACK_TYPEMASK = 458752;
		public const byte CALLBACK_NULL = 0;
		public const uint CALLBACK_WINDOW = 65536;
		public const uint CALLBACK_TASK = 131072;
		public const uint CALLBACK_FUNCTION = 196608;
		/// <summary>
		/// Shares 131072 with CALLBACK_TASK, so the two are interchangeable in dwFlags and cannot
		/// be told apart after masking.
		/// </summary>
		public const uint CALLBACK_THREAD = 131072;
		public const uint CALLBACK_EVENT = 327680;
		/// <summary>
		/// Low option bits for PlaySound and sndPlaySound, ORed together. For example, SND_ASYNC |
		/// SND_LOOP | SND_NODEFAULT = 11 plays a looping sound without blocking and without falling
		/// back to the default sound.
		/// </summary>
		public const byte SND_SYNC = 0;
		public const byte SND_ASYNC = 1;
		public const byte SND_NODEFAULT = 2;
		public const byte SND_MEMORY = 4;
		public const byte SND_LOOP = 8;
		public const byte SND_NOSTOP = 16;
		public const ushort SND_NOWAIT = 8192;
		/// <summary>
		/// These bits choose how the sound argument is read: as a registry alias, an alias
		/// identifier, a file path or a resource. SND_ALIAS_ID = 1114112 contains the SND_ALIAS bit
		/// (65536 + 1048576), so a plain test for SND_ALIAS also matches it. SND_RESOURCE = 262148
		/// likewise carries the SND_MEMORY bit (262144 + 4).
		/// </summary>
		public const uint SND_ALIAS = 65536;
		public const uint SND_ALIAS_ID = 1114112;
		public const uint SND_FILENAME = 131072;
		public const uint SND_RESOURCE = 262148;
		public const byte SND_PURGE = 64;
		public const byte SND_APPLICATION = 128;
		/// <summary>
		/// Identifier values that select a system sound when they are used together with
		/// SND_ALIAS_ID in place of a name.
		/// </summary>
		public const byte SND_ALIAS_START = 0;
		public const ushort SND_ALIAS_SYSTEMASTERISK = 10835;
		public const ushort SND_ALIAS_SYSTEMQUESTION = 16211;
		public const ushort SND_ALIAS_SYSTEMHAND = 18515;
		public const ushort SND_ALIAS_SYSTEMEXIT = 17747;
		public const ushort SND_ALIAS_SYSTEMSTART = 21331;
		public const ushort SND_ALIAS_SYSTEMWELCOME = 22355;
		public const ushort SND_ALIAS_SYSTEMEXCLAMATION = 8531;
		public const ushort SND_ALIAS_SYSTEMDEFAULT = 17491;
		/// <summary>
		/// Wave-specific results, WAVERR_BASE plus 0 to 3. WAVERR_STILLPLAYING and
		/// WAVERR_UNPREPARED are what the unprepare and write calls return when a header is used
		/// out of order.
		/// </summary>
		public const byte WAVERR_BADFORMAT = 32;
		public const byte WAVERR_STILLPLAYING = 33;
		public const byte WAVERR_UNPREPARED = 34;
		public const byte WAVERR_SYNC = 35;
		public const byte WAVERR_LASTERROR = 35;
		/// <summary>
		/// Messages delivered to a CALLBACK_FUNCTION callback as its message argument. With
		/// CALLBACK_WINDOW they are posted as the equal MM_WOM_ and MM_WIM_ numbers instead.
		/// WOM_DONE and WIM_DATA mark the moment a header has been handed back and may be refilled
		/// or unprepared.
		/// </summary>
		public const ushort WOM_OPEN = 955;
		public const ushort WOM_CLOSE = 956;
		public const ushort WOM_DONE = 957;
		public const ushort WIM_OPEN = 958;
		public const ushort WIM_CLOSE = 959;
		public const ushort WIM_DATA = 960;
		/// <summary>
		/// uint.MaxValue (0xFFFFFFFF) used as a device ID asks winmm to choose a suitable device,
		/// instead of a fixed index from 0 to waveOutGetNumDevs() - 1.
		/// </summary>
		public const uint WAVE_MAPPER = 4294967295;
		/// <summary>
		/// Flags for the wave open functions. With WAVE_FORMAT_QUERY, winmm only checks whether the
		/// format is supported and opens nothing. The open overloads that take a plain IntPtr for
		/// the handle let a caller pass IntPtr.Zero in that case.
		/// </summary>
		public const byte WAVE_FORMAT_QUERY = 1;
		public const byte WAVE_ALLOWSYNC = 2;
		public const byte WAVE_MAPPED = 4;
		/// <summary>
		/// Bits of a wave header's flags field. WHDR_PREPARED is set by PrepareHeader, WHDR_INQUEUE
		/// is set while the driver owns the buffer, and WHDR_DONE is set when the driver returns
		/// it. BEGINLOOP and ENDLOOP mark the first and last headers of a block that
		/// waveOutBreakLoop can end.
		/// </summary>
		public const byte WHDR_DONE = 1;
		public const byte WHDR_PREPARED = 2;
		public const byte WHDR_BEGINLOOP = 4;
		public const byte WHDR_ENDLOOP = 8;
		public const byte WHDR_INQUEUE = 16;
		/// <summary>
		/// Bits of the support field in wave capabilities. Pitch, playback-rate and volume calls
		/// only succeed on devices reporting the corresponding bit, and LRVOLUME means the high
		/// word of a volume value drives the right channel separately.
		/// </summary>
		public const byte WAVECAPS_PITCH = 1;
		public const byte WAVECAPS_PLAYBACKRATE = 2;
		public const byte WAVECAPS_VOLUME = 4;
		public const byte WAVECAPS_LRVOLUME = 8;
		public const byte WAVECAPS_SYNC = 16;
		public const byte WAVECAPS_SAMPLEACCURATE = 32;
		public const byte WAVECAPS_DIRECTSOUND = 64;
		/// <summary>
		/// One bit per standard format in the formats mask of wave capabilities. Each format is
		/// tested with a bitwise AND; for example, a mask of 12 reports WAVE_FORMAT_1M16 (4) and
		/// WAVE_FORMAT_1S16 (8), and nothing else. WAVE_INVALIDFORMAT (0) means no standard format
		/// is reported.
		/// </summary>
		public const byte WAVE_INVALIDFORMAT = 0;
		public const byte WAVE_FORMAT_1M08 = 1;
		public const byte WAVE_FORMAT_1S08 = 2;
		public const byte WAVE_FORMAT_1M16 = 4;
		public const byte WAVE_FORMAT_1S16 = 8;
		public const byte WAVE_FORMAT_2M08 = 16;
		public const byte WAVE_FORMAT_2S08 = 32;
		public const byte WAVE_FORMAT_2M16 = 64;
		public const byte WAVE_FORMAT_2S16 = 128;
		public const ushort WAVE_FORMAT_4M08 = 256;
		public const ushort WAVE_FORMAT_4S08 = 512;
		public const ushort WAVE_FORMAT_4M16 = 1024;
		public const ushort WAVE_FORMAT_4S16 = 2048;
		/// <summary>
		/// Format-tag value for plain PCM in the wave format structure handed to waveInOpen and
		/// waveOutOpen.
		/// </summary>
		public const byte WAVE_FORMAT_PCM = 1;
		/// <summary>
		/// MIDI-specific results, numbered from MIDIERR_BASE (64); MIDIERR_STILLPLAYING and
		/// MIDIERR_UNPREPARED follow the same header ordering rules as their wave counterparts.
		/// </summary>
		public const byte MIDIERR_UNPREPARED = 64;
		public const byte MIDIERR_STILLPLAYING = 65;
		public const byte MIDIERR_NOMAP = 66;
		public const byte MIDIERR_NOTREADY = 67;
		public const byte MIDIERR_NODEVICE = 68;
		public const byte MIDIERR_INVALIDSETUP = 69;
		public const byte MIDIERR_BADOPENMODE = 70;
		public const byte MIDIERR_DONT_CONTINUE = 71;
		public const byte MIDIERR_LASTERROR = 69;
		/// <summary>
		/// Entry count of the patch and key arrays given to midiOutCachePatches and
		/// midiOutCacheDrumPatches. Each array holds 128 ushort entries, one per patch or key
		/// number.
		/// </summary>
		public const byte MIDIPATCHSIZE = 128;
		/// <summary>
		/// Callback message numbers for MIDI input and output handles. MIM_DATA carries a packed
		/// short message in the byte layout that midiOutShortMsg uses, and MIM_MOREDATA only
		/// arrives when the input was opened with MIDI_IO_STATUS.
		/// </summary>
		public const ushort MIM_OPEN = 961;
		public const ushort MIM_CLOSE = 962;
		public const ushort MIM_DATA = 963;
		public const ushort MIM_LONGDATA = 964;
		public const ushort MIM_ERROR = 965;
		public const ushort MIM_LONGERROR = 966;
		public const ushort MOM_OPEN = 967;
		public const ushort MOM_CLOSE = 968;
		public const ushort MOM_DONE = 969;
		public const ushort MIM_MOREDATA = 972;
		public const ushort MOM_POSITIONCB = 970;
		/// <summary>
		/// Both names hold uint.MaxValue, which as a device ID selects the MIDI mapper rather than
		/// a numbered device.
		/// </summary>
		public const uint MIDIMAPPER = 4294967295;
		public const uint MIDI_MAPPER = 4294967295;
		/// <summary>
		/// Open flag for midiInOpen that makes the driver report MIM_MOREDATA when short messages
		/// arrive faster than the callback consumes them.
		/// </summary>
		public const byte MIDI_IO_STATUS = 32;
		/// <summary>
		/// Mode values for the uFlags argument of the patch-caching calls: cache all, cache as many
		/// as fit, only query, or release the cache.
		/// </summary>
		public const byte MIDI_CACHE_ALL = 1;
		public const byte MIDI_CACHE_BESTFIT = 2;
		public const byte MIDI_CACHE_QUERY = 3;
		public const byte MIDI_UNCACHE = 4;
		/// <summary>
		/// Technology values reported in MIDI output capabilities, telling a hardware port, the
		/// different synthesizer kinds and the mapper apart.
		/// </summary>
		public const byte MOD_MIDIPORT = 1;
		public const byte MOD_SYNTH = 2;
		public const byte MOD_SQSYNTH = 3;
		public const byte MOD_FMSYNTH = 4;
		public const byte MOD_MAPPER = 5;
		/// <summary>
		/// Support bits in MIDI output capabilities. midiOutGetVolume and midiOutSetVolume work
		/// only where MIDICAPS_VOLUME is reported, and MIDICAPS_STREAM marks devices usable with
		/// midiStreamOpen.
		/// </summary>
		public const byte MIDICAPS_VOLUME = 1;
		public const byte MIDICAPS_LRVOLUME = 2;
		public const byte MIDICAPS_CACHE = 4;
		public const byte MIDICAPS_STREAM = 8;
		/// <summary>
		/// Bits of a MIDI header's flags field, parallel to the WHDR_ bits. MHDR_PREPARED is set
		/// after PrepareHeader, MHDR_INQUEUE while the driver holds the buffer and MHDR_DONE once
		/// it is returned; MHDR_ISSTRM marks headers queued with midiStreamOut.
		/// </summary>
		public const byte MHDR_DONE = 1;
		public const byte MHDR_PREPARED = 2;
		public const byte MHDR_INQUEUE = 4;
		public const byte MHDR_ISSTRM = 8;
		/// <summary>
		/// Event codes in a stream buffer place the event type in the top byte and the flags in the
		/// top two bits. For example, a tempo event is (MEVT_TEMPO &lt;&lt; 24) |
		/// microsecondsPerQuarter, and MEVT_LONGMSG &lt;&lt; 24 = 128 &lt;&lt; 24 = 2147483648,
		/// which is the MEVT_F_LONG bit.
		/// </summary>
		public const byte MEVT_F_SHORT = 0;
		public const uint MEVT_F_LONG = 2147483648;
		public const uint MEVT_F_CALLBACK = 1073741824;
		public const byte MEVT_SHORTMSG = 0;
		public const byte MEVT_TEMPO = 1;
		public const byte MEVT_NOP = 2;
		public const byte MEVT_LONGMSG = 128;
		public const byte MEVT_COMMENT = 130;
		public const byte MEVT_VERSION = 132;
		/// <summary>
		/// This value is negative. As a uint it reads as 4294967294, so it must be compared after
		/// the same sign conversion as the value it is tested against.
		/// </summary>
		public const sbyte MIDISTRM_ERROR = -2;
		/// <summary>
		/// The direction bit is ORed with the property selector in midiStreamProperty's dwProperty.
		/// For example, MIDIPROP_GET | MIDIPROP_TEMPO = 1073741826 reads the tempo, and
		/// MIDIPROP_SET | MIDIPROP_TIMEDIV = 2147483649 writes the time division.
		/// </summary>
		public const uint MIDIPROP_SET = 2147483648;
		public const uint MIDIPROP_GET = 1073741824;
		public const byte MIDIPROP_TIMEDIV = 1;
		public const byte MIDIPROP_TEMPO = 2;
		/// <summary>
		/// AUX_MAPPER is uint.MaxValue as a device ID. The technology values (CDAUDIO, AUXIN) and
		/// the support bits (VOLUME, LRVOLUME) reuse 1 and 2, because they are read from different
		/// fields of the aux capabilities.
		/// </summary>
		public const uint AUX_MAPPER = 4294967295;
		public const byte AUXCAPS_CDAUDIO = 1;
		public const byte AUXCAPS_AUXIN = 2;
		public const byte AUXCAPS_VOLUME = 1;
		public const byte AUXCAPS_LRVOLUME = 2;
		/// <summary>
		/// Character lengths of the short and long name fields in mixer line and control
		/// structures.
		/// </summary>
		public const byte MIXER_SHORT_NAME_CHARS = 16;
		public const byte MIXER_LONG_NAME_CHARS = 64;
		/// <summary>
		/// Mixer-specific results, MIXERR_BASE (1024) plus 0 to 2.
		/// </summary>
		public const ushort MIXERR_INVALLINE = 1024;
		public const ushort MIXERR_INVALCONTROL = 1025;
		public const ushort MIXERR_INVALVALUE = 1026;
		public const ushort MIXERR_LASTERROR = 1026;
		/// <summary>
		/// These values tell a mixer call what kind of thing its handle-or-ID argument is. The top
		/// bit marks a handle, so each handle form is the ID form plus 2147483648; for example,
		/// MIXER_OBJECTF_HWAVEOUT = 2147483648 + 268435456 = 2415919104.
		/// </summary>
		public const uint MIXER_OBJECTF_HANDLE = 2147483648;
		public const byte MIXER_OBJECTF_MIXER = 0;
		public const uint MIXER_OBJECTF_HMIXER = 2147483648;
		public const uint MIXER_OBJECTF_WAVEOUT = 268435456;
		public const uint MIXER_OBJECTF_HWAVEOUT = 2415919104;
		public const uint MIXER_OBJECTF_WAVEIN = 536870912;
		public const uint MIXER_OBJECTF_HWAVEIN = 2684354560;
		public const uint MIXER_OBJECTF_MIDIOUT = 805306368;
		public const uint MIXER_OBJECTF_HMIDIOUT = 2952790016;
		public const uint MIXER_OBJECTF_MIDIIN = 1073741824;
		public const uint MIXER_OBJECTF_HMIDIIN = 3221225472;
		public const uint MIXER_OBJECTF_AUX = 1342177280;
		/// <summary>
		/// Status bits in a mixer line's flags field. ACTIVE and DISCONNECTED report the line's
		/// state, and the SOURCE bit distinguishes a source line from a destination.
		/// </summary>
		public const byte MIXERLINE_LINEF_ACTIVE = 1;
		public const ushort MIXERLINE_LINEF_DISCONNECTED = 32768;
		public const uint MIXERLINE_LINEF_SOURCE = 2147483648;
		/// <summary>
		/// Destination component types run from 0 to 8 and source types from 4096 to 4106. The
		/// _FIRST and _LAST values bound each range, so, for example,
		/// MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE = SRC_FIRST + 3.
		/// </summary>
		public const byte MIXERLINE_COMPONENTTYPE_DST_FIRST = 0;
		public const byte MIXERLINE_COMPONENTTYPE_DST_UNDEFINED = 0;
		public const byte MIXERLINE_COMPONENTTYPE_DST_DIGITAL = 1;
		public const byte MIXERLINE_COMPONENTTYPE_DST_LINE = 2;
		public const byte MIXERLINE_COMPONENTTYPE_DST_MONITOR = 3;
		public const byte MIXERLINE_COMPONENTTYPE_DST_SPEAKERS = 4;
		public const byte MIXERLINE_COMPONENTTYPE_DST_HEADPHONES = 5;
		public const byte MIXERLINE_COMPONENTTYPE_DST_TELEPHONE = 6;
		public const byte MIXERLINE_COMPONENTTYPE_DST_WAVEIN = 7;
		public const byte MIXERLINE_COMPONENTTYPE_DST_VOICEIN = 8;
		public const byte MIXERLINE_COMPONENTTYPE_DST_LAST = 8;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_FIRST = 4096;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_UNDEFINED = 4096;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_DIGITAL = 4097;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_LINE = 4098;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE = 4099;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_SYNTHESIZER = 4100;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_COMPACTDISC = 4101;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_TELEPHONE = 4102;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_PCSPEAKER = 4103;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_WAVEOUT = 4104;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_AUXILIARY = 4105;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_ANALOG = 4106;
		public const ushort MIXERLINE_COMPONENTTYPE_SRC_LAST = 4106;
		/// <summary>
		/// Target types that tie a mixer line to a wave, MIDI or aux device. They are used with
		/// MIXER_GETLINEINFOF_TARGETTYPE to look up the line serving a given device.
		/// </summary>
		public const byte MIXERLINE_TARGETTYPE_UNDEFINED = 0;
		public const byte MIXERLINE_TARGETTYPE_WAVEOUT = 1;
		public const byte MIXERLINE_TARGETTYPE_WAVEIN = 2;
		public const byte MIXERLINE_TARGETTYPE_MIDIOUT = 3;
		public const byte MIXERLINE_TARGETTYPE_MIDIIN = 4;
		public const byte MIXERLINE_TARGETTYPE_AUX = 5;
		/// <summary>
		/// Query selectors for mixerGetLineInfo. They share fdwInfo with the MIXER_OBJECTF_ bits
		/// and are recovered with the mask; for example, (MIXER_OBJECTF_HMIXER |
		/// MIXER_GETLINEINFOF_COMPONENTTYPE) = 2147483651, and &amp; 15 gives 3.
		/// </summary>
		public const byte MIXER_GETLINEINFOF_DESTINATION = 0;
		public const byte MIXER_GETLINEINFOF_SOURCE = 1;
		public const byte MIXER_GETLINEINFOF_LINEID = 2;
		public const byte MIXER_GETLINEINFOF_COMPONENTTYPE = 3;
		public const byte MIXER_GETLINEINFOF_TARGETTYPE = 4;
		public const byte MIXER_GETLINEINFOF_QUERYMASK = 15;
		/// <summary>
		/// Control flags. UNIFORM means one value applies to all channels, MULTIPLE means the
		/// control has several items (as a mux does), and DISABLED marks a control that cannot
		/// currently be used.
		/// </summary>
		public const byte MIXERCONTROL_CONTROLF_UNIFORM = 1;
		public const byte MIXERCONTROL_CONTROLF_MULTIPLE = 2;
		public const uint MIXERCONTROL_CONTROLF_DISABLED = 2147483648;
		/// <summary>
		/// A control type splits into the class in the top four bits (CLASS_MASK), the subclass in
		/// the next four (SUBCLASS_MASK) and the units in bits 16 to 23 (UNITS_MASK). The low word
		/// numbers the concrete type within that combination.
		/// </summary>
		public const uint MIXERCONTROL_CT_CLASS_MASK = 4026531840;
		public const byte MIXERCONTROL_CT_CLASS_CUSTOM = 0;
		public const uint MIXERCONTROL_CT_CLASS_METER = 268435456;
		public const uint MIXERCONTROL_CT_CLASS_SWITCH = 536870912;
		public const uint MIXERCONTROL_CT_CLASS_NUMBER = 805306368;
		public const uint MIXERCONTROL_CT_CLASS_SLIDER = 1073741824;
		public const uint MIXERCONTROL_CT_CLASS_FADER = 1342177280;
		public const uint MIXERCONTROL_CT_CLASS_TIME = 1610612736;
		public const uint MIXERCONTROL_CT_CLASS_LIST = 1879048192;
		public const uint MIXERCONTROL_CT_SUBCLASS_MASK = 251658240;
		public const byte MIXERCONTROL_CT_SC_SWITCH_BOOLEAN = 0;
		public const uint MIXERCONTROL_CT_SC_SWITCH_BUTTON = 16777216;
		public const byte MIXERCONTROL_CT_SC_METER_POLLED = 0;
		public const byte MIXERCONTROL_CT_SC_TIME_MICROSECS = 0;
		public const uint MIXERCONTROL_CT_SC_TIME_MILLISECS = 16777216;
		public const byte MIXERCONTROL_CT_SC_LIST_SINGLE = 0;
		public const uint MIXERCONTROL_CT_SC_LIST_MULTIPLE = 16777216;
		public const uint MIXERCONTROL_CT_UNITS_MASK = 16711680;
		public const byte MIXERCONTROL_CT_UNITS_CUSTOM = 0;
		public const uint MIXERCONTROL_CT_UNITS_BOOLEAN = 65536;
		public const uint MIXERCONTROL_CT_UNITS_SIGNED = 131072;
		public const uint MIXERCONTROL_CT_UNITS_UNSIGNED = 196608;
		public const uint MIXERCONTROL_CT_UNITS_DECIBELS = 262144;
		public const uint MIXERCONTROL_CT_UNITS_PERCENT = 327680;
		/// <summary>
		/// Each concrete type is class + units + index. For example,
		/// MIXERCONTROL_CONTROLTYPE_VOLUME = CLASS_FADER 1342177280 + UNITS_UNSIGNED 196608 + 1 =
		/// 1342373889, and MUTE = CLASS_SWITCH 536870912 + UNITS_BOOLEAN 65536 + 2 = 536936450.
		/// </summary>
		public const byte MIXERCONTROL_CONTROLTYPE_CUSTOM = 0;
		public const uint MIXERCONTROL_CONTROLTYPE_BOOLEANMETER = 268500992;
		public const uint MIXERCONTROL_CONTROLTYPE_SIGNEDMETER = 268566528;
		public const uint MIXERCONTROL_CONTROLTYPE_PEAKMETER = 268566529;
		public const uint MIXERCONTROL_CONTROLTYPE_UNSIGNEDMETER = 268632064;
		public const uint MIXERCONTROL_CONTROLTYPE_BOOLEAN = 536936448;
		public const uint MIXERCONTROL_CONTROLTYPE_ONOFF = 536936449;
		public const uint MIXERCONTROL_CONTROLTYPE_MUTE = 536936450;
		public const uint MIXERCONTROL_CONTROLTYPE_MONO = 536936451;
		public const uint MIXERCONTROL_CONTROLTYPE_LOUDNESS = 536936452;
		public const uint MIXERCONTROL_CONTROLTYPE_STEREOENH = 536936453;
		public const uint MIXERCONTROL_CONTROLTYPE_BUTTON = 553713664;
		public const uint MIXERCONTROL_CONTROLTYPE_DECIBELS = 805568512;
		public const uint MIXERCONTROL_CONTROLTYPE_SIGNED = 805437440;
		public const uint MIXERCONTROL_CONTROLTYPE_UNSIGNED = 805502976;
		public const uint MIXERCONTROL_CONTROLTYPE_PERCENT = 805634048;
		public const uint MIXERCONTROL_CONTROLTYPE_SLIDER = 1073872896;
		public const uint MIXERCONTROL_CONTROLTYPE_PAN = 1073872897;
		public const uint MIXERCONTROL_CONTROLTYPE_QSOUNDPAN = 1073872898;
		public const uint MIXERCONTROL_CONTROLTYPE_FADER = 1342373888;
		public const uint MIXERCONTROL_CONTROLTYPE_VOLUME = 1342373889;
		public const uint MIXERCONTROL_CONTROLTYPE_BASS = 1342373890;
		public const uint MIXERCONTROL_CONTROLTYPE_TREBLE = 1342373891;
		public const uint MIXERCONTROL_CONTROLTYPE_EQUALIZER = 1342373892;
		public const uint MIXERCONTROL_CONTROLTYPE_SINGLESELECT = 1879113728;
		public const uint MIXERCONTROL_CONTROLTYPE_MUX = 1879113729;
		public const uint MIXERCONTROL_CONTROLTYPE_MULTIPLESELECT = 1895890944;
		public const uint MIXERCONTROL_CONTROLTYPE_MIXER = 1895890945;
		public const uint MIXERCONTROL_CONTROLTYPE_MICROTIME = 1610809344;
		public const uint MIXERCONTROL_CONTROLTYPE_MILLITIME = 1627586560;
		/// <summary>
		/// Selectors for mixerGetLineControls: all controls of a line, one control by its ID, or
		/// one by its type. They sit in the low four bits of fdwControls beside the MIXER_OBJECTF_
		/// bits.
		/// </summary>
		public const byte MIXER_GETLINECONTROLSF_ALL = 0;
		public const byte MIXER_GETLINECONTROLSF_ONEBYID = 1;
		public const byte MIXER_GETLINECONTROLSF_ONEBYTYPE = 2;
		public const byte MIXER_GETLINECONTROLSF_QUERYMASK = 15;
		/// <summary>
		/// Selectors for getting and setting control details. GET with LISTTEXT fetches item names
		/// for multiple-item controls, while VALUE reads or writes the values themselves.
		/// </summary>
		public const byte MIXER_GETCONTROLDETAILSF_VALUE = 0;
		public const byte MIXER_GETCONTROLDETAILSF_LISTTEXT = 1;
		public const byte MIXER_GETCONTROLDETAILSF_QUERYMASK = 15;
		public const byte MIXER_SETCONTROLDETAILSF_VALUE = 0;
		public const byte MIXER_SETCONTROLDETAILSF_CUSTOM = 1;
		public const byte MIXER_SETCONTROLDETAILSF_QUERYMASK = 15;
		/// <summary>
		/// Timer results: 0 for success, and TIMERR_NOCANDO (96 + 1) when a period or delay is
		/// outside the range reported by timeGetDevCaps.
		/// </summary>
		public const byte TIMERR_NOERROR = 0;
		public const byte TIMERR_NOCANDO = 97;
		public const byte TIMERR_STRUCT = 129;
		/// <summary>
		/// uFlags for timeSetEvent combine one repeat mode with one callback kind. For example,
		/// TIME_PERIODIC | TIME_CALLBACK_FUNCTION = 1 repeats the callback until timeKillEvent,
		/// while TIME_ONESHOT fires once.
		/// </summary>
		public const byte TIME_ONESHOT = 0;
		public const byte TIME_PERIODIC = 1;
		public const byte TIME_CALLBACK_FUNCTION = 0;
		public const byte TIME_CALLBACK_EVENT_SET = 16;
		public const byte TIME_CALLBACK_EVENT_PULSE = 32;
		/// <summary>
		/// Joystick results, numbered from JOYERR_BASE (160). JOYERR_UNPLUGGED is how the position
		/// calls report a device that is not connected.
		/// </summary>
		public const byte JOYERR_NOERROR = 0;
		public const byte JOYERR_PARMS = 165;
		public const byte JOYERR_NOCANDO = 166;
		public const byte JOYERR_UNPLUGGED = 167;
		/// <summary>
		/// Button bits of the legacy position structure; the CHG bits shift each button into the
		/// second byte to flag a change in the capture messages.
		/// </summary>
		public const byte JOY_BUTTON1 = 1;
		public const byte JOY_BUTTON2 = 2;
		public const byte JOY_BUTTON3 = 4;
		public const byte JOY_BUTTON4 = 8;
		public const ushort JOY_BUTTON1CHG = 256;
		public const ushort JOY_BUTTON2CHG = 512;
		public const ushort JOY_BUTTON3CHG = 1024;
		public const ushort JOY_BUTTON4CHG = 2048;
		public const byte JOY_BUTTON5 = 16;
		public const byte JOY_BUTTON6 = 32;
		public const byte JOY_BUTTON7 = 64;
		public const byte JOY_BUTTON8 = 128;
		/// <summary>
		/// Buttons 9 and above reuse the numbers of the CHG flags (JOY_BUTTON9 = JOY_BUTTON1CHG =
		/// 256). Which meaning applies depends on the field or message the value came from.
		/// </summary>
		public const ushort JOY_BUTTON9 = 256;
		public const ushort JOY_BUTTON10 = 512;
		public const ushort JOY_BUTTON11 = 1024;
		public const ushort JOY_BUTTON12 = 2048;
		public const ushort JOY_BUTTON13 = 4096;
		public const ushort JOY_BUTTON14 = 8192;
		public const ushort JOY_BUTTON15 = 16384;
		public const ushort JOY_BUTTON16 = 32768;
		public const uint JOY_BUTTON17 = 65536;
		public const uint JOY_BUTTON18 = 131072;
		public const uint JOY_BUTTON19 = 262144;
		public const uint JOY_BUTTON20 = 524288;
		public const uint JOY_BUTTON21 = 1048576;
		public const uint JOY_BUTTON22 = 2097152;
		public const uint JOY_BUTTON23 = 4194304;
		public const uint JOY_BUTTON24 = 8388608;
		public const uint JOY_BUTTON25 = 16777216;
		public const uint JOY_BUTTON26 = 33554432;
		public const uint JOY_BUTTON27 = 67108864;
		public const uint JOY_BUTTON28 = 134217728;
		public const uint JOY_BUTTON29 = 268435456;
		public const uint JOY_BUTTON30 = 536870912;
		public const uint JOY_BUTTON31 = 1073741824;
		public const uint JOY_BUTTON32 = 2147483648;
		/// <summary>
		/// Point-of-view angles are given in hundredths of a degree, so JOY_POVRIGHT = 9000 is
		/// 90.00 degrees and JOY_POVBACKWARD = 18000 is 180.00 degrees.
		/// </summary>
		public const sbyte JOY_POVCENTERED = -1;
		public const byte JOY_POVFORWARD = 0;
		public const ushort JOY_POVRIGHT = 9000;
		public const ushort JOY_POVBACKWARD = 18000;
		public const ushort JOY_POVLEFT = 27000;
		/// <summary>
		/// Request bits for the flags field that joyGetPosEx reads before filling its structure.
		/// JOY_RETURNALL = 255 is the sum of the first eight bits (1 + 2 + ... + 128), and the
		/// raw-data, POV-continuous, centered and deadzone options lie above it and are added
		/// separately.
		/// </summary>
		public const byte JOY_RETURNX = 1;
		public const byte JOY_RETURNY = 2;
		public const byte JOY_RETURNZ = 4;
		public const byte JOY_RETURNR = 8;
		public const byte JOY_RETURNU = 16;
		public const byte JOY_RETURNV = 32;
		public const byte JOY_RETURNPOV = 64;
		public const byte JOY_RETURNBUTTONS = 128;
		public const ushort JOY_RETURNRAWDATA = 256;
		public const ushort JOY_RETURNPOVCTS = 512;
		public const ushort JOY_RETURNCENTERED = 1024;
		public const ushort JOY_USEDEADZONE = 2048;
		public const byte JOY_RETURNALL = 255;
		/// <summary>
		/// Calibration-read options for the same flags field, each a single bit from bit 16 upward,
		/// so they can be combined with the JOY_RETURN bits.
		/// </summary>
		public const uint JOY_CAL_READALWAYS = 65536;
		public const uint JOY_CAL_READXYONLY = 131072;
		public const uint JOY_CAL_READ3 = 262144;
		public const uint JOY_CAL_READ4 = 524288;
		public const uint JOY_CAL_READXONLY = 1048576;
		public const uint JOY_CAL_READYONLY = 2097152;
		public const uint JOY_CAL_READ5 = 4194304;
		public const uint JOY_CAL_READ6 = 8388608;
		public const uint JOY_CAL_READZONLY = 16777216;
		public const uint JOY_CAL_READRONLY = 33554432;
		public const uint JOY_CAL_READUONLY = 67108864;
		public const uint JOY_CAL_READVONLY = 134217728;
		/// <summary>
		/// Zero-based joystick IDs for the position, threshold and capture calls; valid IDs run
		/// below joyGetNumDevs().
		/// </summary>
		public const byte JOYSTICKID1 = 0;
		public const byte JOYSTICKID2 = 1;
		/// <summary>
		/// Capability bits describing which extra axes and which point-of-view style a joystick
		/// reports.
		/// </summary>
		public const byte JOYCAPS_HASZ = 1;
		public const byte JOYCAPS_HASR = 2;
		public const byte JOYCAPS_HASU = 4;
		public const byte JOYCAPS_HASV = 8;
		public const byte JOYCAPS_HASPOV = 16;
		public const byte JOYCAPS_POV4DIR = 32;
		public const byte JOYCAPS_POVCTS = 64;
		/// <summary>
		/// mmio results are numbered from MMIOERR_BASE (256), the same base as MCIERR_BASE. The
		/// same number therefore means different things by family: 257 is MMIOERR_FILENOTFOUND from
		/// mmio calls and MCIERR_INVALID_DEVICE_ID from MCI calls.
		/// </summary>
		public const ushort MMIOERR_BASE = 256;
		public const ushort MMIOERR_FILENOTFOUND = 257;
		public const ushort MMIOERR_OUTOFMEMORY = 258;
		public const ushort MMIOERR_CANNOTOPEN = 259;
		public const ushort MMIOERR_CANNOTCLOSE = 260;
		public const ushort MMIOERR_CANNOTREAD = 261;
		public const ushort MMIOERR_CANNOTWRITE = 262;
		public const ushort MMIOERR_CANNOTSEEK = 263;
		public const ushort MMIOERR_CANNOTEXPAND = 264;
		public const ushort MMIOERR_CHUNKNOTFOUND = 265;
		public const ushort MMIOERR_UNBUFFERED = 266;
		public const ushort MMIOERR_PATHNOTFOUND = 267;
		public const ushort MMIOERR_ACCESSDENIED = 268;
		public const ushort MMIOERR_SHARINGVIOLATION = 269;
		public const ushort MMIOERR_NETWORKERROR = 270;
		public const ushort MMIOERR_TOOMANYOPENFILES = 271;
		public const ushort MMIOERR_INVALIDFILE = 272;
		/// <summary>
		/// Separator between a compound-file name and an element name inside an mmioOpen file name.
		/// </summary>
		public const char CFSEPCHAR = '+';
		/// <summary>
		/// mmioOpen flags keep the access mode in the low two bits (mask MMIO_RWMODE) and the
		/// sharing mode in bits 4 to 6 (mask MMIO_SHAREMODE). For example, MMIO_READWRITE |
		/// MMIO_DENYWRITE = 34; 34 &amp; 3 = 2 gives the access mode and 34 &amp; 112 = 32 gives
		/// the sharing mode.
		/// </summary>
		public const byte MMIO_RWMODE = 3;
		public const byte MMIO_SHAREMODE = 112;
		public const ushort MMIO_CREATE = 4096;
		public const ushort MMIO_PARSE = 256;
		public const ushort MMIO_DELETE = 512;
		public const ushort MMIO_EXIST = 16384;
		public const uint MMIO_ALLOCBUF = 65536;
		public const uint MMIO_GETTEMP = 131072;
		public const uint MMIO_DIRTY = 268435456;
		public const byte MMIO_READ = 0;
		public const byte MMIO_WRITE = 1;
		public const byte MMIO_READWRITE = 2;
		public const byte MMIO_COMPAT = 0;
		public const byte MMIO_EXCLUSIVE = 16;
		public const byte MMIO_DENYWRITE = 32;
		public const byte MMIO_DENYREAD = 48;
		public const byte MMIO_DENYNONE = 64;
		/// <summary>
		/// These three names all equal 16, as do MMIO_EXCLUSIVE and MMIO_FINDCHUNK. The meaning is
		/// fixed by which function receives the flag, not by the number.
		/// </summary>
		public const byte MMIO_FHOPEN = 16;
		public const byte MMIO_EMPTYBUF = 16;
		public const byte MMIO_TOUPPER = 16;
		/// <summary>
		/// Flags for mmioInstallIOProc: install, remove or find a procedure, make it global, or
		/// mark it as taking Unicode names.
		/// </summary>
		public const uint MMIO_INSTALLPROC = 65536;
		public const uint MMIO_GLOBALPROC = 268435456;
		public const uint MMIO_REMOVEPROC = 131072;
		public const uint MMIO_UNICODEPROC = 16777216;
		public const uint MMIO_FINDPROC = 262144;
		/// <summary>
		/// Flags for mmioDescend (find a chunk, a RIFF chunk or a LIST chunk) and for
		/// mmioCreateChunk (create a RIFF or LIST chunk). The FIND and CREATE variants share 32 and
		/// 64 because each goes to a different function.
		/// </summary>
		public const byte MMIO_FINDCHUNK = 16;
		public const byte MMIO_FINDRIFF = 32;
		public const byte MMIO_FINDLIST = 64;
		public const byte MMIO_CREATERIFF = 32;
		public const byte MMIO_CREATELIST = 64;
		/// <summary>
		/// Message numbers an installed I/O procedure receives through mmioSendMessage and mmio's
		/// own calls; custom messages start at MMIOM_USER.
		/// </summary>
		public const byte MMIOM_READ = 0;
		public const byte MMIOM_WRITE = 1;
		public const byte MMIOM_SEEK = 2;
		public const byte MMIOM_OPEN = 3;
		public const byte MMIOM_CLOSE = 4;
		public const byte MMIOM_WRITEFLUSH = 5;
		public const byte MMIOM_RENAME = 6;
		public const ushort MMIOM_USER = 32768;
		/// <summary>
		/// Packed four-character chunk codes that mmioDescend and mmioCreateChunk compare against a
		/// chunk's ID or form type, and that mmioInstallIOProc takes to name a storage system.
		/// </summary>
		public const uint FOURCC_RIFF = 1179011410;
		public const uint FOURCC_LIST = 1414744396;
		public const uint FOURCC_DOS = 542322500;
		public const uint FOURCC_MEM = 541934925;
		/// <summary>
		/// Origins for mmioSeek's iOrigin: from the start, from the current position, or from the
		/// end.
		/// </summary>
		public const byte SEEK_SET = 0;
		public const byte SEEK_CUR = 1;
		public const byte SEEK_END = 2;
		/// <summary>
		/// Buffer size mmio uses when asked to allocate its own buffer with MMIO_ALLOCBUF and no
		/// size is given.
		/// </summary>
		public const ushort MMIO_DEFAULTBUFFER = 8192;
		/// <summary>
		/// MCI results are MCIERR_BASE plus an offset, for example MCIERR_UNRECOGNIZED_COMMAND =
		/// 256 + 5 = 261. mciSendString and mciSendCommand return these, and mciGetErrorString
		/// turns them into text.
		/// </summary>
		public const ushort MCIERR_INVALID_DEVICE_ID = 257;
		public const ushort MCIERR_UNRECOGNIZED_KEYWORD = 259;
		public const ushort MCIERR_UNRECOGNIZED_COMMAND = 261;
		public const ushort MCIERR_HARDWARE = 262;
		public const ushort MCIERR_INVALID_DEVICE_NAME = 263;
		public const ushort MCIERR_OUT_OF_MEMORY = 264;
		public const ushort MCIERR_DEVICE_OPEN = 265;
		public const ushort MCIERR_CANNOT_LOAD_DRIVER = 266;
		public const ushort MCIERR_MISSING_COMMAND_STRING = 267;
		public const ushort MCIERR_PARAM_OVERFLOW = 268;
		public const ushort MCIERR_MISSING_STRING_ARGUMENT = 269;
		public const ushort MCIERR_BAD_INTEGER = 270;
		public const ushort MCIERR_PARSER_INTERNAL = 271;
		public const ushort MCIERR_DRIVER_INTERNAL = 272;
		public const ushort MCIERR_MISSING_PARAMETER = 273;
		public const ushort MCIERR_UNSUPPORTED_FUNCTION = 274;
		public const ushort MCIERR_FILE_NOT_FOUND = 275;
		public const ushort MCIERR_DEVICE_NOT_READY = 276;
		public const ushort MCIERR_INTERNAL = 277;
		public const ushort MCIERR_DRIVER = 278;
		public const ushort MCIERR_CANNOT_USE_ALL = 279;
		public const ushort MCIERR_MULTIPLE = 280;
		public const ushort MCIERR_EXTENSION_NOT_FOUND = 281;
		public const ushort MCIERR_OUTOFRANGE = 282;
		public const ushort MCIERR_FLAGS_NOT_COMPATIBLE = 284;
		public const ushort MCIERR_FILE_NOT_SAVED = 286;
		public const ushort MCIERR_DEVICE_TYPE_REQUIRED = 287;
		public const ushort MCIERR_DEVICE_LOCKED = 288;
		public const ushort MCIERR_DUPLICATE_ALIAS = 289;
		public const ushort MCIERR_BAD_CONSTANT = 290;
		public const ushort MCIERR_MUST_USE_SHAREABLE = 291;
		public const ushort MCIERR_MISSING_DEVICE_NAME = 292;
		public const ushort MCIERR_BAD_TIME_FORMAT = 293;
		public const ushort MCIERR_NO_CLOSING_QUOTE = 294;
		public const ushort MCIERR_DUPLICATE_FLAGS = 295;
		public const ushort MCIERR_INVALID_FILE = 296;
		public const ushort MCIERR_NULL_PARAMETER_BLOCK = 297;
		public const ushort MCIERR_UNNAMED_RESOURCE = 298;
		public const ushort MCIERR_NEW_REQUIRES_ALIAS = 299;
		public const ushort MCIERR_NOTIFY_ON_AUTO_OPEN = 300;
		public const ushort MCIERR_NO_ELEMENT_ALLOWED = 301;
		public const ushort MCIERR_NONAPPLICABLE_FUNCTION = 302;
		public const ushort MCIERR_ILLEGAL_FOR_AUTO_OPEN = 303;
		public const ushort MCIERR_FILENAME_REQUIRED = 304;
		public const ushort MCIERR_EXTRA_CHARACTERS = 305;
		public const ushort MCIERR_DEVICE_NOT_INSTALLED = 306;
		public const ushort MCIERR_GET_CD = 307;
		public const ushort MCIERR_SET_CD = 308;
		public const ushort MCIERR_SET_DRIVE = 309;
		public const ushort MCIERR_DEVICE_LENGTH = 310;
		public const ushort MCIERR_DEVICE_ORD_LENGTH = 311;
		public const ushort MCIERR_NO_INTEGER = 312;
		public const ushort MCIERR_WAVE_OUTPUTSINUSE = 320;
		public const ushort MCIERR_WAVE_SETOUTPUTINUSE = 321;
		public const ushort MCIERR_WAVE_INPUTSINUSE = 322;
		public const ushort MCIERR_WAVE_SETINPUTINUSE = 323;
		public const ushort MCIERR_WAVE_OUTPUTUNSPECIFIED = 324;
		public const ushort MCIERR_WAVE_INPUTUNSPECIFIED = 325;
		public const ushort MCIERR_WAVE_OUTPUTSUNSUITABLE = 326;
		public const ushort MCIERR_WAVE_SETOUTPUTUNSUITABLE = 327;
		public const ushort MCIERR_WAVE_INPUTSUNSUITABLE = 328;
		public const ushort MCIERR_WAVE_SETINPUTUNSUITABLE = 329;
		public const ushort MCIERR_SEQ_DIV_INCOMPATIBLE = 336;
		public const ushort MCIERR_SEQ_PORT_INUSE = 337;
		public const ushort MCIERR_SEQ_PORT_NONEXISTENT = 338;
		public const ushort MCIERR_SEQ_PORT_MAPNODEVICE = 339;
		public const ushort MCIERR_SEQ_PORT_MISCERROR = 340;
		public const ushort MCIERR_SEQ_TIMER = 341;
		public const ushort MCIERR_SEQ_PORTUNSPECIFIED = 342;
		public const ushort MCIERR_SEQ_NOMIDIPRESENT = 343;
		public const ushort MCIERR_NO_WINDOW = 346;
		public const ushort MCIERR_CREATEWINDOW = 347;
		public const ushort MCIERR_FILE_READ = 348;
		public const ushort MCIERR_FILE_WRITE = 349;
		public const ushort MCIERR_NO_IDENTITY = 350;
		/// <summary>
		/// Drivers number their own MCI errors from here, which is MCIERR_BASE + 256.
		/// </summary>
		public const ushort MCIERR_CUSTOM_DRIVER_BASE = 512;
		/// <summary>
		/// Command message numbers for mciSendCommand's uMessage. Each lies inside DRV_MCI_FIRST to
		/// DRV_MCI_LAST, for example MCI_PLAY = 2048 + 6 = 2054.
		/// </summary>
		public const ushort MCI_OPEN = 2051;
		public const ushort MCI_CLOSE = 2052;
		public const ushort MCI_ESCAPE = 2053;
		public const ushort MCI_PLAY = 2054;
		public const ushort MCI_SEEK = 2055;
		public const ushort MCI_STOP = 2056;
		public const ushort MCI_PAUSE = 2057;
		public const ushort MCI_INFO = 2058;
		public const ushort MCI_GETDEVCAPS = 2059;
		public const ushort MCI_SPIN = 2060;
		public const ushort MCI_SET = 2061;
		public const ushort MCI_STEP = 2062;
		public const ushort MCI_RECORD = 2063;
		public const ushort MCI_SYSINFO = 2064;
		public const ushort MCI_BREAK = 2065;
		public const ushort MCI_SOUND = 2066;
		public const ushort MCI_SAVE = 2067;
		public const ushort MCI_STATUS = 2068;
		public const ushort MCI_CUE = 2096;
		public const ushort MCI_REALIZE = 2112;
		public const ushort MCI_WINDOW = 2113;
		public const ushort MCI_PUT = 2114;
		public const ushort MCI_WHERE = 2115;
		public const ushort MCI_FREEZE = 2116;
		public const ushort MCI_UNFREEZE = 2117;
		public const ushort MCI_LOAD = 2128;
		public const ushort MCI_CUT = 2129;
		public const ushort MCI_COPY = 2130;
		public const ushort MCI_PASTE = 2131;
		public const ushort MCI_UPDATE = 2132;
		public const ushort MCI_RESUME = 2133;
		public const ushort MCI_DELETE = 2134;
		/// <summary>
		/// Application-defined MCI messages start at 3072, which is DRV_MCI_FIRST + 1024, and the
		/// command range ends at 4095.
		/// </summary>
		public const ushort MCI_USER_MESSAGES = 3072;
		public const ushort MCI_LAST = 4095;
		/// <summary>
		/// uint.MaxValue as an MCI device ID addresses every open device of the calling task at
		/// once, for example to close them all.
		/// </summary>
		public const uint MCI_ALL_DEVICE_ID = 4294967295;
		/// <summary>
		/// Device type codes, MCI_STRING_OFFSET + 1 through + 11. FIRST and LAST bound the built-in
		/// range (513 to 523), and custom types start at 1000.
		/// </summary>
		public const ushort MCI_DEVTYPE_VCR = 513;
		public const ushort MCI_DEVTYPE_VIDEODISC = 514;
		public const ushort MCI_DEVTYPE_OVERLAY = 515;
		public const ushort MCI_DEVTYPE_CD_AUDIO = 516;
		public const ushort MCI_DEVTYPE_DAT = 517;
		public const ushort MCI_DEVTYPE_SCANNER = 518;
		public const ushort MCI_DEVTYPE_ANIMATION = 519;
		public const ushort MCI_DEVTYPE_DIGITAL_VIDEO = 520;
		public const ushort MCI_DEVTYPE_OTHER = 521;
		public const ushort MCI_DEVTYPE_WAVEFORM_AUDIO = 522;
		public const ushort MCI_DEVTYPE_SEQUENCER = 523;
		public const ushort MCI_DEVTYPE_FIRST = 513;
		public const ushort MCI_DEVTYPE_LAST = 523;
		public const ushort MCI_DEVTYPE_FIRST_USER = 1000;
		/// <summary>
		/// Mode values returned for a status query on MCI_STATUS_MODE, MCI_STRING_OFFSET + 12
		/// through + 18.
		/// </summary>
		public const ushort MCI_MODE_NOT_READY = 524;
		public const ushort MCI_MODE_STOP = 525;
		public const ushort MCI_MODE_PLAY = 526;
		public const ushort MCI_MODE_RECORD = 527;
		public const ushort MCI_MODE_SEEK = 528;
		public const ushort MCI_MODE_PAUSE = 529;
		public const ushort MCI_MODE_OPEN = 530;
		/// <summary>
		/// Time formats selected with MCI_SET_TIME_FORMAT. Positions then come back in that unit;
		/// the MSF, TMSF and HMS values are packed integers that the mci_ helpers at the end of the
		/// class decode.
		/// </summary>
		public const byte MCI_FORMAT_MILLISECONDS = 0;
		public const byte MCI_FORMAT_HMS = 1;
		public const byte MCI_FORMAT_MSF = 2;
		public const byte MCI_FORMAT_FRAMES = 3;
		public const byte MCI_FORMAT_SMPTE_24 = 4;
		public const byte MCI_FORMAT_SMPTE_25 = 5;
		public const byte MCI_FORMAT_SMPTE_30 = 6;
		public const byte MCI_FORMAT_SMPTE_30DROP = 7;
		public const byte MCI_FORMAT_BYTES = 8;
		public const byte MCI_FORMAT_SAMPLES = 9;
		public const byte MCI_FORMAT_TMSF = 10;
		/// <summary>
		/// Results in the wParam of MM_MCINOTIFY. SUPERSEDED and ABORTED report that a later
		/// command replaced or cancelled the one that asked for notification.
		/// </summary>
		public const byte MCI_NOTIFY_SUCCESSFUL = 1;
		public const byte MCI_NOTIFY_SUPERSEDED = 2;
		public const byte MCI_NOTIFY_ABORTED = 4;
		public const byte MCI_NOTIFY_FAILURE = 8;
		/// <summary>
		/// These low bits of dwParam1 apply to most commands: MCI_NOTIFY asks for MM_MCINOTIFY,
		/// MCI_WAIT blocks until completion, and FROM, TO and TRACK say which fields of the
		/// parameter block are valid.
		/// </summary>
		public const byte MCI_NOTIFY = 1;
		public const byte MCI_WAIT = 2;
		public const byte MCI_FROM = 4;
		public const byte MCI_TO = 8;
		public const byte MCI_TRACK = 16;
		/// <summary>
		/// Command-specific flags start at 256 and are reused across commands (MCI_OPEN_SHAREABLE,
		/// MCI_SEEK_TO_START and MCI_STATUS_ITEM are all 256), so a flag's meaning depends on
		/// uMessage. For example, MCI_OPEN_TYPE | MCI_OPEN_ELEMENT | MCI_WAIT = 8192 + 512 + 2 =
		/// 8706.
		/// </summary>
		public const ushort MCI_OPEN_SHAREABLE = 256;
		public const ushort MCI_OPEN_ELEMENT = 512;
		public const ushort MCI_OPEN_ALIAS = 1024;
		public const ushort MCI_OPEN_ELEMENT_ID = 2048;
		public const ushort MCI_OPEN_TYPE_ID = 4096;
		public const ushort MCI_OPEN_TYPE = 8192;
		public const ushort MCI_SEEK_TO_START = 256;
		public const ushort MCI_SEEK_TO_END = 512;
		public const ushort MCI_STATUS_ITEM = 256;
		public const ushort MCI_STATUS_START = 512;
		/// <summary>
		/// Item codes written into a status block's item field, sent with MCI_STATUS_ITEM set in
		/// dwParam1; the answer comes back in the block's return field.
		/// </summary>
		public const byte MCI_STATUS_LENGTH = 1;
		public const byte MCI_STATUS_POSITION = 2;
		public const byte MCI_STATUS_NUMBER_OF_TRACKS = 3;
		public const byte MCI_STATUS_MODE = 4;
		public const byte MCI_STATUS_MEDIA_PRESENT = 5;
		public const byte MCI_STATUS_TIME_FORMAT = 6;
		public const byte MCI_STATUS_READY = 7;
		public const byte MCI_STATUS_CURRENT_TRACK = 8;
		/// <summary>
		/// Flags for MCI_INFO, each asking for one piece of descriptive text from the device.
		/// </summary>
		public const ushort MCI_INFO_PRODUCT = 256;
		public const ushort MCI_INFO_FILE = 512;
		public const ushort MCI_INFO_MEDIA_UPC = 1024;
		public const ushort MCI_INFO_MEDIA_IDENTITY = 2048;
		public const ushort MCI_INFO_NAME = 4096;
		public const ushort MCI_INFO_COPYRIGHT = 8192;
		/// <summary>
		/// Capability items for MCI_GETDEVCAPS, used with MCI_GETDEVCAPS_ITEM like status items.
		/// </summary>
		public const ushort MCI_GETDEVCAPS_ITEM = 256;
		public const byte MCI_GETDEVCAPS_CAN_RECORD = 1;
		public const byte MCI_GETDEVCAPS_HAS_AUDIO = 2;
		public const byte MCI_GETDEVCAPS_HAS_VIDEO = 3;
		public const byte MCI_GETDEVCAPS_DEVICE_TYPE = 4;
		public const byte MCI_GETDEVCAPS_USES_FILES = 5;
		public const byte MCI_GETDEVCAPS_COMPOUND_DEVICE = 6;
		public const byte MCI_GETDEVCAPS_CAN_EJECT = 7;
		public const byte MCI_GETDEVCAPS_CAN_PLAY = 8;
		public const byte MCI_GETDEVCAPS_CAN_SAVE = 9;
		/// <summary>
		/// MCI_SYSINFO flags: count devices, list open ones, get a device name, or get the
		/// installed name.
		/// </summary>
		public const ushort MCI_SYSINFO_QUANTITY = 256;
		public const ushort MCI_SYSINFO_OPEN = 512;
		public const ushort MCI_SYSINFO_NAME = 1024;
		public const ushort MCI_SYSINFO_INSTALLNAME = 2048;
		/// <summary>
		/// MCI_SET flags. ON and OFF qualify AUDIO or VIDEO, and the MCI_SET_AUDIO_ values choose
		/// which channel the audio setting affects.
		/// </summary>
		public const ushort MCI_SET_DOOR_OPEN = 256;
		public const ushort MCI_SET_DOOR_CLOSED = 512;
		public const ushort MCI_SET_TIME_FORMAT = 1024;
		public const ushort MCI_SET_AUDIO = 2048;
		public const ushort MCI_SET_VIDEO = 4096;
		public const ushort MCI_SET_ON = 8192;
		public const ushort MCI_SET_OFF = 16384;
		public const byte MCI_SET_AUDIO_ALL = 0;
		public const byte MCI_SET_AUDIO_LEFT = 1;
		public const byte MCI_SET_AUDIO_RIGHT = 2;
		/// <summary>
		/// Flags for MCI_BREAK, MCI_RECORD, MCI_SOUND, MCI_SAVE and MCI_LOAD. All reuse 256 and
		/// 512, which is safe because each goes with its own command.
		/// </summary>
		public const ushort MCI_BREAK_KEY = 256;
		public const ushort MCI_BREAK_HWND = 512;
		public const ushort MCI_BREAK_OFF = 1024;
		public const ushort MCI_RECORD_INSERT = 256;
		public const ushort MCI_RECORD_OVERWRITE = 512;
		public const ushort MCI_SOUND_NAME = 256;
		public const ushort MCI_SAVE_FILE = 256;
		public const ushort MCI_LOAD_FILE = 256;
		/// <summary>
		/// Video-disc extensions. Mode and media values are MCI_VD_OFFSET + n, status and
		/// capability items use 16385 and up, and command flags take bits 16 and above so they do
		/// not collide with the generic low flags.
		/// </summary>
		public const ushort MCI_VD_MODE_PARK = 1025;
		public const ushort MCI_VD_MEDIA_CLV = 1026;
		public const ushort MCI_VD_MEDIA_CAV = 1027;
		public const ushort MCI_VD_MEDIA_OTHER = 1028;
		public const ushort MCI_VD_FORMAT_TRACK = 16385;
		public const uint MCI_VD_PLAY_REVERSE = 65536;
		public const uint MCI_VD_PLAY_FAST = 131072;
		public const uint MCI_VD_PLAY_SPEED = 262144;
		public const uint MCI_VD_PLAY_SCAN = 524288;
		public const uint MCI_VD_PLAY_SLOW = 1048576;
		public const uint MCI_VD_SEEK_REVERSE = 65536;
		public const ushort MCI_VD_STATUS_SPEED = 16386;
		public const ushort MCI_VD_STATUS_FORWARD = 16387;
		public const ushort MCI_VD_STATUS_MEDIA_TYPE = 16388;
		public const ushort MCI_VD_STATUS_SIDE = 16389;
		public const ushort MCI_VD_STATUS_DISC_SIZE = 16390;
		public const uint MCI_VD_GETDEVCAPS_CLV = 65536;
		public const uint MCI_VD_GETDEVCAPS_CAV = 131072;
		public const uint MCI_VD_SPIN_UP = 65536;
		public const uint MCI_VD_SPIN_DOWN = 131072;
		public const ushort MCI_VD_GETDEVCAPS_CAN_REVERSE = 16386;
		public const ushort MCI_VD_GETDEVCAPS_FAST_RATE = 16387;
		public const ushort MCI_VD_GETDEVCAPS_SLOW_RATE = 16388;
		public const ushort MCI_VD_GETDEVCAPS_NORMAL_RATE = 16389;
		public const uint MCI_VD_STEP_FRAMES = 65536;
		public const uint MCI_VD_STEP_REVERSE = 131072;
		public const ushort MCI_VD_ESCAPE_STRING = 256;
		/// <summary>
		/// CD-audio extensions: a status item for the track type, and the two track-type answers
		/// based on MCI_CD_OFFSET.
		/// </summary>
		public const ushort MCI_CDA_STATUS_TYPE_TRACK = 16385;
		public const ushort MCI_CDA_TRACK_AUDIO = 1088;
		public const ushort MCI_CDA_TRACK_OTHER = 1089;
		/// <summary>
		/// Waveform-audio extensions. The SET flags from bit 16 select which format fields of the
		/// set block are applied, and the STATUS items from 16385 read them back.
		/// </summary>
		public const ushort MCI_WAVE_PCM = 1152;
		public const ushort MCI_WAVE_MAPPER = 1153;
		public const uint MCI_WAVE_OPEN_BUFFER = 65536;
		public const uint MCI_WAVE_SET_FORMATTAG = 65536;
		public const uint MCI_WAVE_SET_CHANNELS = 131072;
		public const uint MCI_WAVE_SET_SAMPLESPERSEC = 262144;
		public const uint MCI_WAVE_SET_AVGBYTESPERSEC = 524288;
		public const uint MCI_WAVE_SET_BLOCKALIGN = 1048576;
		public const uint MCI_WAVE_SET_BITSPERSAMPLE = 2097152;
		public const uint MCI_WAVE_INPUT = 4194304;
		public const uint MCI_WAVE_OUTPUT = 8388608;
		public const ushort MCI_WAVE_STATUS_FORMATTAG = 16385;
		public const ushort MCI_WAVE_STATUS_CHANNELS = 16386;
		public const ushort MCI_WAVE_STATUS_SAMPLESPERSEC = 16387;
		public const ushort MCI_WAVE_STATUS_AVGBYTESPERSEC = 16388;
		public const ushort MCI_WAVE_STATUS_BLOCKALIGN = 16389;
		public const ushort MCI_WAVE_STATUS_BITSPERSAMPLE = 16390;
		public const ushort MCI_WAVE_STATUS_LEVEL = 16391;
		public const uint MCI_WAVE_SET_ANYINPUT = 67108864;
		public const uint MCI_WAVE_SET_ANYOUTPUT = 134217728;
		public const ushort MCI_WAVE_GETDEVCAPS_INPUTS = 16385;
		public const ushort MCI_WAVE_GETDEVCAPS_OUTPUTS = 16386;
		/// <summary>
		/// Sequencer extensions. Time-division types are MCI_SEQ_OFFSET + 0 to 4, and the sync,
		/// status and set values follow the same layout as the other device families.
		/// </summary>
		public const ushort MCI_SEQ_DIV_PPQN = 1216;
		public const ushort MCI_SEQ_DIV_SMPTE_24 = 1217;
		public const ushort MCI_SEQ_DIV_SMPTE_25 = 1218;
		public const ushort MCI_SEQ_DIV_SMPTE_30DROP = 1219;
		public const ushort MCI_SEQ_DIV_SMPTE_30 = 1220;
		public const ushort MCI_SEQ_FORMAT_SONGPTR = 16385;
		public const ushort MCI_SEQ_FILE = 16386;
		public const ushort MCI_SEQ_MIDI = 16387;
		public const ushort MCI_SEQ_SMPTE = 16388;
		/// <summary>
		/// Port values for the sequencer's port setting: MCI_SEQ_NONE leaves the sequencer without
		/// an output port, and MCI_SEQ_MAPPER routes it through the MIDI mapper.
		/// </summary>
		public const ushort MCI_SEQ_NONE = 65533;
		public const ushort MCI_SEQ_MAPPER = 65535;
		public const ushort MCI_SEQ_STATUS_TEMPO = 16386;
		public const ushort MCI_SEQ_STATUS_PORT = 16387;
		public const ushort MCI_SEQ_STATUS_SLAVE = 16391;
		public const ushort MCI_SEQ_STATUS_MASTER = 16392;
		public const ushort MCI_SEQ_STATUS_OFFSET = 16393;
		public const ushort MCI_SEQ_STATUS_DIVTYPE = 16394;
		public const ushort MCI_SEQ_STATUS_NAME = 16395;
		public const ushort MCI_SEQ_STATUS_COPYRIGHT = 16396;
		public const uint MCI_SEQ_SET_TEMPO = 65536;
		public const uint MCI_SEQ_SET_PORT = 131072;
		public const uint MCI_SEQ_SET_SLAVE = 262144;
		public const uint MCI_SEQ_SET_MASTER = 524288;
		public const uint MCI_SEQ_SET_OFFSET = 16777216;
		/// <summary>
		/// Animation-device extensions. Open, play, step, realize, window and put/where flags use
		/// bits 16 and above, and status and capability items start at 16385.
		/// </summary>
		public const uint MCI_ANIM_OPEN_WS = 65536;
		public const uint MCI_ANIM_OPEN_PARENT = 131072;
		public const uint MCI_ANIM_OPEN_NOSTATIC = 262144;
		public const uint MCI_ANIM_PLAY_SPEED = 65536;
		public const uint MCI_ANIM_PLAY_REVERSE = 131072;
		public const uint MCI_ANIM_PLAY_FAST = 262144;
		public const uint MCI_ANIM_PLAY_SLOW = 524288;
		public const uint MCI_ANIM_PLAY_SCAN = 1048576;
		public const uint MCI_ANIM_STEP_REVERSE = 65536;
		public const uint MCI_ANIM_STEP_FRAMES = 131072;
		public const ushort MCI_ANIM_STATUS_SPEED = 16385;
		public const ushort MCI_ANIM_STATUS_FORWARD = 16386;
		public const ushort MCI_ANIM_STATUS_HWND = 16387;
		public const ushort MCI_ANIM_STATUS_HPAL = 16388;
		public const ushort MCI_ANIM_STATUS_STRETCH = 16389;
		public const uint MCI_ANIM_INFO_TEXT = 65536;
		public const ushort MCI_ANIM_GETDEVCAPS_CAN_REVERSE = 16385;
		public const ushort MCI_ANIM_GETDEVCAPS_FAST_RATE = 16386;
		public const ushort MCI_ANIM_GETDEVCAPS_SLOW_RATE = 16387;
		public const ushort MCI_ANIM_GETDEVCAPS_NORMAL_RATE = 16388;
		public const ushort MCI_ANIM_GETDEVCAPS_PALETTES = 16390;
		public const ushort MCI_ANIM_GETDEVCAPS_CAN_STRETCH = 16391;
		public const ushort MCI_ANIM_GETDEVCAPS_MAX_WINDOWS = 16392;
		public const uint MCI_ANIM_REALIZE_NORM = 65536;
		public const uint MCI_ANIM_REALIZE_BKGD = 131072;
		public const uint MCI_ANIM_WINDOW_HWND = 65536;
		public const uint MCI_ANIM_WINDOW_STATE = 262144;
		public const uint MCI_ANIM_WINDOW_TEXT = 524288;
		public const uint MCI_ANIM_WINDOW_ENABLE_STRETCH = 1048576;
		public const uint MCI_ANIM_WINDOW_DISABLE_STRETCH = 2097152;
		public const byte MCI_ANIM_WINDOW_DEFAULT = 0;
		public const uint MCI_ANIM_RECT = 65536;
		public const uint MCI_ANIM_PUT_SOURCE = 131072;
		public const uint MCI_ANIM_PUT_DESTINATION = 262144;
		public const uint MCI_ANIM_WHERE_SOURCE = 131072;
		public const uint MCI_ANIM_WHERE_DESTINATION = 262144;
		public const uint MCI_ANIM_UPDATE_HDC = 131072;
		/// <summary>
		/// Overlay-device extensions, laid out in the same way as the animation ones, plus flags
		/// for frame and video rectangles.
		/// </summary>
		public const uint MCI_OVLY_OPEN_WS = 65536;
		public const uint MCI_OVLY_OPEN_PARENT = 131072;
		public const ushort MCI_OVLY_STATUS_HWND = 16385;
		public const ushort MCI_OVLY_STATUS_STRETCH = 16386;
		public const uint MCI_OVLY_INFO_TEXT = 65536;
		public const ushort MCI_OVLY_GETDEVCAPS_CAN_STRETCH = 16385;
		public const ushort MCI_OVLY_GETDEVCAPS_CAN_FREEZE = 16386;
		public const ushort MCI_OVLY_GETDEVCAPS_MAX_WINDOWS = 16387;
		public const uint MCI_OVLY_WINDOW_HWND = 65536;
		public const uint MCI_OVLY_WINDOW_STATE = 262144;
		public const uint MCI_OVLY_WINDOW_TEXT = 524288;
		public const uint MCI_OVLY_WINDOW_ENABLE_STRETCH = 1048576;
		public const uint MCI_OVLY_WINDOW_DISABLE_STRETCH = 2097152;
		public const byte MCI_OVLY_WINDOW_DEFAULT = 0;
		public const uint MCI_OVLY_RECT = 65536;
		public const uint MCI_OVLY_PUT_SOURCE = 131072;
		public const uint MCI_OVLY_PUT_DESTINATION = 262144;
		public const uint MCI_OVLY_PUT_FRAME = 524288;
		public const uint MCI_OVLY_PUT_VIDEO = 1048576;
		public const uint MCI_OVLY_WHERE_SOURCE = 131072;
		public const uint MCI_OVLY_WHERE_DESTINATION = 262144;
		public const uint MCI_OVLY_WHERE_FRAME = 524288;
		public const uint MCI_OVLY_WHERE_VIDEO = 1048576;
		public const byte NEWTRANSPARENT = 3;
		public const byte QUERYROPSUPPORT = 40;
		public const byte SELECTDIB = 41;
		public const ushort SC_SCREENSAVE = 61760;
		/// <summary>
		/// DLL name shared by every DllImport below, so each binding resolves against this one
		/// library.
		/// </summary>
		public const string mmsyst = "winmm.dll";
		
		/// <summary>
		/// Generic-name binding with CharSet.Auto. Because ExactSpelling is not set, the runtime
		/// looks up the A or W export that matches the platform character set. uSize must equal the
		/// marshaled size of the structure, for example Marshal.SizeOf(typeof(tagAUXCAPS)).
		/// SetLastError captures the thread's last Win32 error for Marshal.GetLastWin32Error, while
		/// the outcome itself is the returned MMRESULT.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "auxGetDevCaps", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint auxGetDevCaps(
			[THandle]IntPtr uDeviceID,
			out tagAUXCAPS lpCaps,
			uint uSize);
		
		/// <summary>
		/// Explicit ANSI and Unicode variants. Each pairs a fixed CharSet with its own capability
		/// structure, so the marshaled string fields agree with the chosen export.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "auxGetDevCapsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint auxGetDevCapsA(
			[THandle]IntPtr uDeviceID,
			out tagAUXCAPSA lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "auxGetDevCapsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint auxGetDevCapsW(
			[THandle]IntPtr uDeviceID,
			out tagAUXCAPSW lpCaps,
			uint uSize);
		
		/// <summary>
		/// Count of auxiliary devices; valid device IDs are 0 through the count minus 1, and a
		/// result of 0 means there are none.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "auxGetNumDevs", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint auxGetNumDevs();
		
		/// <summary>
		/// A volume packs left in the low word and right in the high word, each from 0 to 0xFFFF.
		/// For example, full left and half right is MakeLong(65535, 32768) = 0x8000FFFF =
		/// 2147549183 as a uint, and HiWord recovers 32768. Devices without the LRVOLUME capability
		/// use only the low word.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "auxGetVolume", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint auxGetVolume(
			uint uDeviceID,
			out uint lpdwVolume);
		
		/// <summary>
		/// Passes a raw driver message to the aux device; dw1 and dw2 are pointer-sized so that
		/// message-specific pointers can be passed unchanged.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "auxOutMessage", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint auxOutMessage(
			uint uDeviceID,
			uint uMessage,
			[THandle]IntPtr dw1,
			[THandle]IntPtr dw2);
		
		[DllImport(mmsyst, EntryPoint = "auxSetVolume", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint auxSetVolume(
			uint uDeviceID,
			uint dwVolume);
		
		/// <summary>
		/// OpenDriver returns a handle that SendDriverMessage, the module-handle lookups and
		/// CloseDriver take. The int parameters are passed to the driver as its message arguments.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "CloseDriver", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int CloseDriver(
			[THandle]IntPtr hDriver,
			int lParam1,
			int lParam2);
		
		[DllImport(mmsyst, EntryPoint = "DefDriverProc", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int DefDriverProc(
			[THandle]IntPtr dwDriverIdentifier,
			[THandle]IntPtr hdrvr,
			uint uMsg,
			[THandle]IntPtr lParam1,
			[THandle]IntPtr lParam2);
		
		[DllImport(mmsyst, EntryPoint = "DrvGetModuleHandle", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr DrvGetModuleHandle(
			[THandle]IntPtr hDriver);
		
		[DllImport(mmsyst, EntryPoint = "GetDriverModuleHandle", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr GetDriverModuleHandle(
			[THandle]IntPtr hDriver);
		
		/// <summary>
		/// Joystick capability query. uJoyID is pointer-sized here but carries a plain ID such as
		/// JOYSTICKID1, and uSize must be the marshaled size of the structure being filled.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "joyGetDevCaps", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joyGetDevCaps(
			[THandle]IntPtr uJoyID,
			out tagJOYCAPS lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "joyGetDevCapsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joyGetDevCapsA(
			[THandle]IntPtr uJoyID,
			out tagJOYCAPSA lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "joyGetDevCapsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joyGetDevCapsW(
			[THandle]IntPtr uJoyID,
			out tagJOYCAPSW lpCaps,
			uint uSize);
		
		/// <summary>
		/// Count of joystick slots the driver supports, not of connected devices; joyGetPos can
		/// still return JOYERR_UNPLUGGED for an ID below this count.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "joyGetNumDevs", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joyGetNumDevs();
		
		/// <summary>
		/// Legacy position read that fills four axes and JOY_BUTTON1 to JOY_BUTTON4.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "joyGetPos", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joyGetPos(
			uint uJoyID,
			out joyinfo_tag lpInfo);
		
		/// <summary>
		/// The structure is passed by ref so that its size and flags fields, set by the caller with
		/// JOY_RETURN bits, reach winmm, which then writes the requested values back into the same
		/// structure.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "joyGetPosEx", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joyGetPosEx(
			uint uJoyID,
			ref joyinfoex_tag lpInfo);
		
		/// <summary>
		/// The threshold is the distance an axis must move before a capture message is posted;
		/// joySetThreshold changes it.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "joyGetThreshold", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joyGetThreshold(
			uint uJoyID,
			out uint lpuThreshold);
		
		[DllImport(mmsyst, EntryPoint = "joyReleaseCapture", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joyReleaseCapture(
			uint uJoyID);
		
		/// <summary>
		/// Starts posting MM_JOY messages to the given window every uPeriod milliseconds, or only
		/// on change when bChanged is true. The capture lasts until joyReleaseCapture is called or
		/// the window is destroyed.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "joySetCapture", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joySetCapture(
			[THandle]IntPtr Handle,
			uint uJoyID,
			uint uPeriod,
			Borland.Delphi.LongBool bChanged);
		
		[DllImport(mmsyst, EntryPoint = "joySetThreshold", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint joySetThreshold(
			uint uJoyID,
			uint uThreshold);
		
		/// <summary>
		/// Runs one MCI command string. The result is a boolean rather than an error code, so a
		/// caller who needs the reason uses mciSendString instead.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciExecute", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool mciExecute(
			string pszCommand);
		
		[DllImport(mmsyst, EntryPoint = "mciGetCreatorTask", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr mciGetCreatorTask(
			uint mciId);
		
		/// <summary>
		/// Looks up the ID of an already-open device or alias; 0 means no open device has that
		/// name.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciGetDeviceID", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciGetDeviceID(
			string pszDevice);
		
		[DllImport(mmsyst, EntryPoint = "mciGetDeviceIDA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciGetDeviceIDA(
			string pszDevice);
		
		[DllImport(mmsyst, EntryPoint = "mciGetDeviceIDW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciGetDeviceIDW(
			string pszDevice);
		
		[DllImport(mmsyst, EntryPoint = "mciGetDeviceIDFromElementID", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciGetDeviceIDFromElementID(
			uint dwElementID,
			string lpstrType);
		
		[DllImport(mmsyst, EntryPoint = "mciGetDeviceIDFromElementIDA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciGetDeviceIDFromElementIDA(
			uint dwElementID,
			string lpstrType);
		
		[DllImport(mmsyst, EntryPoint = "mciGetDeviceIDFromElementIDW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciGetDeviceIDFromElementIDW(
			uint dwElementID,
			string lpstrType);
		
		/// <summary>
		/// Writes the text for an MCI error code into pszText. uLength must not exceed the
		/// builder's capacity, and MAXERRORLENGTH (128) is enough for the standard messages.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciGetErrorString", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool mciGetErrorString(
			uint mcierr,
			StringBuilder pszText,
			uint uLength);
		
		[DllImport(mmsyst, EntryPoint = "mciGetErrorStringA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool mciGetErrorStringA(
			uint mcierr,
			StringBuilder pszText,
			uint uLength);
		
		[DllImport(mmsyst, EntryPoint = "mciGetErrorStringW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool mciGetErrorStringW(
			uint mcierr,
			StringBuilder pszText,
			uint uLength);
		
		/// <summary>
		/// Returns the yield procedure installed by mciSetYieldProc for the device and writes its
		/// data value into lpdwYieldData.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciGetYieldProc", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern TFNYieldProc mciGetYieldProc(
			uint mciId,
			ref uint lpdwYieldData);
		
		/// <summary>
		/// Every overload below binds the same export and differs only in how dwParam2 is
		/// marshaled. Ref overloads pass a typed parameter block whose result fields, such as the
		/// new device ID or a status answer, are written back to the caller; this one takes a raw
		/// pointer or IntPtr.Zero. dwParam1 carries the MCI_ flags.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			IntPtr dwParam2);
		
		/// <summary>
		/// Block with only the callback field, suited to commands such as MCI_STOP, MCI_PAUSE and
		/// MCI_CLOSE; with MCI_NOTIFY the callback field names the window that receives
		/// MM_MCINOTIFY.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_GENERIC_PARMS dwParam2);
		
		/// <summary>
		/// For MCI_OPEN, mciId is 0 and the new device ID comes back inside the block; that ID is
		/// what every later call on the device passes as mciId.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_OPEN_PARMS dwParam2);
		
		/// <summary>
		/// For MCI_PLAY, the from and to fields are read only when MCI_FROM or MCI_TO is set, and
		/// they are interpreted in the device's current time format.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_PLAY_PARMS dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_RECORD_PARMS dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_SEEK_PARMS dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_ANIM_STEP_PARMS dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_SET_PARMS dwParam2);
		
		/// <summary>
		/// For MCI_STATUS, the item field is set (for example MCI_STATUS_POSITION) and
		/// MCI_STATUS_ITEM is passed. With the TMSF time format the returned value is unpacked with
		/// mci_TMSF_Track and the related helpers.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_STATUS_PARMS dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref MCI_SAVE_PARMS dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_ANIM_WINDOW_PARMS dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_ANIM_RECT_PARMS dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommand", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommand(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			ref tagMCI_GETDEVCAPS_PARMS dwParam2);
		
		/// <summary>
		/// Explicit ANSI and Unicode entry points with an untyped parameter block; the caller is
		/// responsible for any string pointers inside it matching the chosen character set.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciSendCommandA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommandA(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			IntPtr dwParam2);
		
		[DllImport(mmsyst, EntryPoint = "mciSendCommandW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendCommandW(
			uint mciId,
			uint uMessage,
			[THandle]IntPtr dwParam1,
			IntPtr dwParam2);
		
		/// <summary>
		/// Sends an MCI command as text and writes any reply into lpstrReturnString. uReturnLength
		/// must not exceed the builder's capacity; pass null and 0 when no reply is wanted.
		/// hWndCallback receives MM_MCINOTIFY for commands containing "notify", and a nonzero
		/// result is an MCIERR code.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciSendString", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendString(
			string lpstrCommand,
			StringBuilder lpstrReturnString,
			uint uReturnLength,
			[THandle]IntPtr hWndCallback);
		
		[DllImport(mmsyst, EntryPoint = "mciSendStringA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendStringA(
			string lpstrCommand,
			StringBuilder lpstrReturnString,
			uint uReturnLength,
			[THandle]IntPtr hWndCallback);
		
		[DllImport(mmsyst, EntryPoint = "mciSendStringW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mciSendStringW(
			string lpstrCommand,
			StringBuilder lpstrReturnString,
			uint uReturnLength,
			[THandle]IntPtr hWndCallback);
		
		/// <summary>
		/// Installs a procedure that MCI calls while it waits on a command sent with MCI_WAIT. The
		/// delegate's function pointer stays valid only while the delegate object is reachable, so
		/// the caller must keep a reference to it for as long as it stays installed.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mciSetYieldProc", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool mciSetYieldProc(
			uint mciId,
			TFNYieldProc fpYieldProc,
			uint dwYieldData);
		
		/// <summary>
		/// Links a MIDI input to an output or thru handle so that incoming data is forwarded
		/// without callbacks; pReserved must be IntPtr.Zero.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiConnect", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiConnect(
			[THandle]IntPtr hmi,
			[THandle]IntPtr hmo,
			IntPtr pReserved);
		
		[DllImport(mmsyst, EntryPoint = "midiDisconnect", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiDisconnect(
			[THandle]IntPtr hmi,
			[THandle]IntPtr hmo,
			IntPtr pReserved);
		
		/// <summary>
		/// The header must already be prepared with midiInPrepareHeader. winmm keeps using it after
		/// the call returns, so the memory it describes must stay allocated and in place until
		/// MIM_LONGDATA hands it back with MHDR_DONE set. [In] limits marshaling of the header to
		/// the inbound direction.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiInAddBuffer", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInAddBuffer(
			[THandle]IntPtr hMidiIn,
			[In]ref midihdr_tag lpMidiInHdr,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiInClose", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInClose(
			[THandle]IntPtr hMidiIn);
		
		[DllImport(mmsyst, EntryPoint = "midiInGetDevCaps", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInGetDevCaps(
			[THandle]IntPtr DeviceID,
			out tagMIDIINCAPS lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiInGetDevCapsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInGetDevCapsA(
			[THandle]IntPtr DeviceID,
			out tagMIDIINCAPSA lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiInGetDevCapsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInGetDevCapsW(
			[THandle]IntPtr DeviceID,
			out tagMIDIINCAPSW lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiInGetErrorText", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInGetErrorText(
			uint mmrError,
			StringBuilder pszText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiInGetErrorTextA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInGetErrorTextA(
			uint mmrError,
			StringBuilder pszText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiInGetErrorTextW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInGetErrorTextW(
			uint mmrError,
			StringBuilder pszText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiInGetID", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInGetID(
			[THandle]IntPtr hMidiIn,
			out uint lpuDeviceID);
		
		[DllImport(mmsyst, EntryPoint = "midiInGetNumDevs", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInGetNumDevs();
		
		[DllImport(mmsyst, EntryPoint = "midiInMessage", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInMessage(
			[THandle]IntPtr hMidiIn,
			uint uMessage,
			[THandle]IntPtr dw1,
			[THandle]IntPtr dw2);
		
		/// <summary>
		/// Input sequence: open, prepare and add buffers, midiInStart, receive MIM_DATA and
		/// MIM_LONGDATA, midiInStop or midiInReset, unprepare each header, then midiInClose.
		/// dwCallback is read according to the CALLBACK_ kind in dwFlags, and dwInstance is passed
		/// back unchanged to a callback function.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiInOpen", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInOpen(
			[THandle]out IntPtr lphMidiIn,
			uint uDeviceID,
			[THandle]IntPtr dwCallback,
			[THandle]IntPtr dwInstance,
			uint dwFlags);
		
		[DllImport(mmsyst, EntryPoint = "midiInPrepareHeader", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInPrepareHeader(
			[THandle]IntPtr hMidiIn,
			ref midihdr_tag lpMidiInHdr,
			uint uSize);
		
		/// <summary>
		/// Stops input and returns every pending buffer marked done, which is required before those
		/// headers can be unprepared and the handle closed.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiInReset", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInReset(
			[THandle]IntPtr hMidiIn);
		
		[DllImport(mmsyst, EntryPoint = "midiInStart", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInStart(
			[THandle]IntPtr hMidiIn);
		
		[DllImport(mmsyst, EntryPoint = "midiInStop", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInStop(
			[THandle]IntPtr hMidiIn);
		
		[DllImport(mmsyst, EntryPoint = "midiInUnprepareHeader", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiInUnprepareHeader(
			[THandle]IntPtr hMidiIn,
			ref midihdr_tag lpMidiInHdr,
			uint uSize);
		
		/// <summary>
		/// Both arrays hold MIDIPATCHSIZE (128) entries, each a bitmask of the channels that use
		/// that patch or key. The uFlags argument is one of the MIDI_CACHE_ or MIDI_UNCACHE values.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiOutCacheDrumPatches", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutCacheDrumPatches(
			[THandle]IntPtr hMidiOut,
			uint uPatch,
			[In]ushort[] lpwKeyArray,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "midiOutCachePatches", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutCachePatches(
			[THandle]IntPtr hMidiOut,
			uint uBank,
			[In]ushort[] lpwPatchArray,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "midiOutClose", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutClose(
			[THandle]IntPtr hMidiOut);
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetDevCaps", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetDevCaps(
			[THandle]IntPtr uDeviceID,
			out tagMIDIOUTCAPS lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetDevCapsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetDevCapsA(
			[THandle]IntPtr uDeviceID,
			out tagMIDIOUTCAPSA lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetDevCapsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetDevCapsW(
			[THandle]IntPtr uDeviceID,
			out tagMIDIOUTCAPSW lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetErrorText", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetErrorText(
			uint mmrError,
			StringBuilder pszText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetErrorTextA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetErrorTextA(
			uint mmrError,
			StringBuilder pszText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetErrorTextW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetErrorTextW(
			uint mmrError,
			StringBuilder pszText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetID", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetID(
			[THandle]IntPtr hMidiOut,
			out uint lpuDeviceID);
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetNumDevs", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetNumDevs();
		
		[DllImport(mmsyst, EntryPoint = "midiOutGetVolume", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutGetVolume(
			[THandle]IntPtr hmo,
			out uint lpdwVolume);
		
		/// <summary>
		/// Sends a system-exclusive buffer through a prepared header. The data is played
		/// asynchronously, so the buffer must stay intact until MOM_DONE or MHDR_DONE reports its
		/// return.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiOutLongMsg", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutLongMsg(
			[THandle]IntPtr hMidiOut,
			[In]ref midihdr_tag lpMidiOutHdr,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiOutMessage", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutMessage(
			[THandle]IntPtr hMidiOut,
			uint uMessage,
			[THandle]IntPtr dw1,
			[THandle]IntPtr dw2);
		
		/// <summary>
		/// Output counterpart of midiInOpen. On success the new handle is written into lphMidiOut,
		/// and it is released with midiOutClose after midiOutReset has returned any pending
		/// headers.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiOutOpen", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutOpen(
			[In][THandle]ref IntPtr lphMidiOut,
			uint uDeviceID,
			[THandle]IntPtr dwCallback,
			[THandle]IntPtr dwInstance,
			uint dwFlags);
		
		[DllImport(mmsyst, EntryPoint = "midiOutPrepareHeader", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutPrepareHeader(
			[THandle]IntPtr hMidiOut,
			ref midihdr_tag lpMidiOutHdr,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiOutReset", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutReset(
			[THandle]IntPtr hMidiOut);
		
		[DllImport(mmsyst, EntryPoint = "midiOutSetVolume", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutSetVolume(
			[THandle]IntPtr hmo,
			uint dwVolume);
		
		/// <summary>
		/// dwMsg packs the status byte low, then data byte 1, then data byte 2. For example, a
		/// note-on on the first channel for key 60 with velocity 100 is 0x90 | 60 &lt;&lt; 8 | 100
		/// &lt;&lt; 16 = 144 + 15360 + 6553600 = 6569104.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiOutShortMsg", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutShortMsg(
			[THandle]IntPtr hMidiOut,
			uint dwMsg);
		
		[DllImport(mmsyst, EntryPoint = "midiOutUnprepareHeader", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiOutUnprepareHeader(
			[THandle]IntPtr hMidiOut,
			ref midihdr_tag lpMidiOutHdr,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "midiStreamClose", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamClose(
			[THandle]IntPtr hms);
		
		/// <summary>
		/// Opens a stream on the device ID passed by reference, with cMidi giving how many IDs are
		/// passed (1). The stream starts paused; buffers queued with midiStreamOut play only after
		/// midiStreamRestart.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiStreamOpen", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamOpen(
			[THandle]out IntPtr phms,
			[In]ref uint puDeviceID,
			uint cMidi,
			[THandle]IntPtr dwCallback,
			[THandle]IntPtr dwInstance,
			uint fdwOpen);
		
		/// <summary>
		/// pmh must be prepared with midiOutPrepareHeader on the stream handle and filled with MEVT
		/// events. winmm holds it until MOM_DONE, so it must stay in place and unprepared headers
		/// must not be queued.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiStreamOut", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamOut(
			[THandle]IntPtr hms,
			[In]ref midihdr_tag pmh,
			uint cbmh);
		
		[DllImport(mmsyst, EntryPoint = "midiStreamPause", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamPause(
			[THandle]IntPtr hms);
		
		[DllImport(mmsyst, EntryPoint = "midiStreamPosition", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamPosition(
			[THandle]IntPtr hms,
			out mmtime_tag lpmmt,
			uint cbmmt);
		
		/// <summary>
		/// The two overloads bind the same export; the struct type chosen must match the property
		/// named in dwProperty, for example MIDIPROP_SET | MIDIPROP_TEMPO with the tempo structure.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "midiStreamProperty", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamProperty(
			[THandle]IntPtr hms,
			ref midiproptempo_tag lppropdata,
			uint dwProperty);
		
		[DllImport(mmsyst, EntryPoint = "midiStreamProperty", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamProperty(
			[THandle]IntPtr hms,
			ref midiproptimediv_tag lppropdata,
			uint dwProperty);
		
		[DllImport(mmsyst, EntryPoint = "midiStreamRestart", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamRestart(
			[THandle]IntPtr hms);
		
		[DllImport(mmsyst, EntryPoint = "midiStreamStop", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint midiStreamStop(
			[THandle]IntPtr hms);
		
		[DllImport(mmsyst, EntryPoint = "mixerClose", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerClose(
			[THandle]IntPtr hmx);
		
		/// <summary>
		/// Mixer sequence: mixerOpen, mixerGetLineInfo to find a line, mixerGetLineControls to find
		/// its control IDs, then get or set control details, and finally mixerClose. The structures
		/// go by ref because the caller fills in their size and selector fields and winmm writes
		/// results into the same block.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mixerGetControlDetails", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetControlDetails(
			[THandle]IntPtr hmxobj,
			ref tMIXERCONTROLDETAILS pmxcd,
			uint fdwDetails);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetControlDetailsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetControlDetailsA(
			[THandle]IntPtr hmxobj,
			ref tMIXERCONTROLDETAILS pmxcd,
			uint fdwDetails);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetControlDetailsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetControlDetailsW(
			[THandle]IntPtr hmxobj,
			ref tMIXERCONTROLDETAILS pmxcd,
			uint fdwDetails);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetDevCaps", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetDevCaps(
			[THandle]IntPtr uMxId,
			out tagMIXERCAPS pmxcaps,
			uint cbmxcaps);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetDevCapsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetDevCapsA(
			[THandle]IntPtr uMxId,
			out tagMIXERCAPSA pmxcaps,
			uint cbmxcaps);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetDevCapsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetDevCapsW(
			[THandle]IntPtr uMxId,
			out tagMIXERCAPSW pmxcaps,
			uint cbmxcaps);
		
		/// <summary>
		/// Maps a handle or device ID of the kind named by fdwId (a MIXER_OBJECTF_ value) to the
		/// mixer device ID behind it.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mixerGetID", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetID(
			[THandle]IntPtr hmxobj,
			out uint puMxId,
			uint fdwId);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetLineControls", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetLineControls(
			[THandle]IntPtr hmxobj,
			ref tagMIXERLINECONTROLS pmxlc,
			uint fdwControls);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetLineControlsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetLineControlsA(
			[THandle]IntPtr hmxobj,
			ref tagMIXERLINECONTROLSA pmxlc,
			uint fdwControls);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetLineControlsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetLineControlsW(
			[THandle]IntPtr hmxobj,
			ref tagMIXERLINECONTROLSW pmxlc,
			uint fdwControls);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetLineInfo", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetLineInfo(
			[THandle]IntPtr hmxobj,
			ref tagMIXERLINE pmxl,
			uint fdwInfo);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetLineInfoA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetLineInfoA(
			[THandle]IntPtr hmxobj,
			ref tagMIXERLINEA pmxl,
			uint fdwInfo);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetLineInfoW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetLineInfoW(
			[THandle]IntPtr hmxobj,
			ref tagMIXERLINEW pmxl,
			uint fdwInfo);
		
		[DllImport(mmsyst, EntryPoint = "mixerGetNumDevs", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerGetNumDevs();
		
		[DllImport(mmsyst, EntryPoint = "mixerMessage", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerMessage(
			[THandle]IntPtr hmx,
			uint uMsg,
			[THandle]IntPtr dwParam1,
			[THandle]IntPtr dwParam2);
		
		/// <summary>
		/// Opens a mixer by ID and writes its handle to phmx. With CALLBACK_WINDOW in fdwOpen, line
		/// and control changes are posted as MM_MIXM_LINE_CHANGE and MM_MIXM_CONTROL_CHANGE.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mixerOpen", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerOpen(
			[THandle]out IntPtr phmx,
			uint uMxId,
			[THandle]IntPtr dwCallback,
			[THandle]IntPtr dwInstance,
			uint fdwOpen);
		
		[DllImport(mmsyst, EntryPoint = "mixerSetControlDetails", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mixerSetControlDetails(
			[THandle]IntPtr hmxobj,
			ref tMIXERCONTROLDETAILS pmxcd,
			uint fdwDetails);
		
		/// <summary>
		/// Direct buffer access: mmioGetInfo copies the file's buffer state into the structure, the
		/// caller reads or writes within it, mmioAdvance refills or flushes the buffer, and
		/// mmioSetInfo must write the updated pointers back before any other mmio call on the
		/// handle.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmioAdvance", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioAdvance(
			[THandle]IntPtr hmmio,
			ref _MMIOINFO lpmmioinfo,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioAscend", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioAscend(
			[THandle]IntPtr hmmio,
			[In]ref _MMCKINFO lpck,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioClose", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioClose(
			[THandle]IntPtr hmmio,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioCreateChunk", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioCreateChunk(
			[THandle]IntPtr hmmio,
			ref _MMCKINFO lpck,
			uint uFlags);
		
		/// <summary>
		/// Descends into a chunk. The first overload searches within the given parent chunk; the
		/// IntPtr overload takes IntPtr.Zero to search from the current file position. A typical
		/// read is mmioDescend with MMIO_FINDRIFF, then with MMIO_FINDCHUNK under that parent, then
		/// mmioRead, then mmioAscend.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmioDescend", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioDescend(
			[THandle]IntPtr hmmio,
			ref _MMCKINFO lpck,
			ref _MMCKINFO lpckParent,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioDescend", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioDescend(
			[THandle]IntPtr hmmio,
			ref _MMCKINFO lpck,
			IntPtr lpckParent,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioFlush", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioFlush(
			[THandle]IntPtr hmmio,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioGetInfo", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioGetInfo(
			[THandle]IntPtr hmmio,
			ref _MMIOINFO lpmmioinfo,
			uint uFlags);
		
		/// <summary>
		/// Registers, finds or removes an I/O procedure for the code in fccIOProc, according to the
		/// dwFlags bits. As with other callbacks, the delegate must stay reachable for as long as
		/// it stays installed.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmioInstallIOProc", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern TFNMMIOProc mmioInstallIOProc(
			uint fccIOProc,
			TFNMMIOProc pIOProc,
			uint dwFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioInstallIOProcA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern TFNMMIOProc mmioInstallIOProcA(
			uint fccIOProc,
			TFNMMIOProc pIOProc,
			uint dwFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioInstallIOProcW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern TFNMMIOProc mmioInstallIOProcW(
			uint fccIOProc,
			TFNMMIOProc pIOProc,
			uint dwFlags);
		
		/// <summary>
		/// mmioOpen overloads cover a named file or IntPtr.Zero for the name, and a filled info
		/// block or IntPtr.Zero for defaults. A zero handle means failure; when an info block was
		/// passed, its error field holds the reason.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmioOpen", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr mmioOpen(
			string szFileName,
			[In]ref _MMIOINFO lpmmioinfo,
			uint dwOpenFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioOpen", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr mmioOpen(
			IntPtr szFileName,
			[In]ref _MMIOINFO lpmmioinfo,
			uint dwOpenFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioOpen", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr mmioOpen(
			string szFileName,
			IntPtr lpmmioinfo,
			uint dwOpenFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioOpen", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr mmioOpen(
			IntPtr szFileName,
			IntPtr lpmmioinfo,
			uint dwOpenFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioOpenA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr mmioOpenA(
			string szFileName,
			[In]ref _MMIOINFO lpmmioinfo,
			uint dwOpenFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioOpenW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr mmioOpenW(
			string szFileName,
			[In]ref _MMIOINFO lpmmioinfo,
			uint dwOpenFlags);
		
		/// <summary>
		/// Reads up to cch bytes into pch and returns the count read: 0 at the end of the file or
		/// chunk, and -1 on error. cch must not exceed the array length.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmioRead", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int mmioRead(
			[THandle]IntPtr hmmio,
			[Out]byte[] pch,
			int cch);
		
		[DllImport(mmsyst, EntryPoint = "mmioRename", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioRename(
			string szFileName,
			string szNewFileName,
			[In]ref _MMIOINFO lpmmioinfo,
			uint dwRenameFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioRenameA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioRenameA(
			string szFileName,
			string szNewFileName,
			[In]ref _MMIOINFO lpmmioinfo,
			uint dwRenameFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioRenameW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioRenameW(
			string szFileName,
			string szNewFileName,
			[In]ref _MMIOINFO lpmmioinfo,
			uint dwRenameFlags);
		
		/// <summary>
		/// Moves within the file using a SEEK_ origin and returns the new offset from the start, or
		/// -1 on error; for example, lOffset 0 with SEEK_END returns the file length.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmioSeek", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int mmioSeek(
			[THandle]IntPtr hmmio,
			int lOffset,
			int iOrigin);
		
		[DllImport(mmsyst, EntryPoint = "mmioSendMessage", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int mmioSendMessage(
			[THandle]IntPtr hmmio,
			uint uMessage,
			uint lParam1,
			uint lParam2);
		
		/// <summary>
		/// With a null or zero pchBuffer and a nonzero size, mmio allocates an internal buffer of
		/// that size; a size of 0 makes the file unbuffered. A caller-supplied buffer is used after
		/// the call returns, so it must stay at a fixed address while the file uses it.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmioSetBuffer", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioSetBuffer(
			[THandle]IntPtr hmmio,
			byte[] pchBuffer,
			int cchBuffer,
			ushort uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioSetBuffer", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioSetBuffer(
			[THandle]IntPtr hmmio,
			IntPtr pchBuffer,
			int cchBuffer,
			ushort uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioSetInfo", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioSetInfo(
			[THandle]IntPtr hmmio,
			[In]ref _MMIOINFO lpmmioinfo,
			uint uFlags);
		
		/// <summary>
		/// Packs the first four characters of sz into a chunk code, padding shorter strings;
		/// MMIO_TOUPPER in uFlags uppercases them first.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmioStringToFOURCC", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioStringToFOURCC(
			string sz,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioStringToFOURCCA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioStringToFOURCCA(
			string sz,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioStringToFOURCCW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmioStringToFOURCCW(
			string sz,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "mmioWrite", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int mmioWrite(
			[THandle]IntPtr hmmio,
			[In]byte[] pch,
			int cch);
		
		/// <summary>
		/// Returns the winmm version with the major number in the high byte and the minor number in
		/// the low byte, so HiByte((ushort)v) gives the major number.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "mmsystemGetVersion", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint mmsystemGetVersion();
		
		/// <summary>
		/// Opens an installable driver by name and section, returning the handle that
		/// SendDriverMessage and CloseDriver take, or zero if the driver cannot be opened.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "OpenDriver", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: THandle]
		public static extern IntPtr OpenDriver(
			string szDriverName,
			string szSectionName,
			int lParam2);
		
		/// <summary>
		/// pszSound is read as an alias, a file name or a resource name according to the SND_ bits.
		/// hmod is used only with SND_RESOURCE. Passing null stops the sound currently playing, and
		/// without SND_ASYNC the call returns when playback ends.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "PlaySound", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool PlaySound(
			string pszSound,
			[THandle]IntPtr hmod,
			uint fdwSound);
		
		[DllImport(mmsyst, EntryPoint = "PlaySoundA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool PlaySoundA(
			string pszSound,
			[THandle]IntPtr hmod,
			uint fdwSound);
		
		[DllImport(mmsyst, EntryPoint = "PlaySoundW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool PlaySoundW(
			string pszSound,
			[THandle]IntPtr hmod,
			uint fdwSound);
		
		[DllImport(mmsyst, EntryPoint = "SendDriverMessage", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int SendDriverMessage(
			[THandle]IntPtr hDriver,
			uint message,
			int lParam1,
			int lParam2);
		
		[DllImport(mmsyst, EntryPoint = "sndPlaySound", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool sndPlaySound(
			string lpszSoundName,
			uint uFlags);
		
		/// <summary>
		/// The IntPtr overload allows IntPtr.Zero, which stops the current sound, or a pointer to
		/// an in-memory sound together with SND_MEMORY.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "sndPlaySound", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool sndPlaySound(
			IntPtr lpszSoundName,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "sndPlaySoundA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool sndPlaySoundA(
			string lpszSoundName,
			uint uFlags);
		
		[DllImport(mmsyst, EntryPoint = "sndPlaySoundW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern Borland.Delphi.LongBool sndPlaySoundW(
			string lpszSoundName,
			uint uFlags);
		
		/// <summary>
		/// Requests a finer system timer resolution in milliseconds. Every successful call must be
		/// matched by timeEndPeriod with the same uPeriod, and values outside the range from
		/// timeGetDevCaps return TIMERR_NOCANDO.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "timeBeginPeriod", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint timeBeginPeriod(
			uint uPeriod);
		
		[DllImport(mmsyst, EntryPoint = "timeEndPeriod", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint timeEndPeriod(
			uint uPeriod);
		
		/// <summary>
		/// Fills the minimum and maximum timer periods; uSize is the marshaled size of
		/// timecaps_tag.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "timeGetDevCaps", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint timeGetDevCaps(
			out timecaps_tag lpTimeCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "timeGetSystemTime", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint timeGetSystemTime(
			out mmtime_tag lpTime,
			ushort uSize);
		
		/// <summary>
		/// Milliseconds since system start, which wraps after 2^32 ms (about 49.7 days). Elapsed
		/// time is computed as an unchecked uint difference, so now = 5 and start = 4294967291
		/// still give 5 - 4294967291 = 10.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "timeGetTime", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint timeGetTime();
		
		[DllImport(mmsyst, EntryPoint = "timeKillEvent", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint timeKillEvent(
			uint uTimerID);
		
		/// <summary>
		/// Returns a timer ID, or 0 on failure. A periodic timer keeps calling lpFunction on a
		/// winmm thread until timeKillEvent is called with that ID, so the delegate must stay
		/// reachable until the timer is killed. dwUser is passed back to the callback.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "timeSetEvent", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint timeSetEvent(
			uint uDelay,
			uint uResolution,
			TFNTimeCallBack lpFunction,
			[THandle]IntPtr dwUser,
			uint uFlags);
		
		/// <summary>
		/// Recording sequence: waveInOpen, prepare and add buffers, waveInStart, take each
		/// WIM_DATA, re-add or unprepare the buffer, then waveInStop or waveInReset, unprepare all
		/// headers, and waveInClose. Header memory stays owned by the driver from waveInAddBuffer
		/// until WIM_DATA.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveInAddBuffer", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInAddBuffer(
			[THandle]IntPtr hWaveIn,
			ref wavehdr_tag lpWaveInHdr,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveInClose", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInClose(
			[THandle]IntPtr hWaveIn);
		
		[DllImport(mmsyst, EntryPoint = "waveInGetDevCaps", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetDevCaps(
			[THandle]IntPtr hwo,
			out tagWAVEINCAPS lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveInGetDevCapsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetDevCapsA(
			[THandle]IntPtr hwo,
			out tagWAVEINCAPSA lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveInGetDevCapsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetDevCapsW(
			[THandle]IntPtr hwo,
			out tagWAVEINCAPSW lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveInGetErrorText", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetErrorText(
			uint mmrError,
			StringBuilder lpText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveInGetErrorTextA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetErrorTextA(
			uint mmrError,
			StringBuilder lpText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveInGetErrorTextW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetErrorTextW(
			uint mmrError,
			StringBuilder lpText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveInGetID", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetID(
			[THandle]IntPtr hWaveIn,
			out uint lpuDeviceID);
		
		[DllImport(mmsyst, EntryPoint = "waveInGetNumDevs", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetNumDevs();
		
		/// <summary>
		/// The mmtime_tag type field is set before the call, for example TIME_BYTES. The driver may
		/// answer in another format, so the type field is checked afterwards.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveInGetPosition", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInGetPosition(
			[THandle]IntPtr hWaveIn,
			ref mmtime_tag lpInfo,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveInMessage", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInMessage(
			[THandle]IntPtr hWaveIn,
			uint uMessage,
			[THandle]IntPtr dw1,
			[THandle]IntPtr dw2);
		
		/// <summary>
		/// The out overload receives the new handle. The plain IntPtr overload exists for
		/// WAVE_FORMAT_QUERY, where IntPtr.Zero is passed because no handle is created.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveInOpen", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInOpen(
			[THandle]out IntPtr lphWaveIn,
			uint uDeviceID,
			[In]ref tWAVEFORMATEX lpFormatEx,
			[THandle]IntPtr dwCallback,
			[THandle]IntPtr dwInstance,
			uint dwFlags);
		
		[DllImport(mmsyst, EntryPoint = "waveInOpen", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInOpen(
			IntPtr lphWaveIn,
			uint uDeviceID,
			[In]ref tWAVEFORMATEX lpFormatEx,
			[THandle]IntPtr dwCallback,
			[THandle]IntPtr dwInstance,
			uint dwFlags);
		
		[DllImport(mmsyst, EntryPoint = "waveInPrepareHeader", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInPrepareHeader(
			[THandle]IntPtr hWaveIn,
			ref wavehdr_tag lpWaveInHdr,
			uint uSize);
		
		/// <summary>
		/// Stops recording and returns all pending buffers marked done, with the recorded length
		/// set in each header; this must happen before the headers can be unprepared.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveInReset", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInReset(
			[THandle]IntPtr hWaveIn);
		
		[DllImport(mmsyst, EntryPoint = "waveInStart", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInStart(
			[THandle]IntPtr hWaveIn);
		
		[DllImport(mmsyst, EntryPoint = "waveInStop", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInStop(
			[THandle]IntPtr hWaveIn);
		
		[DllImport(mmsyst, EntryPoint = "waveInUnprepareHeader", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveInUnprepareHeader(
			[THandle]IntPtr hWaveIn,
			ref wavehdr_tag lpWaveInHdr,
			uint uSize);
		
		/// <summary>
		/// Ends a loop begun by headers marked WHDR_BEGINLOOP and WHDR_ENDLOOP. The current pass
		/// finishes, and playback then continues with the header after the loop.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveOutBreakLoop", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutBreakLoop(
			[THandle]IntPtr hWaveOut);
		
		[DllImport(mmsyst, EntryPoint = "waveOutClose", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutClose(
			[THandle]IntPtr hWaveOut);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetDevCaps", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetDevCaps(
			[THandle]IntPtr uDeviceID,
			out tagWAVEOUTCAPS lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetDevCapsA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetDevCapsA(
			[THandle]IntPtr uDeviceID,
			out tagWAVEOUTCAPSA lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetDevCapsW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetDevCapsW(
			[THandle]IntPtr uDeviceID,
			out tagWAVEOUTCAPSW lpCaps,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetErrorText", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetErrorText(
			uint mmrError,
			StringBuilder lpText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetErrorTextA", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetErrorTextA(
			uint mmrError,
			StringBuilder lpText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetErrorTextW", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetErrorTextW(
			uint mmrError,
			StringBuilder lpText,
			uint uSize);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetID", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetID(
			[THandle]IntPtr hWaveOut,
			out uint lpuDeviceID);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetNumDevs", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetNumDevs();
		
		/// <summary>
		/// Pitch and playback rate are 16.16 fixed-point multipliers, so 65536 (0x00010000) is 1.0
		/// and 32768 is 0.5. They work only on devices reporting WAVECAPS_PITCH or
		/// WAVECAPS_PLAYBACKRATE.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveOutGetPitch", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetPitch(
			[THandle]IntPtr hWaveOut,
			out uint lpdwPitch);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetPlaybackRate", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetPlaybackRate(
			[THandle]IntPtr hWaveOut,
			out uint lpdwRate);
		
		[DllImport(mmsyst, EntryPoint = "waveOutGetPosition", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetPosition(
			[THandle]IntPtr hWaveOut,
			ref mmtime_tag lpInfo,
			uint uSize);
		
		/// <summary>
		/// Same packing as the aux volume: left in the low word, right in the high word, each from
		/// 0 to 0xFFFF.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveOutGetVolume", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutGetVolume(
			[THandle]IntPtr hwo,
			out uint lpdwVolume);
		
		[DllImport(mmsyst, EntryPoint = "waveOutMessage", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern int waveOutMessage(
			[THandle]IntPtr hWaveOut,
			uint uMessage,
			[THandle]IntPtr dw1,
			[THandle]IntPtr dw2);
		
		/// <summary>
		/// Playback sequence: waveOutOpen, prepare a header, waveOutWrite, wait for WOM_DONE,
		/// unprepare or reuse the header, and finally waveOutReset and waveOutClose. The plain
		/// IntPtr overload takes IntPtr.Zero for format queries.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveOutOpen", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutOpen(
			[THandle]out IntPtr lphWaveOut,
			uint uDeviceID,
			[In]ref tWAVEFORMATEX lpFormat,
			[THandle]IntPtr dwCallback,
			[THandle]IntPtr dwInstance,
			uint dwFlags);
		
		[DllImport(mmsyst, EntryPoint = "waveOutOpen", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutOpen(
			IntPtr lphWaveOut,
			uint uDeviceID,
			[In]ref tWAVEFORMATEX lpFormat,
			[THandle]IntPtr dwCallback,
			[THandle]IntPtr dwInstance,
			uint dwFlags);
		
		[DllImport(mmsyst, EntryPoint = "waveOutPause", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutPause(
			[THandle]IntPtr hWaveOut);
		
		[DllImport(mmsyst, EntryPoint = "waveOutPrepareHeader", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutPrepareHeader(
			[THandle]IntPtr hWaveOut,
			ref wavehdr_tag lpWaveOutHdr,
			uint uSize);
		
		/// <summary>
		/// Stops playback, sets the position back to zero and returns every queued header marked
		/// done; closing with headers still queued fails with WAVERR_STILLPLAYING.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveOutReset", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutReset(
			[THandle]IntPtr hWaveOut);
		
		[DllImport(mmsyst, EntryPoint = "waveOutRestart", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutRestart(
			[THandle]IntPtr hWaveOut);
		
		[DllImport(mmsyst, EntryPoint = "waveOutSetPitch", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutSetPitch(
			[THandle]IntPtr hWaveOut,
			uint dwPitch);
		
		[DllImport(mmsyst, EntryPoint = "waveOutSetPlaybackRate", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutSetPlaybackRate(
			[THandle]IntPtr hWaveOut,
			uint dwRate);
		
		[DllImport(mmsyst, EntryPoint = "waveOutSetVolume", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutSetVolume(
			[THandle]IntPtr hwo,
			uint dwVolume);
		
		[DllImport(mmsyst, EntryPoint = "waveOutUnprepareHeader", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutUnprepareHeader(
			[THandle]IntPtr hWaveOut,
			ref wavehdr_tag lpWaveOutHdr,
			uint uSize);
		
		/// <summary>
		/// The header must be prepared, and it stays with the driver until WOM_DONE sets WHDR_DONE.
		/// Writing an unprepared header returns WAVERR_UNPREPARED, and [In] limits the header's
		/// marshaling to the inbound direction.
		/// </summary>
		[DllImport(mmsyst, EntryPoint = "waveOutWrite", CharSet = CharSet.Ansi, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern uint waveOutWrite(
			[THandle]IntPtr hWaveOut,
			[In]ref wavehdr_tag lpWaveOutHdr,
			uint uSize);
		
		/// <summary>
		/// Puts A in the low 16 bits and B in the high 16 bits of a 32-bit value. For example,
		/// MakeLong(1, 2) = 1 | 2 &lt;&lt; 16 = 131073. When B is 32768 or more, the final cast
		/// reinterprets the top bit as the sign under the default unchecked context, so
		/// MakeLong(65535, 32768) returns -2147418113.
		/// </summary>
		internal static int MakeLong(
			ushort A, 
			ushort B)
		{
			return ((int)(((ushort)(A)) | ((uint)((ushort)(B))) << 16));
		}
		
		/// <summary>
		/// Puts a in the low 32 bits and b in the high 32 bits of a 64-bit value. For example,
		/// MakeLongLong(1, 2) = 8589934593, and a b of 2147483648 or more produces a negative long.
		/// </summary>
		internal static long MakeLongLong(
			uint a, 
			uint b)
		{
			return ((long)(((uint)(a)) | ((ulong)((uint)(b))) << 32));
		}
		
		/// <summary>
		/// Shifts the signed 64-bit value right by 32 and keeps the upper half. The shift is
		/// arithmetic, so HiLong(-1) is -1 and HiLong(8589934593) is 2.
		/// </summary>
		internal static int HiLong(
			long L)
		{
			return (int)(L >> 32);
		}
		
		/// <summary>
		/// Upper 16 bits of a 32-bit value; for example, HiWord(131073) = 2.
		/// </summary>
		internal static ushort HiWord(
			uint L)
		{
			return (ushort)(L >> 16);
		}
		
		/// <summary>
		/// Upper 8 bits of a 16-bit value; for example, HiByte(6403) = 25.
		/// </summary>
		internal static byte HiByte(
			ushort W)
		{
			return (byte)(W >> 8);
		}
		
		/// <summary>
		/// MSF values hold minutes in byte 0, seconds in byte 1 and frames in byte 2. The byte cast
		/// keeps only byte 0, so for 661763 (3 min, 25 s, 10 frames) the result is 3.
		/// </summary>
		public static byte mci_MSF_Minute(int msf)
		{
			return (byte)(msf);
		}
		
		/// <summary>
		/// Truncating to 16 bits and taking the high byte yields byte 1. For 661763 the low word is
		/// 6403, and 6403 &gt;&gt; 8 = 25 seconds.
		/// </summary>
		public static byte mci_MSF_Second(int msf)
		{
			return HiByte((ushort)(msf));
		}
		
		/// <summary>
		/// HiWord drops the low two bytes and the cast keeps byte 2. For 661763 this gives 661763
		/// &gt;&gt; 16 = 10 frames.
		/// </summary>
		public static byte mci_MSF_Frame(int msf)
		{
			return (byte)(HiWord((uint)(msf)));
		}
		
		/// <summary>
		/// Inverse of the three MSF accessors. For example, m = 3, s = 25, f = 10 gives 3 + 6400 +
		/// 655360 = 661763; each argument is a byte, so no field can spill into its neighbour.
		/// </summary>
		public static int mci_Make_MSF(byte m, byte s, byte f)
		{
			return (((m) | ((s) << 8) | ((f) << 16)));
		}
		
		/// <summary>
		/// TMSF values hold the track in byte 0, minutes in byte 1, seconds in byte 2 and frames in
		/// byte 3; this accessor keeps byte 0.
		/// </summary>
		public static byte mci_TMSF_Track(int tmsf)
		{
			return (byte)(tmsf);
		}
		
		/// <summary>
		/// Byte 1 of a TMSF value; for 85853186 (track 2, 4 min, 30 s, 5 frames) the low word is
		/// 1026, giving 4.
		/// </summary>
		public static byte mci_TMSF_Minute(int tmsf)
		{
			return HiByte((ushort)(tmsf));
		}
		
		/// <summary>
		/// Byte 2 of a TMSF value; for 85853186 the high word is 1310, and its low byte is 30
		/// seconds.
		/// </summary>
		public static byte mci_TMSF_Second(int tmsf)
		{
			return (byte)(HiWord((uint)(tmsf)));
		}
		
		/// <summary>
		/// Byte 3, read as the high byte of the high word; for 85853186 this is 1310 &gt;&gt; 8 =
		/// 5. A negative input, produced when frames are 128 or more, still decodes because the
		/// uint cast keeps the bits under the default unchecked context.
		/// </summary>
		public static byte mci_TMSF_Frame(int tmsf)
		{
			return HiByte(HiWord((uint)(tmsf)));
		}
		
		/// <summary>
		/// Inverse of the TMSF accessors. For example, t = 2, m = 4, s = 30, f = 5 gives 2 + 1024 +
		/// 1966080 + 83886080 = 85853186. Shifts do not raise overflow, so an f of 128 or more sets
		/// the sign bit and returns a negative int.
		/// </summary>
		public static int mci_Make_TMSF(byte t, byte m, byte s, byte f)
		{
			return (((t) | ((m) << 8) | ((s) << 16) | ((f) << 24)));
		}
		
		/// <summary>
		/// HMS values hold hours in byte 0, minutes in byte 1 and seconds in byte 2; this accessor
		/// keeps byte 0, so for 197121 the result is 1.
		/// </summary>
		public static byte mci_HMS_Hour(int hms)
		{
			return (byte)(hms);
		}
		
		/// <summary>
		/// Byte 1 of an HMS value; for 197121 the low word is 513, giving 2 minutes.
		/// </summary>
		public static byte mci_HMS_Minute(int hms)
		{
			return HiByte((ushort)(hms));
		}
		
		/// <summary>
		/// Byte 2 of an HMS value; for 197121 the high word is 3 seconds.
		/// </summary>
		public static byte mci_HMS_Second(int hms)
		{
			return (byte)(HiWord((uint)(hms)));
		}
		
		/// <summary>
		/// Inverse of the HMS accessors. For example, h = 1, m = 2, s = 3 gives 1 + 512 + 196608 =
		/// 197121.
		/// </summary>
		public static int mci_Make_HMS(byte h, byte m, byte s)
		{
			return (((h) | ((m) << 8) | ((s) << 16)));
		}
		
		/// <summary>
		/// Keeps the low 16 bits of N and puts the fixed value 4351 in the high word through
		/// MakeLong. For N = 5 the result is 4351 × 65536 + 5 = 285147141, and an N of 70000 is
		/// first cut to 70000 - 65536 = 4464.
		/// </summary>
		public static int DIBIndex(int N)
		{
			return (int)(MakeLong((ushort)(N), 4351));
		}
	}
}
