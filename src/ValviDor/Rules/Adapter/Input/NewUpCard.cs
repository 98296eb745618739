using System;
using System.Collections.Generic;

using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;

namespace ValviDor.Rules.Adapter.Input
{
	/// <summary>
	/// Card adapter.<br/>
	/// </summary>
	public static class NewUpCard
	{
		/// <summary>
		/// Convert from IUpCard instance to Card instance, for game algorithm public.
		/// </summary>
		/// <param Name="uc">the target card in IUpCard</param>
		/// <param Name="index">the sequence of the card or the index of the list. higher value represents 'bigger'.</param>
		/// <param Name="trumpShp">the trump suit shape</param>
		/// <param Name="trumpPt">the trump number</param>
		/// <returns></returns>
		public static NewCard Card(IUpCard uc, int index, byte trumpShp, byte trumpPt)
		{
			// The IUpCard suit value is cast straight to AShape.
			return new NewCard(uc.m_Shape, uc.m_Number, index, (AShape)trumpShp, trumpPt);
		}
		/// <summary>
		/// Convert from IUpCard list to Card list.<br/>
		/// </summary>
		/// <param Name="ucs">the target card list in IUpCard[]</param>
		/// <param Name="trumpShp">the trump suit shape</param>
		/// <param Name="trumpPt">the trump number</param>
		/// <returns></returns>
		public static List<NewCard> CardList(IUpCard[] ucs, byte trumpShp, byte trumpPt)
		{
			// Null or empty input gives an empty list rather than null.
			if (ucs == null || ucs.Length == 0)
				return new List<NewCard>();
			List<NewCard> cs = new List<NewCard>(ucs.Length);
			for (int i = 0; i < ucs.Length; ++i)
			{
				IUpCard uc = ucs[i];
				// The array position becomes the card's index, so order in ucs defines ranking.
				cs.Add(Card(uc, i, trumpShp, trumpPt));
			}
			return cs;
		}

		/// <summary>
		/// Compare whether they have same apperance(shape and point).
		/// </summary>
		/// <param Name="c"></param>
		/// <param Name="uc"></param>
		/// <returns></returns>
		public static bool Equals(Rules.Common.Card c, IUpCard uc)
		{
			// Compares only suit and number as shown, not index or trump-derived order.
			return (c.ApperalShape == uc.m_Shape && c.ApperalPoint == uc.m_Number);
		}
		/// <summary>
		/// Compare whether they have same apperance(shape and point).
		/// </summary>
		/// <param Name="uc"></param>
		/// <param Name="c"></param>
		/// <returns></returns>
		public static bool Equals(IUpCard uc, Rules.Common.Card c)
		{
			return Equals(c, uc);
		}
	}
}
