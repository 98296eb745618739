using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Puts images on UITextures: remote ones (avatars, banners) by URL, local ones from the app's
/// assets, and item and skin images from the cache folder, downloaded into it when missing. Loaded
/// textures are kept in memory by their path.
/// </summary>
public class ImageProvider
{
    private static ImageProvider _instance;
    public static ImageProvider Instance
    {
        get { return _instance ?? (_instance = new ImageProvider()); }
    }

    private Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();

    /// <summary>
    /// With refresh the image is downloaded again even when it is in memory.
    /// </summary>
    public void SetRemoteImage(UITexture texture, string url, bool refresh = false, bool pixelPerfect = false)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        if (refresh)
        {
            _textures.Remove(url);
        }
        CoroutineManager.StartCoroutine(Load(texture, url, null, pixelPerfect));
    }

    /// <summary>
    /// fileName is a full URL, or a file of the app's assets.
    /// </summary>
    public void SetLocalImage(UITexture texture, string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return;
        }
        string path = fileName.Contains("://") ? fileName : DirectoryTool.LocalPathToStreamingAssetsPath(fileName);
        CoroutineManager.StartCoroutine(Load(texture, path, null, false));
    }

    public void SetLoadItemImage(UITexture texture, string fileName, string url)
    {
        CoroutineManager.StartCoroutine(LoadCached(texture, fileName, url));
    }

    /// <summary>
    /// Loads a scene skin, and shows it on texture when one is given.
    /// </summary>
    public void LoadSkinTexture(UITexture texture, string fileName, string url)
    {
        CoroutineManager.StartCoroutine(LoadSkinItemImage(texture, fileName, url));
    }

    /// <summary>
    /// Loads a scene skin into the cache; it becomes LocalStorage.SkinFile.
    /// </summary>
    public IEnumerator LoadSkinItemImage(UITexture texture, string fileName, string url)
    {
        yield return CoroutineManager.StartCoroutine(LoadCached(texture, fileName, url));

        Texture2D tex;
        string cachePath = GetCachePath(fileName);
        if (_textures.TryGetValue(cachePath, out tex))
        {
            LocalStorage.SkinFile = tex;
            LocalStorage.CurrentTexName = fileName;
        }
    }

    private string GetCachePath(string fileName)
    {
        return DirectoryTool.temporaryCachePath + "/" + fileName;
    }

    // From the cache folder when the file is there; otherwise from url, saved into the folder.
    private IEnumerator LoadCached(UITexture texture, string fileName, string url)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            yield break;
        }
        string cachePath = GetCachePath(fileName);
        if (_textures.ContainsKey(cachePath) || File.Exists(cachePath))
        {
            yield return CoroutineManager.StartCoroutine(Load(texture, cachePath, "file://" + cachePath, false));
            yield break;
        }
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }

        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Logger.Log("ImageProvider: " + url + " " + www.error);
            yield break;
        }

        Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
        File.WriteAllBytes(cachePath, www.bytes);
        _textures[cachePath] = www.texture;
        SetTexture(texture, www.texture, false);
    }

    // key names the image in memory; it is loaded from url, or from key itself.
    private IEnumerator Load(UITexture texture, string key, string url, bool pixelPerfect)
    {
        Texture2D tex;
        if (!_textures.TryGetValue(key, out tex))
        {
            WWW www = new WWW(url ?? key);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Logger.Log("ImageProvider: " + key + " " + www.error);
                yield break;
            }
            tex = www.texture;
            _textures[key] = tex;
        }
        SetTexture(texture, tex, pixelPerfect);
    }

    private void SetTexture(UITexture texture, Texture2D tex, bool pixelPerfect)
    {
        // The widget may be gone by the time the image arrives.
        if (texture == null)
        {
            return;
        }
        texture.mainTexture = tex;
        if (pixelPerfect)
        {
            texture.MakePixelPerfect();
        }
    }
}
