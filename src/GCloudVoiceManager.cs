/*
 * Keeps the voice-chat state flags used by the rest of the game. SetMicOpen records the microphone
 * flag, IsSelf compares a file id with a stored one, and GetMicLevel reports a fixed level.
 */
using System;
using UnityEngine;


public class GCloudVoiceManager : MonoBehaviour {
	private bool bIsMicOpen = false;
    string m_recordpath;
    string m_downloadpath;
    private bool bIsGetAuthKey = false;
    private DateTime openMicTime;
    private DateTime closeMicTime;
	private int shortTime ;
	private int spaceTime ;

	

    // 播放的状态
    private bool bIsPlayingVoice = false;
    
	public void InitEngine()
    {
    }

	public int GetMicLevel () 
	{
		// Always reports level 0, whatever the microphone flag holds.
		return 0;
	}


    public void SetMicOpen (bool open) 
	{
		bIsMicOpen = open;
	}
	

    string _fileid;
    public bool IsSelf(string fileid)
    {
        // Plain string equality, so a null fileid matches while _fileid is still unset.
        return _fileid == fileid;
    }

	public void OpenMic(bool  isPressed)
	{
	}

    public void StopPlayFile()
    {
    }

    public void ApplicationPause(bool isPause)
    {
    }

    public void PlayRecordedFile (string fileid) 
	{
	}

	#region voicemanager update
	void Update () 
	{
	}
	#endregion
	
}
