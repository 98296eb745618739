/*
 * Shows the activity announcement when a stored flag asks for it; otherwise it reloads activity
 * config and closes at once. While open, it is the controller's popup, and it unregisters before
 * destroying its object.
 */
using System;
using UnityEngine;

public class ActivityPopupController : MonoBehaviour
{
	public ActivityPopupController()
	{
	}

	private void Start()
	{
		if (LocalStorage.ShowActivityPopUp && Singleton<ActivityController>.Instance)
		{
			Singleton<ActivityController>.Instance.PopControl = this;
			Singleton<ActivityController>.Instance.TryShowAnnouncement(true);
            // Clearing the flag sends later Starts down the close path until something sets the
            // flag again.
            LocalStorage.ShowActivityPopUp = false;
		}
		else
		{
			if (Singleton<ActivityController>.Instance)
			{
				Singleton<ActivityController>.Instance.LoadConfig(false);
			}
			this.OnPanelClose();
		}
	}

	public void OnPanelClose()
	{
		if (Singleton<ActivityController>.Instance)
		{
			Singleton<ActivityController>.Instance.PopControl = null;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
