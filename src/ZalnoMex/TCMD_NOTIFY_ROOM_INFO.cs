/*
 * Holds one room-information notice and converts it to and from the tsf4g TDR binary form or a
 * readable text dump. The wire order is fixed: owner, left seconds, four one-byte flags, max
 * score, then a 16-bit round count followed by that many round records, then a 16-bit TLV count
 * followed by that many TLV units. pack and unpack move only the counted entries and check each
 * count against the limits of 32 and 16. load always reads every slot of both arrays. Each public
 * byte-array overload wraps its buffer and defers to the overload that takes a TDR buffer.
 */
using System;


namespace ZalnoMex
{
	public class TCMD_NOTIFY_ROOM_INFO : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{

		/// <summary>
		/// Preallocates all 32 round records and 16 TLV units, so later calls can index any slot up
		/// to those limits without first checking for null.
		/// </summary>
		public TCMD_NOTIFY_ROOM_INFO()
		{
			astRoundRecord = new TRoundRecord[32];
			for ( int i = 0; i < 32; ++ i )
				astRoundRecord[i] = new TRoundRecord();

			astTLVInfo = new TSOTLVUNIT[16];
			for ( int i = 0; i < 16; ++ i )
				astTLVInfo[i] = new TSOTLVUNIT();
		}

		/// <summary>
		/// Resets every scalar field to zero and calls construct on each array slot in order,
		/// returning the first nonzero error and leaving the later slots untouched. The arrays
		/// themselves are kept, not reallocated.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType tdr_error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			dwCurOwner = 0;
			iLeftSecond = 0;
			chPlayMode = 0;
			chIsCross = 0;
			chRandomStart = 0;
			chMaxRound = 0;
			nMaxScore = 0;
			nRoundNum = 0;
			for ( int i = 0; i < 32; ++ i )
			{
				tdr_error = astRoundRecord[i].construct();
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;
			}

			nTLVNum = 0;
			for ( int i = 0; i < 16; ++ i )
			{
				tdr_error = astTLVInfo[i].construct();
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;
			}

			return tdr_error;
		}


		/// <summary>
		/// Rejects a null or empty buffer, or a size larger than the buffer, before writing
		/// anything. buffer and usedSize are replaced only when packing succeeds, so on any error
		/// the caller's usedSize keeps its old value.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if ( ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType tdr_error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0, or one above CURRVERSION, is clamped to CURRVERSION. With both
			// versions at 1, cutVer 0 or 5 both become 1, so the too-small check below cannot
			// fire.
			if ( cutVer == 0 || CURRVERSION < cutVer )
				cutVer = CURRVERSION;

