/*
 * Two message types convert between public fields and binary buffers through the tsf4g_tdr_csharp
 * buffers: a list of private-room records with a day's score and update time, and a request
 * holding a seat number and up to 16 TLV units. Each type has two wire paths. pack and unpack
 * write or read the count and then only that many nested elements. load turns off the buffer's
 * endian handling and reads every array slot whatever the count says. Each byte-array overload
 * checks the buffer, wraps it in a TdrWriteBuf or TdrReadBuf and calls the buffer overload, and
 * visualize prints the same fields as indented text.
 */
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
    /**
     *  \brief CS玩家私人房记录列表定义
     */
    public class HLSJPrivateRoomRecordList : tsf4g_csharp_interface, IPackable, IUnpackable
    {
			/// <summary>
			/// Fills all 10 slots with fresh records, so pack, unpack and load can call methods on
			/// any slot up to 10 without first creating it.
			/// </summary>
			public HLSJPrivateRoomRecordList ()
			{
				astRoomList = new HLSJPrivateRoomRecord[10];
				for( int i = 0; i < 10; i++ )
				{
					astRoomList[i] = new HLSJPrivateRoomRecord();
				}
			}
			
			public static readonly uint BASEVERSION = 1;
			public static readonly uint CURRVERSION = 1;
			/// <summary>
			/// Returns no error and leaves every field as it is, unlike
			/// TCMD_REQUEST_KICK_PLAYER.construct, which resets its fields.
			/// </summary>
			public TdrError.ErrorType construct ()
			{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
				
				return ret;
			}
			
			/// <summary>
			/// Rejects a null or empty buffer, or a size larger than the array, before any writing.
			/// buffer and usedSize are replaced only when packing succeeds, so on failure usedSize
			/// keeps the caller's value.
			/// </summary>
			public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if( null == buffer || 0 == buffer.GetLength( 0 ) || size > buffer.GetLength(0) )
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				
				TdrWriteBuf srcBuf = new TdrWriteBuf (ref buffer, size);
				TdrError.ErrorType ret = pack (ref srcBuf, cutVer);
				
				if (TdrError.ErrorType.TDR_NO_ERROR == ret)
				{
					buffer = srcBuf.getBeginPtr ();
					usedSize = srcBuf.getUsedSize ();
				}
				
				return ret;
			}
			
			public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
			{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

				// A cutVer of 0 or above CURRVERSION becomes CURRVERSION. For example, 0 or 5 both
				// become 1, and the result is then compared with BASEVERSION.
				if( 0 == cutVer || CURRVERSION < cutVer )
				{
					cutVer = CURRVERSION;
				}
				if( BASEVERSION > cutVer )
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}

					// Wire order is the 4-byte score, the 4-byte time, one count byte, then
					// chRoomNum nested records; unpack must read in the same order.
					ret = destBuf.writeInt32 (iTodayScore);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

					ret = destBuf.writeInt32 (iLastUpdateTime);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

					ret = destBuf.writeInt8 (chRoomNum);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// The count byte is already in destBuf when these range checks run, so a failing
				// count leaves a partly written buffer.
				if (0 > chRoomNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (10 < chRoomNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				if (astRoomList.Length < chRoomNum)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				// Only the first chRoomNum records are written, so a count of 3 sends slots 0 to 2
				// and ignores the other 7.
				for( int i = 0; i < chRoomNum; i++ )
				{
					ret = astRoomList[i].pack(ref destBuf, cutVer);
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				return ret;
			}
			
			/// <summary>
			/// Returns a fixed constant that does not depend on chRoomNum.
			/// </summary>
			public uint getMaxNetSize()
			{
				return 18609;
			}
			
			/// <summary>
			/// usedSize is set even when unpacking fails, so it shows how far reading got.
			/// </summary>
			public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if( null == buffer || 0 == buffer.GetLength( 0 ) || size > buffer.GetLength(0) )
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				
				TdrReadBuf rBuf = new TdrReadBuf (ref buffer, size);

				TdrError.ErrorType ret = unpack (ref rBuf, cutVer);
				usedSize = rBuf.getUsedSize ();
				return ret;
			}
			
			public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
			{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

				if( 0 == cutVer || CURRVERSION < cutVer )
				{
					cutVer = CURRVERSION;
				}
				if( BASEVERSION > cutVer )
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}

					ret = srcBuf.readInt32 (ref iTodayScore);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

					ret = srcBuf.readInt32 (ref iLastUpdateTime);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

					ret = srcBuf.readInt8 (ref chRoomNum);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				if (0 > chRoomNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (10 < chRoomNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				// A shorter array is replaced only by one of exactly chRoomNum fresh records. For
				// example, a public 3-slot array and a count of 5 give 5 new records, and the old
				// ones are dropped.
				if (astRoomList.Length < chRoomNum)
				{
					astRoomList = new HLSJPrivateRoomRecord[chRoomNum];
					for( int i = 0; i < chRoomNum; i++ )
					{
						astRoomList[i] = new HLSJPrivateRoomRecord();
					}
				}
				// Slots past chRoomNum in a reused array are not touched and keep whatever an
				// earlier call put there.
				for( int i = 0; i < chRoomNum; i++ )
				{
					ret = astRoomList[i].unpack(ref srcBuf, cutVer);
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				return ret;
			}
			
			public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if( null == buffer || 0 == buffer.GetLength( 0 ) || size > buffer.GetLength(0) )
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				
				TdrReadBuf rBuf = new TdrReadBuf (ref buffer, size);

				TdrError.ErrorType ret = load (ref rBuf, cutVer);
				usedSize = rBuf.getUsedSize ();
				return ret;
			}
			
			public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
			{
				// Called before any field is read, so every read below, including the nested
				// loads, sees the buffer with endian handling off.
				srcBuf.disableEndian ();
				
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
				if( 0 == cutVer || CURRVERSION < cutVer )
				{
					cutVer = CURRVERSION;
				}
				if( BASEVERSION > cutVer )
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
					ret = srcBuf.readInt32 (ref iTodayScore);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				
					ret = srcBuf.readInt32 (ref iLastUpdateTime);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				
					// Unlike unpack, the count read here is not range-checked and does not limit
					// how many records follow.
					ret = srcBuf.readInt8 (ref chRoomNum);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// The fixed layout needs 10 slots. A shorter array, such as one unpack sized to
				// the count, is replaced by 10 fresh records.
				if (astRoomList.Length < 10)
				{
					astRoomList = new HLSJPrivateRoomRecord[10];
					for( int i = 0; i < 10; i++ )
					{
						astRoomList[i] = new HLSJPrivateRoomRecord();
					}
				}
				// All 10 records are read in turn, and the first failing one stops the loop with
				// its error.
				for( int i = 0; i < 10; i++ )
				{
					ret = astRoomList[i].load(ref srcBuf, cutVer);
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				return ret;
			}
			
			public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
			{
				TdrVisualBuf visualBuf= new TdrVisualBuf();
				
				TdrError.ErrorType ret = visualize(ref visualBuf, indent, separator);
				buffer = visualBuf.getVisualBuf();
				
				return ret;
			}
			
			/// <summary>
			/// Prints the fields in wire order, each through printVariable with its bracketed name
			/// and format.
			/// </summary>
			public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent , char separator)
			{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

				ret = TdrBufUtil.printVariable( ref destBuf, indent, separator, "[iTodayScore]", "{0:d}", (iTodayScore));
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				ret = TdrBufUtil.printVariable( ref destBuf, indent, separator, "[iLastUpdateTime]", "{0:d}", (iLastUpdateTime));
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				// The count is printed as two hex digits, so 10 appears as 0x0a.
				ret = TdrBufUtil.printVariable( ref destBuf, indent, separator, "[chRoomNum]", "0x{0:x2}", (chRoomNum));
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// The count gets the same range checks as pack, so an out-of-range count stops the
				// output after the count line.
				if (0 > chRoomNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (10 < chRoomNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				for( int i = 0; i < chRoomNum; i++ )
				{
					// A null slot is skipped silently, and no header line is printed for it.
					if( null == astRoomList[i] )
					{
						continue;
					}
					ret = TdrBufUtil.printVariable( ref destBuf, indent, separator, "[astRoomList]", i, true);
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				
					// A negative indent is passed to nested records unchanged, and a non-negative
					// one is increased by 1 for each nesting level.
					if( 0 > indent )
					{
						ret = astRoomList[i].visualize(ref destBuf, indent, separator);
					}
					else
					{
						ret = astRoomList[i].visualize(ref destBuf, indent+1, separator);
					}
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				return ret;
			}
			
			/// <summary>
			/// Rejects an empty buffer or an oversized size, then wraps the buffer and delegates.
			/// </summary>
			public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
			{
				if( 0 == buffer.GetLength( 0 ) || size > buffer.GetLength(0) )
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				
				TdrReadBuf rBuf = new TdrReadBuf (ref buffer, size);

				TdrError.ErrorType ret = getSizeInfo(rBuf, ref sizeInfo);
				
				return ret;
			}
			
			public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
			{
				
				// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or setting
				// sizeInfo.
				return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
			}
	
        public int iTodayScore;        /**< 当天积分*/

        public int iLastUpdateTime;        /**< 最近更新时间*/

			/// <summary>
			/// Number of records that pack, unpack and visualize handle. Those three methods only
			/// accept values from 0 to 10.
			/// </summary>
			public sbyte chRoomNum;/**< 记录数目*/

        /// <summary>
        /// Holds 10 records after construction and load, and may hold exactly chRoomNum records
        /// after unpack grows it.
        /// </summary>
        public HLSJPrivateRoomRecord[] astRoomList;        /**< 记录列表*/

    }

    /**
     *  \brief 请求踢出玩家
     */
    public class TCMD_REQUEST_KICK_PLAYER : tsf4g_csharp_interface, IPackable, IUnpackable
    {
			/// <summary>
			/// Creates all 16 TLV units up front so construct, load and the count-bounded loops can
			/// use any slot.
			/// </summary>
			public TCMD_REQUEST_KICK_PLAYER ()
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for( int i = 0; i < 16; i++ )
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			
			public static readonly uint BASEVERSION = 1;
			public static readonly uint CURRVERSION = 1;
			public TdrError.ErrorType construct ()
			{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
				// Resets both numbers and then every one of the 16 units, returning the first
				// error a unit reports.
				nKickPlayerSeatID = 0;
				nTLVNum = 0;
				
				for( int i = 0; i < 16; i++ )
				{
					ret = astTLVInfo[i].construct();
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				
				return ret;
			}
			
			/// <summary>
			/// Same checks as the list's byte-array pack: the buffer and usedSize change only on
			/// success.
			/// </summary>
			public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if( null == buffer || 0 == buffer.GetLength( 0 ) || size > buffer.GetLength(0) )
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				
				TdrWriteBuf srcBuf = new TdrWriteBuf (ref buffer, size);
				TdrError.ErrorType ret = pack (ref srcBuf, cutVer);
				
				if (TdrError.ErrorType.TDR_NO_ERROR == ret)
				{
					buffer = srcBuf.getBeginPtr ();
					usedSize = srcBuf.getUsedSize ();
				}
				
				return ret;
			}
			
			public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
			{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

				if( 0 == cutVer || CURRVERSION < cutVer )
				{
					cutVer = CURRVERSION;
				}
				if( BASEVERSION > cutVer )
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}

					// Wire order is the 2-byte seat number, the 2-byte count, then nTLVNum units.
					ret = destBuf.writeInt16 (nKickPlayerSeatID);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

					ret = destBuf.writeInt16 (nTLVNum);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// Both range checks run after the count is already written to destBuf.
				if (0 > nTLVNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (16 < nTLVNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				if (astTLVInfo.Length < nTLVNum)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				// Units past nTLVNum are not written, so a count of 0 sends only the two shorts.
				for( int i = 0; i < nTLVNum; i++ )
				{
					ret = astTLVInfo[i].pack(ref destBuf, cutVer);
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				return ret;
			}
			
			public uint getMaxNetSize()
			{
				// Returns a fixed constant that does not depend on nTLVNum.
				return 166724;
			}
			
			public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if( null == buffer || 0 == buffer.GetLength( 0 ) || size > buffer.GetLength(0) )
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				
				TdrReadBuf rBuf = new TdrReadBuf (ref buffer, size);

				TdrError.ErrorType ret = unpack (ref rBuf, cutVer);
				// Set whether or not unpacking succeeded.
				usedSize = rBuf.getUsedSize ();
				return ret;
			}
			
			public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
			{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

				if( 0 == cutVer || CURRVERSION < cutVer )
				{
					cutVer = CURRVERSION;
				}
				if( BASEVERSION > cutVer )
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}

					ret = srcBuf.readInt16 (ref nKickPlayerSeatID);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

					ret = srcBuf.readInt16 (ref nTLVNum);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				if (0 > nTLVNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (16 < nTLVNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				// An array shorter than the count is replaced by exactly nTLVNum fresh units.
				// Otherwise the existing units are refilled in place and later slots are left as
				// they were.
				if (astTLVInfo.Length < nTLVNum)
				{
					astTLVInfo = new TSOTLVUNIT[nTLVNum];
					for( int i = 0; i < nTLVNum; i++ )
					{
						astTLVInfo[i] = new TSOTLVUNIT();
					}
				}
				for( int i = 0; i < nTLVNum; i++ )
				{
					ret = astTLVInfo[i].unpack(ref srcBuf, cutVer);
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				return ret;
			}
			
			public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if( null == buffer || 0 == buffer.GetLength( 0 ) || size > buffer.GetLength(0) )
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				
				TdrReadBuf rBuf = new TdrReadBuf (ref buffer, size);

				TdrError.ErrorType ret = load (ref rBuf, cutVer);
				usedSize = rBuf.getUsedSize ();
				return ret;
			}
			
			public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
			{
				// Endian handling is turned off before the seat number is read, unlike the unpack
				// path.
				srcBuf.disableEndian ();
				
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
				if( 0 == cutVer || CURRVERSION < cutVer )
				{
					cutVer = CURRVERSION;
				}
				if( BASEVERSION > cutVer )
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				
					ret = srcBuf.readInt16 (ref nKickPlayerSeatID);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				
					ret = srcBuf.readInt16 (ref nTLVNum);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// Restores a full 16-unit array if an earlier unpack left a shorter one.
				if (astTLVInfo.Length < 16)
				{
					astTLVInfo = new TSOTLVUNIT[16];
					for( int i = 0; i < 16; i++ )
					{
						astTLVInfo[i] = new TSOTLVUNIT();
					}
				}
				// Reads all 16 units whatever nTLVNum holds, which keeps the load layout at a
				// fixed length.
				for( int i = 0; i < 16; i++ )
				{
					ret = astTLVInfo[i].load(ref srcBuf, cutVer);
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				return ret;
			}
			
			public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
			{
				TdrVisualBuf visualBuf= new TdrVisualBuf();
				
				TdrError.ErrorType ret = visualize(ref visualBuf, indent, separator);
				buffer = visualBuf.getVisualBuf();
				
				return ret;
			}
			
			public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent , char separator)
			{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

				ret = TdrBufUtil.printVariable( ref destBuf, indent, separator, "[nKickPlayerSeatID]", "{0:d}", (nKickPlayerSeatID));
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				ret = TdrBufUtil.printVariable( ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", (nTLVNum));
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// An out-of-range count ends the output after the two numbers have been printed.
				if (0 > nTLVNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (16 < nTLVNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				for( int i = 0; i < nTLVNum; i++ )
				{
					// Null units are skipped with no header line.
					if( null == astTLVInfo[i] )
					{
						continue;
					}
					ret = TdrBufUtil.printVariable( ref destBuf, indent, separator, "[astTLVInfo]", i, true);
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				
					// A negative indent goes to each unit unchanged, and otherwise the unit is
					// printed one level deeper.
					if( 0 > indent )
					{
						ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
					}
					else
					{
						ret = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
					}
					if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return ret;
					}
				}
				return ret;
			}
			
			/// <summary>
			/// Checks the buffer length and size, then defers to the overload below.
			/// </summary>
			public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
			{
				if( 0 == buffer.GetLength( 0 ) || size > buffer.GetLength(0) )
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				
				TdrReadBuf rBuf = new TdrReadBuf (ref buffer, size);

				TdrError.ErrorType ret = getSizeInfo(rBuf, ref sizeInfo);
				
				return ret;
			}
			
			public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
			{
				
				// Always reports TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo untouched.
				return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
			}
	
        public short nKickPlayerSeatID;        /**< 座位号*/

        /// <summary>
        /// Number of TLV units that pack, unpack and visualize process. These methods require a
        /// value from 0 to 16.
        /// </summary>
        public short nTLVNum;        /**< 元素个数*/

			/// <summary>
			/// Holds 16 units after construction and load, and may be sized to nTLVNum after
			/// unpack.
			/// </summary>
			public TSOTLVUNIT[] astTLVInfo;/**< TLV 数据 16*/

    }

}
