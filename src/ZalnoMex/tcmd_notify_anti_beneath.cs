/*
 * Serializes a notification record through the tsf4g TDR buffers: two 32-bit integers, two signed
 * bytes, then a variable list of up to 16 TSOTLVUNIT entries. pack and unpack write and read the
 * fields in one fixed order. nTLVNum goes on the wire just before the entries and decides how many
 * of them follow. load reads the same scalars but then always reads all 16 entries. Each byte[]
 * overload wraps the caller's array in a TdrWriteBuf or TdrReadBuf and hands off to the buffer
 * overload, and every step stops at the first TdrError code other than TDR_NO_ERROR.
 */
namespace ZalnoMex
{
	public class TCMD_NOTIFY_ANTI_BENEATH : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Fields are serialized in declaration order, so 4 + 4 + 1 + 1 + 2 = 12 bytes of scalars
		/// come before any entry, and unpack and load must read them in that same order.
		/// </summary>
		public int iNAntichair;
		public int iNtimelong;
		public sbyte chBCanAnti;
		public sbyte chBIsAnti;
		/// <summary>
		/// Count of live entries in astTLVInfo; pack, unpack and visualize accept only 0 to 16 and
		/// touch just the first nTLVNum entries.
		/// </summary>
		public short nTLVNum;
		/// <summary>
		/// Sized 16 by the constructor; unpack replaces it with exactly nTLVNum fresh entries only
		/// when it is shorter than that count, and load replaces it with 16 only when it is shorter
		/// than 16.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;

