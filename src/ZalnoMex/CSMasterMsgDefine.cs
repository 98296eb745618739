/*
 * Defines three message records that the TDR library turns into bytes and back: a score-order
 * replay record with a variable list of up to 32 values, a friend-card replay record with up to 16
 * values, and a settlement config of three integers. Each type writes its fields in declaration
 * order through pack and reads them back in the same order through unpack. For the two list types,
 * load reads a fixed layout that always covers the full array capacity. The byte[] overloads wrap
 * the caller's array in a TdrWriteBuf or TdrReadBuf and delegate to the buffer overloads, and
 * visualize renders the same fields as labelled text. Every step returns the first ErrorType that
 * is not TDR_NO_ERROR.
 */
using System;
using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;
namespace ZalnoMex
{
    /// <summary>
    /// Holds one order-score replay state. nOrderScoreLen says how many leading entries of
    /// OrderScoreList are meaningful, and pack, unpack and visualize all require it to lie in
    /// 0..32.
    /// </summary>
    public class TOrderScoreReplayInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
	    public Int16  nOrderScoreDouble; /* 0- no , 1- yes*/ 
	    public Int16  nOrderScoreQuad; /* 0- no , 1- yes*/ 
	    /// <summary>
	    /// Count of valid entries at the front of OrderScoreList. pack and unpack reject values
	    /// below 0 or above 32, while load reads it without any check.
	    /// </summary>
	    public Int16  nOrderScoreLen;
	    /// <summary>
	    /// Only the first nOrderScoreLen entries travel through pack and unpack, but load always
	    /// fills all 32.
	    /// </summary>
	    public Int16[]  OrderScoreList;
	    public Int16  nStartSeatID;
	    public Int16  nCurSeatID;
	    public Int16  nLastOrderScore;
	    public Int16  nRatio; /* 获赢比例（本局获赢分/起始分）*/ 
        public TOrderScoreReplayInfo()
	    {
		    // Pre-sizing to the 32-entry maximum lets pack pass its array-length check for every
		    // legal count. If the array is replaced with a shorter one, pack fails with
		    // TDR_ERR_VAR_ARRAY_CONFLICT once the count exceeds its length.
		    OrderScoreList=new Int16[32];
	    }
        /// <summary>
        /// Both version constants are 1, so after clamping in pack, unpack and load every cutVer
        /// becomes 1 and the too-small branch cannot fire. cutVer is not consulted again for
        /// individual fields.
        /// </summary>
        public const uint BASEVERSION = 1;
        public const uint CURRVERSION = 1;
        /// <summary>
        /// Does no work and always reports success.
        /// </summary>
        public  ErrorType construct ()
        {
            ErrorType iRet = ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public  ErrorType pack ( ref byte[] buffer,  int size,  ref int usedSize,  uint cutVer)
        {
            // Rejects a null or empty array and a size larger than the array. A size smaller than
            // the array is accepted and passed on to the write buffer.
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size );

            ErrorType iRet = pack(ref destBuf, cutVer);
            if(ErrorType.TDR_NO_ERROR == iRet)
            {
                // Output values are copied back only on success. On failure, usedSize keeps
                // whatever the caller passed in.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
	             
            }
            return iRet;
        } 
        /// <summary>
        /// Writes the compact form: three header shorts, then nOrderScoreLen list entries, then
        /// four trailing shorts. At two bytes per Int16, as getMaxNetSize counts them, a count of 3
        /// gives 6 + 6 + 8 = 20 bytes.
        /// </summary>
        public  ErrorType pack (ref TdrWriteBuf destBuf,  uint cutVer)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means the current version, and any request newer than this type knows
            // is lowered to it: 0 becomes 1 and 7 becomes 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer =  CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        iRet = destBuf.writeInt16 (nOrderScoreDouble);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
iRet = destBuf.writeInt16 (nOrderScoreQuad);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
iRet = destBuf.writeInt16 (nOrderScoreLen);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
    // The count is validated after it has been written. It is checked first against the 0..32
    // limit and then against the actual array length.
    if ( 0 > nOrderScoreLen)
    {
	return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    
    if ( 32 < nOrderScoreLen)
    {
	return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    if ( OrderScoreList.Length < nOrderScoreLen )
    {
        return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }

    // Only the first nOrderScoreLen entries are written, so the wire size varies with the count
    // and trailing array slots are ignored.
    for (int i_nOrderScoreList = 0; i_nOrderScoreList < nOrderScoreLen; i_nOrderScoreList++)
    {
        iRet = destBuf.writeInt16 (OrderScoreList[i_nOrderScoreList]);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }
// The four trailing fields follow the variable list directly, so a reader must know the count to
// find where they start.
iRet = destBuf.writeInt16 (nStartSeatID);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
iRet = destBuf.writeInt16 (nCurSeatID);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
iRet = destBuf.writeInt16 (nLastOrderScore);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
iRet = destBuf.writeInt16 (nRatio);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }

            return iRet; 
        }
        /// <summary>
        /// Returns the size with the list at full capacity: 2 + 2 + 2 + 64 + 2 + 2 + 2 + 2 = 78
        /// bytes. This is also the amount load consumes, because load always reads all 32 entries.
        /// </summary>
        public uint getMaxNetSize ( )
        {
            uint iMaxSize = 0;

	iMaxSize += sizeof(Int16); /*nOrderScoreDouble */ 
	iMaxSize += sizeof(Int16); /*nOrderScoreQuad */ 
	iMaxSize += sizeof(Int16); /*nOrderScoreLen */ 
	iMaxSize += sizeof(Int16)*32; /*OrderScoreList */
	iMaxSize += sizeof(Int16); /*nStartSeatID */ 
	iMaxSize += sizeof(Int16); /*nCurSeatID */ 
	iMaxSize += sizeof(Int16); /*nLastOrderScore */ 
	iMaxSize += sizeof(Int16); /*nRatio */ 

            return iMaxSize;
        }
        public  ErrorType unpack (ref byte[] buffer ,  int size, ref int  usedSize ,  uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size );

