/*
 * Serializes a request record through the tsf4g TDR read, write and visual buffers: twelve
 * reserved 32-bit integers, then a count and up to 16 TSOTLVUNIT entries. pack and unpack handle
 * the reserved block, then nTLVNum, then only the first nTLVNum entries. load reads the same
 * header and then all 16 entries regardless of the count. The byte[] overloads wrap the caller's
 * array and hand off to the buffer overloads, and every step stops at the first TdrError code that
 * is not TDR_NO_ERROR.
 */
namespace ZalnoMex
{
	public class TCMD_REQUEST_TRUST_ON_GIVE_CARDS : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Always 12 ints on the wire: pack, unpack and load loop exactly 12 times, so the array
		/// needs at least 12 elements, and 12 × 4 = 48 bytes precede nTLVNum.
		/// </summary>
		public int[] nReserved;
		public short nTLVNum;
		/// <summary>
		/// Sized 16 by the constructor; only the first nTLVNum entries take part in pack, unpack
		/// and visualize, while load uses all 16.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;

		/// <summary>
		/// Allocates the 12 reserved slots and 16 entries up front so the fixed-count loops can
		/// index without null checks.
		/// </summary>
		public TCMD_REQUEST_TRUST_ON_GIVE_CARDS()
		{
			nReserved = new int[12];
			astTLVInfo = new TSOTLVUNIT[16];
			for( int i=0; i<16; ++i ) {
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}

		/// <summary>
		/// With both at 1, any cutVer ends as 1 after clamping: 0 or e.g. 3 becomes CURRVERSION.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Resets nTLVNum and calls construct on every one of the 16 entries, returning the first
		/// failing entry's error; nReserved is not touched.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
		tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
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
		/// On failure buffer and usedSize keep the caller's values; they are updated only after a
		/// successful pack.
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


			// The reserved block is written first and in full, whatever nTLVNum is.
			for(int i = 0; i< 12; ++i) {
				tErrorSc = destBuf.writeInt32(nReserved[i]);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}

			// Written before the range checks, so a rejected count's two bytes are already in
			// destBuf when the error returns.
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

			if(astTLVInfo.Length < nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Entries past nTLVNum are not written, so the output length depends on the count.
			for( int i=0; i<nTLVNum; ++i ) {
				tErrorSc = astTLVInfo[i].pack( ref destBuf, cutVer );
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}

			return tErrorSc;
		}

		/// <summary>
		/// Fixed constant, independent of nTLVNum.
		/// </summary>
		public uint getMaxNetSize() {
			return 166770;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
			if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = unpack( ref srcBuf, cutVer );
			// Set even on failure, reporting how far reading got.
			usedSize = srcBuf.getUsedSize();
			return tErrorSc;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if(0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if(BASEVERSION > cutVer) return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;


			for(int i = 0; i< 12; ++i) {
				tErrorSc = srcBuf.readInt32( ref nReserved[i]);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}

			// Stored before validation, so a count of e.g. -1 stays in nTLVNum after
			// TDR_ERR_MINUS_REFER_VALUE is returned.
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
			
			// Replaced only when too short, and then with exactly nTLVNum fresh entries; otherwise
			// existing entries are overwritten in place and those past the count keep their old
			// contents.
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
		/// Disables endian handling on srcBuf first, skips the count range checks that unpack
		/// makes, and reads all 16 entries, so the input must hold the full fixed-size layout.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer ) {
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if(0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if(BASEVERSION > cutVer) return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			for(int i = 0; i< 12; ++i) {
				tErrorSc = srcBuf.readInt32( ref nReserved[i]);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}

			tErrorSc = srcBuf.readInt16( ref nTLVNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			// Only a shorter array is replaced; a longer one keeps its extra entries untouched.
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

		public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref string buffer, int indent, char separator) {
			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = visualize( ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return tErrorSc;
		}

		/// <summary>
		/// Prints nReserved as one array line, then nTLVNum, then each non-null entry among the
		/// first nTLVNum with its index.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator) {
			tsf4g_tdr_csharp.TdrError.ErrorType tErrorSc = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printArray( ref destBuf, indent, separator, "[nReserved]", 12);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			// The 12 values follow printArray's output, each as a plain decimal with nothing
			// between them, e.g. 0 then 7 gives 07, and a single separator follows the last.
			for( int i = 0; i < 12; ++i ) {
				tErrorSc = destBuf.sprintf("{0:d}", this.nReserved[i]);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
			}

			tErrorSc = destBuf.sprintf( "{0}", separator);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
				return tErrorSc;
			}

			// Checked after nTLVNum is printed, so an out-of-range count appears before the error
			// returns.
			if(0 > nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(16 < nTLVNum)	{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for( int i = 0; i<nTLVNum; ++i ) {
				if(astTLVInfo[i] == null) continue;
				tErrorSc = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != tErrorSc ) {
					return tErrorSc;
				}
				// A negative indent is passed unchanged; otherwise entries nest one level deeper.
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
		/// The inner overload returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading, so sizeInfo is
		/// never assigned by either overload.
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