		/// <summary>
		/// Fills all 16 slots so construct, pack and load can call entry methods without meeting
		/// null.
		/// </summary>
		public TCMD_NOTIFY_ANTI_BENEATH()
		{
			astTLVInfo = new TSOTLVUNIT[16];
			for( int i=0; i<16; ++i ) {
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}

		/// <summary>
		/// Both versions are 1, so every cutVer the methods receive ends up as 1: 0 or anything
		/// above 1 is clamped to CURRVERSION, e.g. cutVer 5 becomes 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Zeroes the scalars and calls construct on all 16 entries, returning the first error an
		/// entry reports; entries after a failing one are left as they were.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
		tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			iNAntichair = 0;
			iNtimelong = 0;
			chBCanAnti = 0;
			chBIsAnti = 0;
			nTLVNum = 0;
			for( int i = 0; i<16; ++i ) {
				tErrorSc = astTLVInfo[i].construct();
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}
			return tErrorSc;
		}


		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array; buffer and usedSize are
		/// updated only when packing succeeds, so on error the caller's values stay unchanged.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = pack( ref destBuf, cutVer );
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == tErrorSc ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return tErrorSc;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if(0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if(BASEVERSION > cutVer) return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;


			tErrorSc = destBuf.writeInt32(iNAntichair);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = destBuf.writeInt32(iNtimelong);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = destBuf.writeInt8(chBCanAnti);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = destBuf.writeInt8(chBIsAnti);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			// The count is written before its range is checked, so a rejected count such as 17 has
			// already added its two bytes to destBuf when the error returns.
			tErrorSc = destBuf.writeInt16(nTLVNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}
			if(0 > nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(16 < nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// With the constructor's 16-slot array this cannot trigger for a count in 0..16; it
			// matters only if astTLVInfo was replaced by a shorter array.
			if(astTLVInfo.Length < nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Only the first nTLVNum entries are written; with nTLVNum 3, entries 3 to 15 add
			// nothing to the output.
			for( int i=0; i<nTLVNum; ++i ) {
				tErrorSc = astTLVInfo[i].pack( ref destBuf, cutVer );
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}

			return tErrorSc;
		}

		/// <summary>
		/// Returns a fixed constant whatever nTLVNum holds.
		/// </summary>
		public uint getMaxNetSize() {
			return 166732;
		}

		/// <summary>
		/// usedSize is set from srcBuf even when unpacking fails, so it then reports how far
		/// reading got before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return tErrorSc;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if(0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if(BASEVERSION > cutVer) return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;


			tErrorSc = srcBuf.readInt32( ref iNAntichair);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = srcBuf.readInt32( ref iNtimelong);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = srcBuf.readInt8( ref chBCanAnti);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = srcBuf.readInt8( ref chBIsAnti);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			// nTLVNum is stored in the field before it is validated, so after a range error the
			// object holds the out-of-range count.
			tErrorSc = srcBuf.readInt16( ref nTLVNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}
			if(0 > nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(16 < nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// Existing entries are reused when the array is long enough; entries from index
			// nTLVNum upward keep whatever they held before, since only the first nTLVNum are
			// overwritten.
			if(astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for( int i=0; i<nTLVNum; ++i ) {
					astTLVInfo[i] = new TSOTLVUNIT();
				}

			}
			for( int i=0; i<nTLVNum; ++i ) {
				tErrorSc = astTLVInfo[i].unpack( ref srcBuf, cutVer );
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}

			return tErrorSc;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = load( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return tErrorSc;
		}

		/// <summary>
		/// Unlike unpack, it does not range-check nTLVNum and always reads 16 entries, so the input
		/// must carry all 16 whatever the count says.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) {
			// Endian handling on srcBuf is disabled before any field is read, the one setup step
			// load has that unpack lacks.
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if(0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if(BASEVERSION > cutVer) return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			tErrorSc = srcBuf.readInt32( ref iNAntichair);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = srcBuf.readInt32( ref iNtimelong);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = srcBuf.readInt8( ref chBCanAnti);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = srcBuf.readInt8( ref chBIsAnti);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = srcBuf.readInt16( ref nTLVNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			// Only a short array is replaced, with 16 fresh entries; a longer array is kept and
			// only its first 16 entries are loaded.
			if(astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for( int i=0; i<16; ++i ) {
					astTLVInfo[i] = new TSOTLVUNIT();
				}

			}
			for( int i=0; i<16; ++i ) {
				tErrorSc = astTLVInfo[i].load( ref srcBuf, cutVer );
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}

			return tErrorSc;
		}

		/// <summary>
		/// Renders into a new TdrVisualBuf and copies its text to buffer even when an error stopped
		/// rendering partway, so buffer may hold a partial dump.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref string buffer, int indent, char separator) {
			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = visualize( ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return tErrorSc;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator) {
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[iNAntichair]", "{0:d}", iNAntichair);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[iNtimelong]", "{0:d}", iNtimelong);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			// Signed bytes print as two hex digits, e.g. -1 shows as 0xff.
			tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[chBCanAnti]", "0x{0:x2}", chBCanAnti);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[chBIsAnti]", "0x{0:x2}", chBIsAnti);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			// The range check comes after the count is printed, so an invalid count still appears
			// in the output before the error returns.
			if(0 > nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(16 < nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for( int i = 0; i<nTLVNum; ++i ) {
				// Null slots are skipped without output, so the printed indices can have gaps.
				if(astTLVInfo[i] == null) continue;
				tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
				// A negative indent is passed through unchanged; otherwise nested entries print
				// one level deeper, e.g. indent 2 gives 3.
				if( 0 > indent) {
					tErrorSc = astTLVInfo[i].visualize( ref destBuf, indent, separator );
				} else {
					tErrorSc = astTLVInfo[i].visualize( ref destBuf, indent+1, separator );
				}
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}
			return tErrorSc;
		}

		/// <summary>
		/// The inner overload never reads the buffer and returns TDR_ERR_HAVE_NOT_SET_SIZEINFO, so
		/// sizeInfo is never set here; only the length checks can change the result, to
		/// TDR_ERR_INVALID_BUFFER_PARAMETER.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo) {
			if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = getSizeInfo( srcBuf, ref sizeInfo );
			return tErrorSc;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