			if ( BASEVERSION > cutVer )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			tdr_error = destBuf.writeUInt32( dwCurOwner );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = destBuf.writeInt32( iLeftSecond );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = destBuf.writeInt8( chPlayMode );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = destBuf.writeInt8( chIsCross );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = destBuf.writeInt8( chRandomStart );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = destBuf.writeInt8( chMaxRound );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = destBuf.writeInt16( nMaxScore );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			// The round count goes into the buffer before it is range-checked. If it is bad, its
			// two bytes are already written when the error returns.
			tdr_error = destBuf.writeInt16( nRoundNum );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			// Only the first nRoundNum records go out. For example, nRoundNum 3 writes records 0
			// to 2 and then nTLVNum, so the fixed 16 header bytes are followed directly by three
			// records.
			if ( 0 > nRoundNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

			if ( 32 < nRoundNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// This catches a caller who replaced astRoundRecord with a shorter array than the
			// count claims, before the loop below would index past its end.
			if ( astRoundRecord.Length < nRoundNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for ( int i = 0; i < nRoundNum; ++ i ) 
			{
				tdr_error = astRoundRecord[i].pack( ref destBuf, cutVer );
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;
			}

			// Same pattern as the rounds: write the count, check it is within 0 to 16 and no
			// larger than the array, then pack only that many units.
			tdr_error = destBuf.writeInt16( nTLVNum );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			if ( 0 > nTLVNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

			if ( 16 < nTLVNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if ( astTLVInfo.Length < nTLVNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

			for ( int i = 0; i < nTLVNum; ++ i ) 
			{
				tdr_error = astTLVInfo[i].pack( ref destBuf, cutVer );
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;
			}


			return tdr_error;
		}

/// <summary>
/// A fixed upper bound on the packed size, returned as is and not computed from the current field
/// values.
/// </summary>
public uint getMaxNetSize()

		{
			return 207058;
		}


		/// <summary>
		/// Unlike pack, usedSize is set even when unpacking fails, so it reports how far reading
		/// got before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType tdr_error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( cutVer == 0 || CURRVERSION < cutVer )
				cutVer = CURRVERSION;

			if ( BASEVERSION > cutVer )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			// Fields are read back in exactly the order pack writes them. Changing the order or
			// width in one method without the other breaks the round trip.
			tdr_error = srcBuf.readUInt32( ref dwCurOwner );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt32( ref iLeftSecond );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt8( ref chPlayMode );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt8( ref chIsCross );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt8( ref chRandomStart );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt8( ref chMaxRound );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt16( ref nMaxScore );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt16( ref nRoundNum );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			// A negative count or one above 32 ends the read. In that case the scalars read so far
			// stay overwritten while the records keep their old contents.
			if ( nRoundNum < 0 )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

			if ( nRoundNum > 32 )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// The array only grows and never shrinks. For example, if a caller set astRoundRecord
			// to a length-2 array and the count is 5, it is replaced by 5 fresh records. If the
			// array is already longer, slots past the count keep whatever they held before.
			if ( astRoundRecord.Length < nRoundNum )
			{
				astRoundRecord = new TRoundRecord[nRoundNum];
				for ( int i = 0; i < nRoundNum; ++ i )
					astRoundRecord[i] = new TRoundRecord();
			}


			for ( int i = 0; i < nRoundNum; ++ i ) 
			{
				tdr_error = astRoundRecord[i].unpack( ref srcBuf, cutVer );
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;
			}

			// The TLV count is read only after every counted round record, because its position
			// depends on how many bytes those records used.
			tdr_error = srcBuf.readInt16( ref nTLVNum );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			if ( nTLVNum < 0 )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

			if ( nTLVNum > 16 )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// Grows astTLVInfo the same way as the round array when the count exceeds its length.
			if ( astTLVInfo.Length < nTLVNum )
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for ( int i = 0; i < nTLVNum; ++ i )
					astTLVInfo[i] = new TSOTLVUNIT();
			}


			for ( int i = 0; i < nTLVNum; ++ i ) 
			{
				tdr_error = astTLVInfo[i].unpack( ref srcBuf, cutVer );
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;
			}

			return tdr_error;
		}

		/// <summary>
		/// Same argument checks and usedSize reporting as the unpack wrapper, but decoding goes
		/// through load.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType load( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer )
		{
			// Called before any read, so every read below, including those in the nested load
			// calls, uses this buffer setting.
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType tdr_error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( cutVer == 0 || CURRVERSION < cutVer )
				cutVer = CURRVERSION;

			if ( BASEVERSION > cutVer )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			tdr_error = srcBuf.readUInt32( ref dwCurOwner );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt32( ref iLeftSecond );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt8( ref chPlayMode );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt8( ref chIsCross );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt8( ref chRandomStart );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt8( ref chMaxRound );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = srcBuf.readInt16( ref nMaxScore );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			// nRoundNum is stored but not range-checked here and does not limit the loop. load
			// reads all 32 record slots whatever the count says.
			tdr_error = srcBuf.readInt16( ref nRoundNum );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			// Ensures 32 slots exist before the fixed-length loop. An array that is shorter is
			// replaced wholesale, so records it held are dropped.
			if ( astRoundRecord.Length < 32 )
			{
				astRoundRecord = new TRoundRecord[32];
				for ( int i = 0; i < 32; ++ i )
					astRoundRecord[i] = new TRoundRecord();
			}


			for ( int i = 0; i < 32; ++ i ) 
			{
				tdr_error = astRoundRecord[i].load( ref srcBuf, cutVer );
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;
			}

			// As with rounds, the TLV count is only stored, and the loop reads all 16 unit slots.
			tdr_error = srcBuf.readInt16( ref nTLVNum );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			if ( astTLVInfo.Length < 16 )
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for ( int i = 0; i < 16; ++ i )
					astTLVInfo[i] = new TSOTLVUNIT();
			}


			for ( int i = 0; i < 16; ++ i ) 
			{
				tdr_error = astTLVInfo[i].load( ref srcBuf, cutVer );
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;
			}

			return tdr_error;
		}


		/// <summary>
		/// Builds the text into a fresh visual buffer and hands back whatever text was produced,
		/// even if an error stopped it partway.
		/// </summary>
		public	tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{

			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			{
				tsf4g_tdr_csharp.TdrError.ErrorType tdr_error = visualize( ref destBuf, indent, separator );
				buffer = destBuf.getVisualBuf();
				return tdr_error;
			}


		}
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType tdr_error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Whole-number fields print in decimal, and the one-byte fields print as two hex
			// digits with a 0x prefix.
			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[dwCurOwner]", "{0:d}", dwCurOwner );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[iLeftSecond]", "{0:d}", iLeftSecond );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[chPlayMode]", "0x{0:x2}", chPlayMode );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[chIsCross]", "0x{0:x2}", chIsCross );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[chRandomStart]", "0x{0:x2}", chRandomStart );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[chMaxRound]", "0x{0:x2}", chMaxRound );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[nMaxScore]", "{0:d}", nMaxScore );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[nRoundNum]", "{0:d}", nRoundNum );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			// Counts are checked here too, so a bad nRoundNum stops the dump after the count is
			// printed instead of indexing out of range.
			if ( 0 > nRoundNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

			if ( 32 < nRoundNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

 
			for ( int i = 0; i < nRoundNum; ++ i )
			{
				// Null slots are skipped, so the dump can handle arrays a caller has only partly
				// filled.
				if ( astRoundRecord[i] == null )
					continue;

				tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[astRoundRecord]", i, true );
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;

				// A negative indent is passed unchanged to the nested record. Otherwise each
				// nesting level adds one, so record fields print one level deeper than their index
				// line.
				if ( 0 > indent )
				{
					tdr_error = astRoundRecord[i].visualize( ref destBuf, indent, separator );
					if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
						return tdr_error;

				}
				else
				{
					tdr_error = astRoundRecord[i].visualize( ref destBuf, indent + 1, separator );
					if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
						return tdr_error;
				}

			}
			// The TLV units follow the same steps as the rounds: print the count, check it is
			// within 0 to 16, then print each non-null unit with its index.
			tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum );
			if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
				return tdr_error;

			if ( 0 > nTLVNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

			if ( 16 < nTLVNum )
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

 
			for ( int i = 0; i < nTLVNum; ++ i )
			{
				if ( astTLVInfo[i] == null )
					continue;

				tdr_error = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[astTLVInfo]", i, true );
				if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
					return tdr_error;

				if ( 0 > indent )
				{
					tdr_error = astTLVInfo[i].visualize( ref destBuf, indent, separator );
					if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
						return tdr_error;

				}
				else
				{
					tdr_error = astTLVInfo[i].visualize( ref destBuf, indent + 1, separator );
					if ( tdr_error != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
						return tdr_error;
				}

			}

			return tdr_error;
		}

		/// <summary>
		/// The fields are public and are set directly by callers. pack and visualize read them as
		/// they are, with no setter checks in between.
		/// </summary>
		public uint dwCurOwner;
		public Int32 iLeftSecond;
		public sbyte chPlayMode;
		public sbyte chIsCross;
		public sbyte chRandomStart;
		public sbyte chMaxRound;
		public Int16 nMaxScore;
		/// <summary>
		/// Holds the number of astRoundRecord entries in use. pack, unpack and visualize accept 0
		/// to 32 only.
		/// </summary>
		public Int16 nRoundNum;
		public TRoundRecord[] astRoundRecord;
		/// <summary>
		/// Holds the number of astTLVInfo entries in use. pack, unpack and visualize accept 0 to 16
		/// only.
		/// </summary>
		public Int16 nTLVNum;
		public TSOTLVUNIT[] astTLVInfo;

		/// <summary>
		/// new hides the inherited static members of the same name, so the version checks in this
		/// class read these values.
		/// </summary>
		static public new readonly uint BASEVERSION = 1;
		static public new readonly uint CURRVERSION = 1;


		/// <summary>
		/// Rejects an empty buffer or a size beyond its length, then defers to the overload below.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref uint sizeInfo)
		{
			if ( buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);

			return ret;
		}

		/// <summary>
		/// This method does not look at srcBuf. It always reports that no size info is set, so
		/// sizeInfo is never written.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}

	}

}
