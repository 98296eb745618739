using UnityEngine;

public static class GameTools
{
	/// <summary>
	/// Both enums are cast to int to index the kSoundFolder and kSoundName tables, so each is
	/// range-checked first and the call just returns if either is outside.
	/// </summary>
	public static void PlaySound(TSoundKindType soundkind, TSoundType index)
	{
		if (index < TSoundType.kSound_None || index >= TSoundType.kSoundMaxType)
		{
			return;
		}
		
		if (soundkind < TSoundKindType.kSoundKind_FX || soundkind >= TSoundKindType.kSoundKindType)
		{
			return;
		}
		
		string soundName = "Sound/" + UpSoundDataDef.kSoundFolder[(int)soundkind] + "/" + UpSoundDataDef.kSoundName[(int)index];
		
		if (soundkind == TSoundKindType.kSoundKind_FX)
		{
			if (LocalStorage.IsSingleGame)
			{
				CoroutineManager.StartCoroutine(SingleGame.SingleGameManager.Instance.GetAudioManager().playAudio(soundName, AudioLayers.Foreground));
			}
			else
			{
				CoroutineManager.StartCoroutine(GameManager.GetAudioManager().playAudio(soundName, AudioLayers.Foreground));
			}
		}
		else if (soundkind == TSoundKindType.kSoundKind_Background)
		{
			if (LocalStorage.IsSingleGame)
			{
				CoroutineManager.StartCoroutine(SingleGame.SingleGameManager.Instance.GetAudioManager().playAudio(soundName, AudioLayers.Background));
			}
			else
			{
				CoroutineManager.StartCoroutine(GameManager.GetAudioManager().playAudio(soundName, AudioLayers.Background));
			}
		}
		else
		{
			// Any in-range kind other than FX or Background plays on the one-shot layer.
			if (LocalStorage.IsSingleGame)
			{
				CoroutineManager.StartCoroutine(SingleGame.SingleGameManager.Instance.GetAudioManager().playAudio(soundName, AudioLayers.Oneshot));
			}
			else
			{
				CoroutineManager.StartCoroutine(GameManager.GetAudioManager().playAudio(soundName, AudioLayers.Oneshot));	
			}		
		}		
	}
	
	/// <summary>
	/// Works like the enum overload, but the file name is used as given, so only the kind is
	/// range-checked before it indexes kSoundFolder.
	/// </summary>
	public static void PlaySound(TSoundKindType soundkind, string soundName)
	{
		if (soundkind < TSoundKindType.kSoundKind_FX || soundkind >= TSoundKindType.kSoundKindType)
		{
			return;
		}
		
		string soundName2 = "Sound/" + UpSoundDataDef.kSoundFolder[(int)soundkind] + "/" + soundName;
		
		if (soundkind == TSoundKindType.kSoundKind_FX)
		{
			// In this overload, FX sounds always go to GameManager's audio manager, with no
			// IsSingleGame check.
			CoroutineManager.StartCoroutine(GameManager.GetAudioManager().playAudio(soundName2, AudioLayers.Foreground));
		}
		else if (soundkind == TSoundKindType.kSoundKind_Background)
		{
			if (LocalStorage.IsSingleGame)
			{
				CoroutineManager.StartCoroutine(SingleGame.SingleGameManager.Instance.GetAudioManager().playAudio(soundName2, AudioLayers.Background));
			}
			else
			{
				CoroutineManager.StartCoroutine(GameManager.GetAudioManager().playAudio(soundName2, AudioLayers.Background));
			}
		}
		else
		{
			if (LocalStorage.IsSingleGame)
			{
				CoroutineManager.StartCoroutine(SingleGame.SingleGameManager.Instance.GetAudioManager().playAudio(soundName2, AudioLayers.Oneshot));
			}
			else
			{
				CoroutineManager.StartCoroutine(GameManager.GetAudioManager().playAudio(soundName2, AudioLayers.Oneshot));
			}		
		}		
	}

    public static void Quit()
    {
        // Kills the current process directly, and falls back to Unity's Application.Quit only if
        // the kill throws.
        try
        {
             Logger.Log("[Quit] Kill()");
             System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
        catch (System.Exception)
        {
            Application.Quit();
        }
    }
}