            ErrorType iRet = unpack ( ref srcBuf,  cutVer);
            // usedSize is set even when unpack fails, so it then reports how far reading got
            // before the error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Mirrors pack field for field, so any change to the write order in pack must be matched
        /// here.
        /// </summary>
        public  ErrorType unpack (ref TdrReadBuf srcBuf,  uint cutVer)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer =  CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt16 (ref nOrderScoreDouble);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            iRet = srcBuf.readInt16 (ref nOrderScoreQuad);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            iRet = srcBuf.readInt16 (ref nOrderScoreLen);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


    // The same 0..32 bound as pack guards the read. A stored count outside it stops decoding
    // before any list entry is read, leaving the header fields already overwritten.
    if ( 0 > nOrderScoreLen)
    {
	return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    
    if ( 32 < nOrderScoreLen)
    {
	return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    // The array is replaced only when too short, and then with exactly nOrderScoreLen slots. For
    // example, a 10-slot array meeting a count of 20 becomes a 20-slot array. When the array is
    // already long enough, slots past the count keep their earlier values.
    if (OrderScoreList.Length < nOrderScoreLen)
    {
        OrderScoreList = new Int16[nOrderScoreLen];
    }

    for (int i_nOrderScoreList = 0; i_nOrderScoreList < nOrderScoreLen; i_nOrderScoreList++)
    {
        iRet = srcBuf.readInt16 (ref OrderScoreList[i_nOrderScoreList]);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }

            iRet = srcBuf.readInt16 (ref nStartSeatID);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            iRet = srcBuf.readInt16 (ref nCurSeatID);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            iRet = srcBuf.readInt16 (ref nLastOrderScore);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            iRet = srcBuf.readInt16 (ref nRatio);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            return iRet;
        }
        public  ErrorType load (ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads a fixed-size image instead of the compact one. The count is read but not
        /// range-checked, and exactly 32 list entries follow whatever its value.
        /// </summary>
        public  ErrorType load (ref TdrReadBuf srcBuf,  uint cutVer)
        { 
            // disableEndian is applied to the caller's buffer before any read and is not undone
            // here, so the buffer keeps that setting after load returns.
            srcBuf.disableEndian ();
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt16 (ref nOrderScoreDouble);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }
            iRet = srcBuf.readInt16 (ref nOrderScoreQuad);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }
            iRet = srcBuf.readInt16 (ref nOrderScoreLen);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }

    // Makes room for the 32 entries the fixed image always carries. A longer array is kept, and
    // its slots past 32 are left untouched.
    if (OrderScoreList.Length < 32)
    {
        OrderScoreList = new Int16[32];
    }

