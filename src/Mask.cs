/*
 * Turns its GameObject into a click-to-close mask: Start anchors its sprite and widget to the
 * shared UI root, and CloseOnClick adds a button handler that closes the given target or, if there
 * is none, destroys the mask.
 */
using System;
using UnityEngine;

public sealed class Mask : MonoBehaviour
{
	#region Public methods
	
	/// <summary>
	/// Throws unless a UIButton is on the same GameObject, but the target is stored before that
	/// check.
	/// </summary>
	public void CloseOnClick(IClosable closeTarget = null)
	{
		CloseTarget = closeTarget;
		UIButton btn = GetComponent<UIButton>();
		if (btn == null)
		{
			throw new System.InvalidOperationException("Mask: No UIButton found!");
		}
		else
		{
			btn.onClick.Add( new EventDelegate(Close) );
		}
	}

	#endregion
	
	#region Internal fields & methods
	
	private IClosable CloseTarget = null;
	
	private void Start()
	{
		UIRoot root = UIManager.GetInstance().uiroot;
		if (root == null)
		{
			throw new System.InvalidOperationException("Mask: No UIRoot found!"); 
		}
		else
		{
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.SetAnchor(root.gameObject, -5, -5, 5, 5);
			}
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.SetAnchor(root.gameObject, -5, -5, 5, 5);
			}
		}
	}
	
	private void Close()
	{
		CloseAction();
	}
	
	private void CloseAction()
	{
		if (CloseTarget != null)
		{
			CloseTarget.Close();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	#endregion

}
