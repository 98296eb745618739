/*
 * Encodes and decodes a message holding a seat ID, two player counts and a count-prefixed list of
 * up to 16 TLV units, using the TDR buffer classes. The constructor fills all 16 slots, and
 * construct resets the fields and each slot. pack and unpack handle the four scalars in
 * declaration order, then only the first nTLVNum units, passing the same cutVer to each unit. load
 * instead reads a fixed layout that includes all 16 units, whatever the count says. visualize
 * writes the fields out as text, and getSizeInfo returns an error code rather than a size.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
//Metalib Tools V1.0. Code Generator
//Version :     1.0
//Description : TDR Pdu CSharp File

	public class TCMD_NOTIFY_QUIT_CROSS : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Fills all 16 TLV slots up front, so construct, pack and load can index them without
		/// creating units first.
		/// </summary>
		public TCMD_NOTIFY_QUIT_CROSS () 
		{
			astTLVInfo = new TSOTLVUNIT[16];
			for ( int i = 0; i < 16; i++ )
			{
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		public Int32 iSeatID;
		public Int16 nQuitPlayerNum;
		public Int16 nMatchPlayerNum;
		/// <summary>
		/// Number of leading astTLVInfo entries that pack, unpack and visualize process; only 0 to
		/// 16 is accepted.
		/// </summary>
		public Int16 nTLVNum;
		public TSOTLVUNIT[] astTLVInfo;
    /// <summary>
    /// Both versions are 1, so every cutVer given to pack, unpack or load ends up as 1.
    /// </summary>
    public static readonly uint BASEVERSION=1;
    public static readonly uint CURRVERSION=1;

    /// <summary>
    /// Sets the seat to -1 and the counts to 0, then resets each of the 16 slots and stops at the
    /// first one that reports an error; it relies on the constructor having filled every slot.
    /// </summary>
    public TdrError.ErrorType construct()
    { 
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      iSeatID = -1;
      nQuitPlayerNum = 0;
      nMatchPlayerNum = 0;
      nTLVNum = 0;
      for (int i = 0; i < 16; i++)
      {
         iRet = astTLVInfo[i].construct();
         if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
            return iRet;
      }
      return iRet;
    }
    /// <summary>
    /// Only the first size bytes of the caller's array are used; buffer and usedSize are updated
    /// only on success, so after a failure usedSize keeps its old value even if some bytes were
    /// already written.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer,int size, ref int usedSize, UInt32 cutVer)
    {
      if(buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
          return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

      TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
      TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
     
     if(iRet==TdrError.ErrorType.TDR_NO_ERROR)
     {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
     }
    return iRet;	 
    }
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      // A cutVer of 0, or one above CURRVERSION, means the current version, so 0 and 7 both become
      // 1 before the lower bound is checked.
      if( cutVer == 0 ||  CURRVERSION < cutVer ) cutVer = CURRVERSION;
      if( BASEVERSION > cutVer)
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
if((iRet = destBuf.writeInt32(iSeatID)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
if((iRet = destBuf.writeInt16(nQuitPlayerNum)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
if((iRet = destBuf.writeInt16(nMatchPlayerNum)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
// The count is written before its range is checked, so an out-of-range nTLVNum fails after the 10
// header bytes (4+2+2+2) are already in the buffer.
if((iRet = destBuf.writeInt16(nTLVNum)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
    if( 0 >  nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 16 <  nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

    if(astTLVInfo.Length < nTLVNum)
        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
// With nTLVNum 3, only astTLVInfo[0] to [2] are packed, in order, and the first unit error stops
// the loop.
for (Int32 i0=0; i0<nTLVNum; ++ i0)
    {
if(( iRet = astTLVInfo[i0].pack(ref destBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    }

    return iRet;
    }
    public UInt32 getMaxNetSize()
    {
       // A fixed upper bound given to callers; it does not depend on the current field values.
       return 166730;
    }
 
    public TdrError.ErrorType unpack(ref byte[] buffer,int size, ref int usedSize, UInt32 cutVer)
    {
       if(buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
          return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

       TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
       TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
       // usedSize is set even on failure, showing how far reading got.
       usedSize = srcBuf.getUsedSize(); 
       return iRet;
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
      if( cutVer == 0 ||  CURRVERSION < cutVer ) cutVer = CURRVERSION;
      if( BASEVERSION > cutVer)
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
if((iRet = srcBuf.readInt32(ref iSeatID)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
if((iRet = srcBuf.readInt16(ref nQuitPlayerNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
if((iRet = srcBuf.readInt16(ref nMatchPlayerNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
if((iRet = srcBuf.readInt16(ref nTLVNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    if( 0 >  nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 16 <  nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
// The array only grows, never shrinks: with 16 slots and a count of 3, slots 3 to 15 keep whatever
// they held before.
if (astTLVInfo.Length < nTLVNum)
{
   astTLVInfo = new TSOTLVUNIT[nTLVNum];
   for (int j=0; j<nTLVNum; j++)
   {
        astTLVInfo[j] = new TSOTLVUNIT();
   }
 }
for (Int32 i0=0; i0<nTLVNum; ++ i0)
    {
if(( iRet = astTLVInfo[i0].unpack(ref srcBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    }

    return iRet;
    }
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 
    {
       if(buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
          return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

       TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
       TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
       usedSize = srcBuf.getUsedSize(); 
       return iRet;
    }
    
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
	// load turns off the buffer's endian handling before it reads anything; unpack makes no such
	// call.
	srcBuf.disableEndian();     
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      
      if( cutVer == 0 ||  CURRVERSION < cutVer ) cutVer = CURRVERSION;
      if( BASEVERSION > cutVer)
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;      
      
      if ((iRet = srcBuf.readInt32(ref iSeatID)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
      if ((iRet = srcBuf.readInt16(ref nQuitPlayerNum)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
      if ((iRet = srcBuf.readInt16(ref nMatchPlayerNum)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
      if ((iRet = srcBuf.readInt16(ref nTLVNum)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
// Unlike unpack, load does not use nTLVNum to size the layout: it makes sure there are 16 slots
// and reads all 16 units, so the source must hold the whole fixed-size record.
if (astTLVInfo.Length < 16)
{
   astTLVInfo = new TSOTLVUNIT[16];
   for (int j=0; j<16; j++)
   {
        astTLVInfo[j] = new TSOTLVUNIT();
   }
 }
for (Int32 i0=0; i0<16; ++ i0)
    {
      if(( iRet = astTLVInfo[i0].load(ref srcBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
}

    return iRet;
    }
    /// <summary>
    /// Renders into a new text buffer and returns its string even when rendering stopped on an
    /// error.
    /// </summary>
    public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
    {
      TdrVisualBuf destBuf = new TdrVisualBuf();
      TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
      buffer = destBuf.getVisualBuf();
      return iRet;
    }
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSeatID]", "{0:d}", iSeatID)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;

if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nQuitPlayerNum]", "{0:d}", nQuitPlayerNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;

if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nMatchPlayerNum]", "{0:d}", nMatchPlayerNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;

if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;

    // The count is checked only after it is printed, so an out-of-range nTLVNum still shows up in
    // the text before the error is returned.
    if( 0 >  nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 16 <  nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

for (Int32 i0=0; i0<nTLVNum; ++ i0)
    {
// Null slots are skipped, and no header line is printed for them.
if ( astTLVInfo[i0] == null)
continue;
      if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i0, true)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
     // A negative indent is passed to nested units unchanged; a non-negative one goes one level
     // deeper for each unit.
     if(indent < 0)
      {
      if((iRet = astTLVInfo[i0].visualize(ref destBuf, indent, separator)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
      }
     else
      {
      if((iRet = astTLVInfo[i0].visualize(ref destBuf, indent+1, separator)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    }
}
    return iRet;
    }
    
    /// <summary>
    /// Checks only the buffer bounds and then calls the overload below, which reports that no size
    /// information is set, whatever the data.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
    {
    if(buffer.GetLength(0)==0|| size > buffer.GetLength(0))
      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    
    TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
    TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
    return iRet;
    }
    
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
    {
    return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }    
    }
 }
