/*
 * Computes card-play hints when enabled and, on each StartTip call, selects the cards of the next
 * hint in the player's hand, cycling through all hints. OnEnable chooses lead or follow hints from
 * PlaySceneData. StartTip marks the matching UpCard entries and asks MainGameViewController to
 * redraw and check the selection.
 */
using UnityEngine;
using System.Collections.Generic;
using ValviDor.Logic;
using ValviDor.Logic.Hint;
using ValviDor.Model;

public class TipOutCardTest : MonoBehaviour {
	
	private MainGameViewController mvc;
	private PlaySceneData psd;
	
	
	private void Awake () 
	{
		// Expects the controller two levels up, with PlaySceneData on the same object.
		mvc = transform.parent.parent.GetComponent<MainGameViewController>();
		psd = mvc.GetComponent<PlaySceneData>();
	}
	
	private int currentSolutionId;
	
	private Solutions solutions;
	
	private void OnEnable() 
	{
		currentSolutionId = 0;
		// Maps the trump number into 1 to 13: 15 becomes 2, and 26 becomes 13 rather than 0.
		byte cardValue = (byte)psd.bankerTrumpNumber;
		if (cardValue % 13 != 0)
			cardValue %= 13;
		else
			cardValue = 13;
		// The hand leads when seat 1 is first; otherwise hints follow the biggest cards played by
		// the first seat.
		if (psd.whoIsFirst == 1) 
		{
			solutions = Adapter.Hint_Lead_Multiple (psd.GetMySelfCards (),
			                                     (byte)psd.m_OrderShape, cardValue);
		} 
		else 
		{
			try{
				solutions = Adapter.Hint_Follow_Multiple (psd.GetMySelfCards (),
			                                             (byte)psd.m_OrderShape, cardValue, psd.m_GetBigRealCards [psd.whoIsFirst]);
			}catch(System.Exception e)
			{
				Logger.Log("TipOutCardTest Exception:"+e.Message);
			}
		}
	}

	public void StartTip()
	{		
		// Wraps the index so repeated presses cycle: with 3 solutions, presses pick 0, 1, 2, 0,
		// and so on.
		currentSolutionId %= solutions.Solution.Count;
		List<Card> solution = solutions.Solution[currentSolutionId];		
		currentSolutionId++;
		for (int i = 0; i < mvc.myCards.Length; i++) {
			mvc.myCards[i].bSelect = false;
		}
		for (int i = 0; i < solution.Count; i++) {
			Card card = solution[i];
			// Already selected cards are skipped, so two identical cards in one solution select
			// two distinct cards in the hand.
			for (int j = mvc.myCards.Length - 1; j >= 0   ; j--) {
				UpCard myCard = mvc.myCards [j];
				if (myCard.bSelect) {
					continue;
				}
				if (card.IdenticalTo(myCard)) {
					myCard.bSelect = true;
					break;
				}
			}
		}
		mvc.UpdateMyCardUI ();
		mvc.CheckSelectLogic ();
	}
	
}
