using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds on one AudioSource per layer. The background layer loops its clip; a
/// muted layer keeps playing silently.
/// </summary>
public class AudioController : MonoBehaviour
{
    private Dictionary<AudioLayers, AudioSource> _sources = new Dictionary<AudioLayers, AudioSource>();

    /// <summary>
    /// Must run as a coroutine. A missing clip is only logged. Oneshot sounds overlap; on any other
    /// layer a new clip replaces and cuts off the one playing.
    /// </summary>
    public IEnumerator playAudio(string soundName, AudioLayers layer)
    {
        ResourceRequest request = Resources.LoadAsync(soundName, typeof(AudioClip));
        yield return request;

        AudioClip clip = request.asset as AudioClip;
        if (clip == null)
        {
            Logger.Log("playAudio: no sound " + soundName);
            yield break;
        }

        AudioSource source = GetSource(layer);
        if (layer == AudioLayers.Oneshot)
        {
            source.PlayOneShot(clip);
        }
        else
        {
            source.clip = clip;
            source.Play();
        }
    }

    public void muteLayer(AudioLayers layer)
    {
        GetSource(layer).mute = true;
    }

    public void selectLayerUnmute(AudioLayers layer)
    {
        GetSource(layer).mute = false;
    }

    /// <summary>
    /// Created on first use, even by a mute call, so muting a layer before it plays still holds for
    /// its later sounds.
    /// </summary>
    private AudioSource GetSource(AudioLayers layer)
    {
        AudioSource source;
        if (!_sources.TryGetValue(layer, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.loop = layer == AudioLayers.Background;
            _sources.Add(layer, source);
        }
        return source;
    }
}
