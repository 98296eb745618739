/*
 * Static helpers for arrays of UpCard. SortCards fills each card's level and kind from a table
 * indexed by shape and number, orders the array and flags where each kind ends. The selection
 * helpers count or copy the cards whose bSelect is set, AddNewInCards appends a card, and
 * CompareUpCard checks two hands. CardToByte and ByteToCard pack a card into one byte, with the
 * shape in the high four bits and the number in the low four. The other array helpers return
 * copies made by CopyUpCard, while SortCards changes and returns the array it was given.
 */
using UnityEngine;
using ValviDor;
using ValviDor.Model;

public class UpCardTools
{
	public static UpCard[] SortCards(int[][][] m_lvl,UpCard[] originalCards)
	{
		if(originalCards==null)return null;
		for(int i=0;i<originalCards.Length;i++){
			try{
				// Entry m_lvl[shape][number] holds the level at index 0 and the kind at index 1;
				// any exception while reading it is swallowed, so that card keeps its previous
				// level and kind.
				originalCards[i].m_Level = (byte)m_lvl[originalCards[i].m_Shape][originalCards[i].m_Number][0];
				originalCards[i].m_Kind = (byte)m_lvl[originalCards[i].m_Shape][originalCards[i].m_Number][1];
			}catch(System.Exception){
			}
		}
		if(originalCards.Length == 1){
			return originalCards;
		}
		// Orders by kind ascending, then level descending, then shape ascending; after each swap j
		// is set to 0, so the loop increment restarts the scan at index 1. Swapped slots receive
		// copies, so references held elsewhere stop pointing into the array.
		for(int j=1;j<originalCards.Length;j++){
			if(originalCards[j-1].m_Kind>originalCards[j].m_Kind||(originalCards[j-1].m_Kind==originalCards[j].m_Kind&&(originalCards[j-1].m_Level<originalCards[j].m_Level||(originalCards[j-1].m_Level==originalCards[j].m_Level&&originalCards[j-1].m_Shape>originalCards[j].m_Shape )))){
				UpCard tmp = CopyUpCard(originalCards[j-1]);
				originalCards[j-1] = CopyUpCard(originalCards[j]);
				originalCards[j] = tmp;
				j = 0;
			}			
		}
		for(int o=0;o<originalCards.Length;o++){
			originalCards[o].isTheLastOfOneKind = false;
		}
		int lastKind=0;
		UpCard current=null;
		UpCard last=null;
		// Flags the card just before each change of kind; the final card is never flagged here, so
		// kinds 1,1,2 flag only index 1.
		for(int k=0;k<originalCards.Length;k++){
			current = originalCards[k];
			if(k==0){
				lastKind=current.m_Kind;
			}else if(current.m_Kind!=lastKind){
				lastKind = current.m_Kind;
				last.isTheLastOfOneKind = true;
			}
			last = current;
		}
		return originalCards;
	}

	public static UpCard[] GetSelectingCard(UpCard[] selectingCards)
	{
		if(selectingCards==null)return null;
		int selectNum = 0;
		
		for(int i=0;i<selectingCards.Length;i++){
			if(selectingCards[i].bSelect){
				selectNum++;
			}
		}
		// Returns null rather than an empty array when nothing is selected; otherwise the copies
		// keep their original order.
		if(selectNum == 0){
			return null;
		}
		UpCard[] targetCards = new UpCard[selectNum];
		int jj=0;
		for(int i=0;i<selectingCards.Length;i++){
			if(selectingCards[i].bSelect){
				targetCards[jj++] = CopyUpCard(selectingCards[i]);
			}
		}
		return targetCards;	
	}

	public static int GetSelectNum(UpCard[] selectingCards)
	{
		int selectNum = 0;
		if(selectingCards == null || selectingCards.Length == 0)return selectNum;
		
		for(int i=0;i<selectingCards.Length;i++){
			if(selectingCards[i].bSelect){
				selectNum++;
			}
		}
		return selectNum;
	}

	public static UpCard[] AddNewInCards(UpCard newCard,UpCard[] originalCard)
	{
		// A null newCard returns originalCard itself, not a copy.
		if(newCard==null)return originalCard;
		int totalCard = (originalCard==null?1:originalCard.Length+1);
		UpCard[] temp = new UpCard[totalCard];
		temp[totalCard-1] = CopyUpCard(newCard);
		if(totalCard-1>0){
			for(int i=0;i<totalCard-1;i++){
				temp[i] = CopyUpCard(originalCard[i]);
			}
		}
		return temp;
	}

	public static bool CompareUpCard(UpCard[] cardA, UpCard[] cardB)
	{
		if (cardA.Length != cardB.Length)
		{
			return false;
		}

		for (int i = 0; i < cardA.Length; i++)
		{
			if (cardA[i].m_Shape != cardB[i].m_Shape || cardA[i].m_Number != cardB[i].m_Number)
			{
				return false;
			}
		}

		return true;
	}

	public static int CardToByte(UpCard card)
	{
		// Shape 2 and number 11 pack to 2<<4|11 = 43, and ByteToCard(43) reverses this.
		return card.m_Shape << 4 | card.m_Number;
	}

	public static UpCard ByteToCard(byte byteCard)
	{
		UpCard card = new UpCard();
	
		var shape = (byte)((byteCard >> 4) & 15);
		var number = (byte)(byteCard & 15);
		
		// Byte 0 yields an empty card; shape 0 allows only numbers 14 and 15, shapes 1 to 4 allow
		// only numbers 1 to 13, and anything else returns null.
		if(shape == 0 && number == 0)
		{
			card.m_Shape = 0;
			card.m_Number = 0;
		}
		else if(shape > 4)
		{
			card = null;
			return card;
		}
		else if(shape == 0)
		{
			if(number != 14 && number != 15)
			{
				card = null;
				return card;
			}
			
			card.m_Shape = shape;
			card.m_Number = number;
		}
		else
		{
			if(number < 1 || number > 13)
			{
				card = null;
				return card;
			}
			
			card.m_Shape = shape;
			card.m_Number = number;
		}
		
		if(card != null)
		{
			CARD clientCard = new CARD();
			clientCard.shape = card.m_Shape;
			clientCard.number = card.m_Number;
			
			card.changeX = 0;
			card.changeY = 0;
		}

		return card;
	}
	
	private static UpCard CopyUpCard(UpCard init)
	{
		if(init==null)return null;
		UpCard temp = new UpCard();
		temp.m_Kind = init.m_Kind;
		temp.m_Level = init.m_Level;
		temp.isTheLastOfOneKind = init.isTheLastOfOneKind;
		temp.m_Shape = init.m_Shape;
		temp.m_Number = init.m_Number;
		temp.bSelect = init.bSelect;
		temp.isBackCard = init.isBackCard;
		temp.isForce = init.isForce;
		temp.isFocused = init.isFocused;
		temp.offsetX = init.offsetX;
		temp.changeX = init.changeX;
		temp.changeY = init.changeY;
		temp.offsetV = init.offsetV;
		temp.id = init.id;
		return temp;
	}
}
