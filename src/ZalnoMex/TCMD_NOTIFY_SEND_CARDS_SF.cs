/*
 * Serializes a message made of a counted list of up to 39 int cards, three int fields and a
 * counted list of up to 16 TSOTLVUNIT entries. It moves them to and from the tsf4g_tdr_csharp
 * buffer types. pack and unpack write or read only as many array elements as the counts say, after
 * checking each count against its bound. load instead reads a fixed layout of all 39 cards and all
 * 16 units whatever the counts hold. Each byte-array overload wraps the array in a TdrWriteBuf or
 * TdrReadBuf and delegates to the buffer overload. The buffer overload does the work and returns
 * the first non-success error code.
 */
namespace ZalnoMex
{
	public class TCMD_NOTIFY_SEND_CARDS_SF : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public static readonly uint	BASEVERSION = 1;
		public static readonly uint 	CURRVERSION = 1;
		/// <summary>
		/// Count of valid entries in m_cards; pack and unpack accept only 0 to 39.
		/// </summary>
		public int	iM_cardlenth;	
		/// <summary>
		/// Fixed capacity of 39; only the first iM_cardlenth entries are packed, unpacked or
		/// printed.
		/// </summary>
		public int[]	m_cards = new int[39];	
		public int	iNBankerTrumpNum;	
		public int	iNOtherTrumpNum;	
		public int	iNWhoIsBanker;	
		/// <summary>
		/// Count of valid entries in astTLVInfo, checked to lie in 0 to 16 before the units are
		/// processed.
		/// </summary>
		public short	nTLVNum;	
		public TSOTLVUNIT[]	astTLVInfo = new TSOTLVUNIT[16];	

		/// <summary>
		/// Fills all 16 unit slots up front so pack, unpack, load and construct can call into each
		/// entry without creating it first.
		/// </summary>
		public TCMD_NOTIFY_SEND_CARDS_SF()
		{
			for (int i=0; i<16; i++)
			{
				this.astTLVInfo[i] = new TSOTLVUNIT();
			}
		}


		/// <summary>
		/// Resets the scalar fields and counts to zero, then resets every unit and stops at the
		/// first unit that reports an error; m_cards contents are left as they are.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			iM_cardlenth = 0;
			iNBankerTrumpNum = 0;
			iNOtherTrumpNum = 0;
			iNWhoIsBanker = 0;
			nTLVNum = 0;

