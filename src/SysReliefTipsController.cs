/*
 * Shows a top-of-screen prompt with the relief message whenever local storage raises its
 * relief-beans notification. A singleton is found in the scene or created, then kept across scene
 * loads. While enabled it listens for the notification, and each one starts a coroutine that shows
 * the stored message if one is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SysReliefTipsController : MonoBehaviour {
	private static SysReliefTipsController instance;
	public static SysReliefTipsController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(SysReliefTipsController)) as SysReliefTipsController;
			}
			if (instance == null) {
				GameObject go = new GameObject ("SysReliefTipsController");
				instance = go.AddComponent(typeof(SysReliefTipsController)) as SysReliefTipsController;
                Logger.Log("SysReliefTips was Generated Automaticly");
            }
			// Runs on every access, not only when the instance is first created.
			DontDestroyOnLoad (instance.gameObject);

			return instance;
		}
	}

    void OnEnable() {
        LocalStorage.SysReliefBeansNotify += showReliefBeansTips;
    }

    /// <summary>
    /// Unsubscribing here stops a disabled component from receiving notifications.
    /// </summary>
    void OnDisable() {
        LocalStorage.SysReliefBeansNotify -= showReliefBeansTips;
    }

    public void PrepareRegisterReliefBeans() {
        GameManager.GetTsdkManager().registerSysReliefBeans();
    }


    public void showReliefBeansTips() {
        Logger.Log("showReliefBeansTips");
        this.StartCoroutine(PlayAnimation());
        
    }
    
    IEnumerator PlayAnimation() {
        // Waits one frame before reading the stored message.
        yield return null;

        if (LocalStorage.SysReliefMsg != null) {
            Logger.Log("SysReliefTips: Displaying prompt.");
            string tipStr = LocalStorage.SysReliefMsg.Replace("�", string.Empty);
            ValviDor.Prompt.Top.Show(tipStr);
        }
    }

}