    // All 32 slots are read even when nOrderScoreLen is smaller. A count of 3 still consumes 64
    // bytes of list data, for 78 bytes in all.
    for (int i_nOrderScoreList = 0; i_nOrderScoreList < 32; i_nOrderScoreList++)
    {
        iRet = srcBuf.readInt16 (ref OrderScoreList[i_nOrderScoreList]);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }
            iRet = srcBuf.readInt16 (ref nStartSeatID);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }
            iRet = srcBuf.readInt16 (ref nCurSeatID);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }
            iRet = srcBuf.readInt16 (ref nLastOrderScore);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }
            iRet = srcBuf.readInt16 (ref nRatio);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }

            return iRet;
        }
        /// <summary>
        /// Collects the text form into a fresh TdrVisualBuf and hands back its string even when
        /// rendering failed partway.
        /// </summary>
        public ErrorType visualize ( ref string buffer,  int indent,  char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();

            ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }
        public ErrorType visualize ( ref TdrVisualBuf destBuf,  int indent,  char separator)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;
    		
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[nOrderScoreDouble]","{0:d}",nOrderScoreDouble);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[nOrderScoreQuad]","{0:d}",nOrderScoreQuad);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[nOrderScoreLen]","{0:d}",nOrderScoreLen);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}


    // The bounds check comes after the count line is printed. An out-of-range count yields text
    // that ends at the nOrderScoreLen line, together with an error code.
    if ( 0 > nOrderScoreLen)
    {
	return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    
    if ( 32 < nOrderScoreLen)
    {
	return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    // Prints the array label with its count, then each element through sprintf, then one separator
    // to close the array line. The separator is printed even for a count of 0.
    iRet = TdrBufUtil.printArray( ref destBuf, indent, separator, "[OrderScoreList]", nOrderScoreLen);
    if ( ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }

    for (int i_nOrderScoreList = 0; i_nOrderScoreList < nOrderScoreLen; i_nOrderScoreList++)
    {

            iRet = destBuf.sprintf("{0:d}",OrderScoreList[i_nOrderScoreList]);
            if (ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

    }
            iRet = destBuf.sprintf("{0}",separator);
            if (ErrorType.TDR_NO_ERROR != iRet)
            {
                 return iRet;
            }
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[nStartSeatID]","{0:d}",nStartSeatID);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[nCurSeatID]","{0:d}",nCurSeatID);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[nLastOrderScore]","{0:d}",nLastOrderScore);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[nRatio]","{0:d}",nRatio);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
            return iRet; 
        }
        /// <summary>
        /// Unlike the other byte[] wrappers, this one does not test for null, so a null buffer
        /// throws inside GetLength instead of returning an error code.
        /// </summary>
        public ErrorType getSizeInfo ( byte[] buffer ,  int size , ref uint  sizeInfo )
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );

            ErrorType iRet = getSizeInfo(srcBuf,ref sizeInfo );
            return iRet;
        }
        /// <summary>
        /// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged, whatever the
        /// buffer holds.
        /// </summary>
        public ErrorType getSizeInfo ( TdrReadBuf srcBuf, ref uint  sizeInfo )
        {
            return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
    /// <summary>
    /// Same scheme as the order-score record with a single variable list. nSetFriendCardLen says
    /// how many of the SetFriendCardList slots are meaningful, within 0..16 for pack, unpack and
    /// visualize.
    /// </summary>
    public class TSetFriendReplayInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
	    public Int16  nSetFriendCardLen;
	    public Int16[]  SetFriendCardList;
        public TSetFriendReplayInfo()
	    {
		    // A capacity of 16 matches the limit that pack and unpack enforce on
		    // nSetFriendCardLen, so the constructed object can pack any legal count.
		    SetFriendCardList=new Int16[16];
	    }
        public const uint BASEVERSION = 1;
        public const uint CURRVERSION = 1;
        public  ErrorType construct ()
        {
            ErrorType iRet = ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public  ErrorType pack ( ref byte[] buffer,  int size,  ref int usedSize,  uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size );

            ErrorType iRet = pack(ref destBuf, cutVer);
            if(ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
	             
            }
            return iRet;
        } 
        /// <summary>
        /// The wire form is the count followed by that many Int16 entries. A count of 5 gives 2 +
        /// 10 = 12 bytes, and a count of 0 writes just the two-byte count.
        /// </summary>
        public  ErrorType pack (ref TdrWriteBuf destBuf,  uint cutVer)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer =  CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        iRet = destBuf.writeInt16 (nSetFriendCardLen);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
    // Rejects counts outside 0..16, then rejects a count longer than the actual array, which only
    // happens if SetFriendCardList has been replaced with a shorter array.
    if ( 0 > nSetFriendCardLen)
    {
	return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    
    if ( 16 < nSetFriendCardLen)
    {
	return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    if ( SetFriendCardList.Length < nSetFriendCardLen )
    {
        return ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }

    for (int i_nSetFriendCardList = 0; i_nSetFriendCardList < nSetFriendCardLen; i_nSetFriendCardList++)
    {
        iRet = destBuf.writeInt16 (SetFriendCardList[i_nSetFriendCardList]);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }

            return iRet; 
        }
        /// <summary>
        /// Full-capacity size is 2 + 16 * 2 = 34 bytes, which is also what load always reads.
        /// </summary>
        public uint getMaxNetSize ( )
        {
            uint iMaxSize = 0;

	iMaxSize += sizeof(Int16); /*nSetFriendCardLen */ 
	iMaxSize += sizeof(Int16)*16; /*SetFriendCardList */

            return iMaxSize;
        }
        public  ErrorType unpack (ref byte[] buffer ,  int size, ref int  usedSize ,  uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size );

            ErrorType iRet = unpack ( ref srcBuf,  cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads the count, checks it against 0..16, then reads exactly that many entries, in the
        /// same order pack writes them.
        /// </summary>
        public  ErrorType unpack (ref TdrReadBuf srcBuf,  uint cutVer)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer =  CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt16 (ref nSetFriendCardLen);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


    if ( 0 > nSetFriendCardLen)
    {
	return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    
    if ( 16 < nSetFriendCardLen)
    {
	return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    // Grows the array to exactly the count only when it is too short. Slots beyond the count keep
    // the values they had from earlier use.
    if (SetFriendCardList.Length < nSetFriendCardLen)
    {
        SetFriendCardList = new Int16[nSetFriendCardLen];
    }

    for (int i_nSetFriendCardList = 0; i_nSetFriendCardList < nSetFriendCardLen; i_nSetFriendCardList++)
    {
        iRet = srcBuf.readInt16 (ref SetFriendCardList[i_nSetFriendCardList]);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }

            return iRet;
        }
        public  ErrorType load (ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads the fixed image: the count is read unchecked, then all 16 entries. Even a count of
        /// 0 consumes 34 bytes.
        /// </summary>
        public  ErrorType load (ref TdrReadBuf srcBuf,  uint cutVer)
        { 
            srcBuf.disableEndian ();
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt16 (ref nSetFriendCardLen);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }

    // Makes sure all 16 fixed slots exist before reading into them by reference.
    if (SetFriendCardList.Length < 16)
    {
        SetFriendCardList = new Int16[16];
    }

    for (int i_nSetFriendCardList = 0; i_nSetFriendCardList < 16; i_nSetFriendCardList++)
    {
        iRet = srcBuf.readInt16 (ref SetFriendCardList[i_nSetFriendCardList]);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }

            return iRet;
        }
        public ErrorType visualize ( ref string buffer,  int indent,  char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();

            ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }
        /// <summary>
        /// Prints the count before validating it, then the array label and elements, so a bad count
        /// produces partial text plus an error code.
        /// </summary>
        public ErrorType visualize ( ref TdrVisualBuf destBuf,  int indent,  char separator)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;
    		
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[nSetFriendCardLen]","{0:d}",nSetFriendCardLen);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}


    if ( 0 > nSetFriendCardLen)
    {
	return ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    
    if ( 16 < nSetFriendCardLen)
    {
	return ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    iRet = TdrBufUtil.printArray( ref destBuf, indent, separator, "[SetFriendCardList]", nSetFriendCardLen);
    if ( ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }

    for (int i_nSetFriendCardList = 0; i_nSetFriendCardList < nSetFriendCardLen; i_nSetFriendCardList++)
    {

            iRet = destBuf.sprintf("{0:d}",SetFriendCardList[i_nSetFriendCardList]);
            if (ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

    }
            // A separator closes the array line even when the count is 0 and no element was
            // printed.
            iRet = destBuf.sprintf("{0}",separator);
            if (ErrorType.TDR_NO_ERROR != iRet)
            {
                 return iRet;
            }

            return iRet; 
        }
        /// <summary>
        /// Like the order-score wrapper, this one skips the null test, so a null buffer throws
        /// rather than returning TDR_ERR_INVALID_BUFFER_PARAMETER.
        /// </summary>
        public ErrorType getSizeInfo ( byte[] buffer ,  int size , ref uint  sizeInfo )
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );

            ErrorType iRet = getSizeInfo(srcBuf,ref sizeInfo );
            return iRet;
        }
        /// <summary>
        /// Always reports TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading the buffer.
        /// </summary>
        public ErrorType getSizeInfo ( TdrReadBuf srcBuf, ref uint  sizeInfo )
        {
            return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
    /// <summary>
    /// Three Int32 settlement settings with no variable part. pack, unpack and load all handle the
    /// same three fields in the same order.
    /// </summary>
    public class TLVSettleConfig : tsf4g_csharp_interface, IPackable, IUnpackable
    {
	    public Int32  iTicket; /* 开房门票*/ 
	    public Int32  iScoreToMoney; /* 输赢对钻石比例*/ 
	    public Int32  iMaxWinLose; /* 最大赢取上限*/ 
        public const uint BASEVERSION = 1;
        public const uint CURRVERSION = 1;
        public  ErrorType construct ()
        {
            ErrorType iRet = ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public  ErrorType pack (ref byte[]buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size );

            ErrorType iRet = pack(ref destBuf, cutVer);
            if(ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
	             
            }
            return iRet;
        } 
        /// <summary>
        /// Writes iTicket, iScoreToMoney and iMaxWinLose in that order. unpack and load read them
        /// back in the same order, so reordering any of them breaks decoding of existing data.
        /// </summary>
        public  ErrorType pack (ref TdrWriteBuf destBuf,  uint cutVer)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer =  CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        iRet = destBuf.writeInt32 (iTicket);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
iRet = destBuf.writeInt32 (iScoreToMoney);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }
iRet = destBuf.writeInt32 (iMaxWinLose);
    if (ErrorType.TDR_NO_ERROR != iRet)
    {
	return iRet;
    }

            return iRet; 
        }
        /// <summary>
        /// 4 + 4 + 4 = 12 bytes. With no arrays, this maximum is also the size of every record.
        /// </summary>
        public uint getMaxNetSize ( )
        {
            uint iMaxSize = 0;

	iMaxSize += sizeof(Int32); /*iTicket */ 
	iMaxSize += sizeof(Int32); /*iScoreToMoney */ 
	iMaxSize += sizeof(Int32); /*iMaxWinLose */ 

            return iMaxSize;
        }
        public  ErrorType unpack (ref byte[] buffer ,  int size, ref int  usedSize ,  uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size );

            ErrorType iRet = unpack ( ref srcBuf,  cutVer);
            // usedSize is filled in whether or not unpack succeeded.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public  ErrorType unpack (ref TdrReadBuf srcBuf,  uint cutVer)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer =  CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32 (ref iTicket);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            iRet = srcBuf.readInt32 (ref iScoreToMoney);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            iRet = srcBuf.readInt32 (ref iMaxWinLose);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }


            return iRet;
        }
        public  ErrorType load (ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Unlike unpack, load first applies disableEndian to srcBuf; the three fields are
        /// otherwise read the same way.
        /// </summary>
        public  ErrorType load (ref TdrReadBuf srcBuf,  uint cutVer)
        { 
            srcBuf.disableEndian ();
            ErrorType iRet = ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32 (ref iTicket);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }
            iRet = srcBuf.readInt32 (ref iScoreToMoney);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }
            iRet = srcBuf.readInt32 (ref iMaxWinLose);
        if (ErrorType.TDR_NO_ERROR != iRet)
        {
	return iRet;
        }

            return iRet;
        }
        public ErrorType visualize ( ref string buffer,  int indent,  char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();

            ErrorType iRet = visualize(ref destBuf, indent, separator);
            buffer = destBuf.getVisualBuf();
            return iRet;
        }
        /// <summary>
        /// Prints each field as a labelled decimal line and stops at the first printing error.
        /// </summary>
        public ErrorType visualize ( ref TdrVisualBuf destBuf,  int indent,  char separator)
        { 
            ErrorType iRet = ErrorType.TDR_NO_ERROR;
    		
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[iTicket]","{0:d}",iTicket);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[iScoreToMoney]","{0:d}",iScoreToMoney);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = TdrBufUtil.printVariable(ref destBuf,indent,separator,"[iMaxWinLose]","{0:d}",iMaxWinLose);
	if (ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
            return iRet; 
        }
        public ErrorType getSizeInfo ( byte[] buffer ,  int size , ref uint  sizeInfo )
        {
            // Empty arrays and oversize sizes are rejected, but a null array throws here. The
            // delegated overload then always reports the not-set error.
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );

            ErrorType iRet = getSizeInfo(srcBuf,ref sizeInfo );
            return iRet;
        }
        /// <summary>
        /// Returns the not-set error for every input and never touches sizeInfo.
        /// </summary>
        public ErrorType getSizeInfo ( TdrReadBuf srcBuf, ref uint  sizeInfo )
        {
            return ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }
    }
}