			for (int i=0; i<16; i++)
			{
				iRet = astTLVInfo[i].construct();
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			return iRet;
		}


		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
		/// written back only when packing succeeds, so on failure the caller's values stay
		/// untouched.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer==null || 0==buffer.GetLength(0) || size>buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destbuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destbuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destbuf.getBeginPtr();
				usedSize = destbuf.getUsedSize();
			}

			return iRet;
		}


		/// <summary>
		/// Fields are written in a fixed order (count, cards, three ints, short count, units), and
		/// unpack reads them in that same order. For iM_cardlenth 5 and nTLVNum 0, the output is 4
		/// + 5*4 + 12 + 2 = 38 bytes.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION; with both versions at
			// 1, any input ends up as 1.
			if (0 == cutVer || TCMD_NOTIFY_SEND_CARDS_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_NOTIFY_SEND_CARDS_SF.CURRVERSION;
			}

			if (TCMD_NOTIFY_SEND_CARDS_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// pack iM_cardlenth
			iRet = destBuf.writeInt32(iM_cardlenth);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

				// The count is written before it is range-checked, so a bad count leaves those 4
				// bytes in the buffer when the error is returned.
				if (0 > iM_cardlenth)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (39 < iM_cardlenth)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

			// Guards against m_cards having been replaced by a shorter array than the count
			// claims.
			if (this.m_cards.Length < this.iM_cardlenth)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for (int i=0; i<iM_cardlenth; ++i)
			{
				iRet = destBuf.writeInt32(m_cards[i]);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			// pack iNBankerTrumpNum
			iRet = destBuf.writeInt32(iNBankerTrumpNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// pack iNOtherTrumpNum
			iRet = destBuf.writeInt32(iNOtherTrumpNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// pack iNWhoIsBanker
			iRet = destBuf.writeInt32(iNWhoIsBanker);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// pack nTLVNum
			iRet = destBuf.writeInt16(nTLVNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

				if (0 > nTLVNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (16 < nTLVNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

			if (this.astTLVInfo.Length < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Each unit is packed with the same normalized cutVer, so nested units follow this
			// message's version choice.
			for (int i=0; i<nTLVNum; ++i)
			{
				iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}



			return iRet;
		}


		/// <summary>
		/// Returns a fixed constant rather than computing it from the fields.
		/// </summary>
		public uint getMaxNetSize()
		{
			uint MaxSize = 	166894;

			return MaxSize;
		}


		/// <summary>
		/// Unlike pack, usedSize is set even when unpacking fails, so it reports how far reading
		/// got before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer==null || 0==buffer.GetLength(0) || size>buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}


		/// <summary>
		/// Reads fields directly into this object in pack's order. On failure, the fields read so
		/// far stay overwritten and the rest keep their old values.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || TCMD_NOTIFY_SEND_CARDS_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_NOTIFY_SEND_CARDS_SF.CURRVERSION;
			}

			if (TCMD_NOTIFY_SEND_CARDS_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// unpack iM_cardlenth
			iRet = srcBuf.readInt32(ref iM_cardlenth);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

				// Both checks come before any element is read, so a count of 40 or -1 stops
				// decoding before m_cards is indexed.
				if (0 > iM_cardlenth)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (39 < iM_cardlenth)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

			// The array is only grown, never shrunk. With the default capacity of 39 and any count
			// up to 39 it is reused, and entries past the count keep stale values.
			if (this.m_cards.Length < this.iM_cardlenth)
			{
				this.m_cards = new int[iM_cardlenth];
			}

			for (int i=0; i<iM_cardlenth; ++i)
			{
				iRet = srcBuf.readInt32(ref m_cards[i]);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			// unpack iNBankerTrumpNum
			iRet = srcBuf.readInt32(ref iNBankerTrumpNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// unpack iNOtherTrumpNum
			iRet = srcBuf.readInt32(ref iNOtherTrumpNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// unpack iNWhoIsBanker
			iRet = srcBuf.readInt32(ref iNWhoIsBanker);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// unpack nTLVNum
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

				if (0 > nTLVNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (16 < nTLVNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

			// A replacement array is sized to exactly nTLVNum and filled with new units so the
			// loop below never meets a null slot.
			if (this.astTLVInfo.Length < this.nTLVNum)
			{
				this.astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i=0; i<nTLVNum; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}

			for (int i=0; i<nTLVNum; ++i)
			{
				iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}



			return iRet;
		}


		/// <summary>
		/// Same parameter checks and usedSize reporting as the byte-array unpack, but delegates to
		/// load.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer==null || 0==buffer.GetLength(0) || size>buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}


		/// <summary>
		/// Reads a fixed-size image: the card count, then all 39 cards, then the scalars, then all
		/// 16 units. The stored counts are not range-checked here, because no loop depends on them.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			// Called before any read so every value below is read through the buffer with its
			// endian handling switched off.
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || TCMD_NOTIFY_SEND_CARDS_SF.CURRVERSION < cutVer)
			{
				cutVer = TCMD_NOTIFY_SEND_CARDS_SF.CURRVERSION;
			}

			if (TCMD_NOTIFY_SEND_CARDS_SF.BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// unpack iM_cardlenth
			iRet = srcBuf.readInt32(ref iM_cardlenth);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Keeps at least 39 slots so reading every card below cannot index past the array.
			if (this.m_cards.Length < 39)
			{
				this.m_cards = new int[39];
			}
			for (int i=0; i<39; ++i)
			{
				iRet = srcBuf.readInt32(ref m_cards[i]);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			// unpack iNBankerTrumpNum
			iRet = srcBuf.readInt32(ref iNBankerTrumpNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// unpack iNOtherTrumpNum
			iRet = srcBuf.readInt32(ref iNOtherTrumpNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// unpack iNWhoIsBanker
			iRet = srcBuf.readInt32(ref iNWhoIsBanker);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// unpack nTLVNum
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// A replacement array is filled with new units because each slot is called through
			// with load below.
			if (this.astTLVInfo.Length < 16)
			{
				this.astTLVInfo = new TSOTLVUNIT[16];
				for (int i=0; i<16; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i=0; i<16; ++i)
			{
				iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}



			return iRet;
		}


		/// <summary>
		/// Builds into a fresh TdrVisualBuf and hands its text back through buffer even when an
		/// error stopped printing partway.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();

			return iRet;
		}


		/// <summary>
		/// Prints each field as a labelled line in field order, applying the same count bounds as
		/// pack. An out-of-range count ends the output right after that count is printed.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
		{

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


			// visualize iM_cardlenth
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_cardlenth]", "{0:d}", iM_cardlenth);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

				if (0 > iM_cardlenth)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (39 < iM_cardlenth)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
			// Prints the array header with its element count; the loop then appends each card
			// value and a separator ends the list.
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_cards]", iM_cardlenth);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			for (int i=0; i<iM_cardlenth; ++i)
			{
				iRet = destBuf.sprintf("{0:d}", m_cards[i]);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// visualize iNBankerTrumpNum
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNBankerTrumpNum]", "{0:d}", iNBankerTrumpNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// visualize iNOtherTrumpNum
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNOtherTrumpNum]", "{0:d}", iNOtherTrumpNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// visualize iNWhoIsBanker
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNWhoIsBanker]", "{0:d}", iNWhoIsBanker);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// visualize nTLVNum
			iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

				if (0 > nTLVNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (16 < nTLVNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
			for (int i=0; i<nTLVNum; ++i)
			{
				// Null slots are skipped, so a partly filled array still prints its remaining
				// entries.
				if (null == astTLVInfo[i])
				{
					continue;
				}

				iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				// A negative indent is passed to nested units unchanged, while a non-negative
				// indent grows by one per nesting level.
				if (0 > indent)
				{
					iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					iRet = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
				}

				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}



			return iRet;

		}


		/// <summary>
		/// Validates the array and size, then returns whatever the buffer overload returns;
		/// sizeInfo is never written.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf bufPtr = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.getSizeInfo(bufPtr, ref sizeInfo);

			return iRet;
		}


		/// <summary>
		/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for every input without reading srcBuf, so callers
		/// cannot get a size from this message.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}


  }
}
