/*
 * Captures one frame from the scene object named "Camera" into a render texture, blurs that
 * texture in place with a two-pass shader, and shows the result on the child UITexture
 * "Texture_Blur". Awake hides any open message window, resolves the shader, anchors the texture to
 * the UI root and allocates one temporary render texture that lives until OnDestroy.
 * Blur(callback, param) stores the callback, renders and blurs, shows the message window again and
 * then calls back. The blurred texture stays hidden until Show is called, so the expected order is
 * Awake, then Blur, then Show.
 */
using UnityEngine;
using System;

// 模糊背景
public class BlurBackground : MonoBehaviour 
{
	// Public properties
	[Range(0, 5)]
    public int downsample = 1;
	[Range(0,50)]
    public float blurSize = 3.0f;
	[Range(1, 4)]
    public int blurIterations = 2;
	public Shader blurShader;			// Blur operations（模糊着色器）
	
	// Private properties
	Transform m_tfTextureBlur;
	

    public delegate void BlurComplete(object obj);
    BlurComplete m_delegateBlurComplete;
    object m_param;
	
	RenderTexture m_renderTexture;
	
	protected Material m_blurMaterial;  //模糊用材质
	/// <summary>
	/// The material is created from blurShader on first access and then reused. HideAndDontSave
	/// keeps it out of the hierarchy and out of saved scenes.
	/// </summary>
	protected Material blurMaterial {
        get {
            if (!m_blurMaterial) 
			{
                m_blurMaterial = new Material(blurShader);
				m_blurMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_blurMaterial;
        }
    }

	private GameObject _messageWindow;

	private void Awake()
	{
        // The message window is turned off here and turned back on at the end of Blur().
        UIBaseWindow messageWin = UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Message);
        if (messageWin)
        {
            _messageWindow = messageWin.gameObject;
            NGUITools.SetActive(_messageWindow, false);
        }

		if (blurShader == null)
		{
			// This shader is used only when none was assigned in the Inspector.
			blurShader = Shader.Find("Hidden/FastBlur");	
		}
		
    	GameObject uiRoot = UIManager.GetInstance().uiroot.gameObject;
	   	m_tfTextureBlur = gameObject.transform.Find("Texture_Blur");
		if (m_tfTextureBlur != null && uiRoot != null)
		{
			UITexture uiTexbur = m_tfTextureBlur.gameObject.GetComponent<UITexture>();
			
			uiTexbur.SetAnchor(uiRoot, 0, 0, 0, 0);
		}
		
		
		int nScreenWidth = Screen.width;
		int nScreenHeight = Screen.height;
		Logger.Log("Awake() Screen.width=" + nScreenWidth + ", Screen.height=" + nScreenHeight);
		// The size is forced to landscape, so 1080x1920 becomes 1920x1080.
		if (nScreenWidth < nScreenHeight)
		{
			int nTemp = nScreenWidth;
			nScreenWidth = nScreenHeight;
			nScreenHeight = nTemp;
		}
		
		// Each step of downsample halves both sides: downsample 1 turns 1920x1080 into 960x540,
		// with a 24-bit depth buffer.
		m_renderTexture = RenderTexture.GetTemporary(nScreenWidth >> downsample, nScreenHeight >> downsample, 24);
	}
	
	
	public void Blur(BlurComplete blurCompleteCallBack, object param)
	{
		m_delegateBlurComplete = blurCompleteCallBack;
        m_param = param;

		// The texture stays hidden until Show() makes it visible.
		m_tfTextureBlur.gameObject.SetActive(false);
		Blur();
	}

	// 模糊背景(截屏然后做模糊处理)
	private void Blur()
	{
		// The camera is looked up by name on every call.
		GameObject goCamera = GameObject.Find("Camera");
		Camera theCamera = goCamera.GetComponent<Camera>();
		// The camera is pointed at the render texture for a single manual Render and then reset to
		// null, so it draws to the screen again.
		theCamera.targetTexture = m_renderTexture;

		theCamera.Render();
		theCamera.targetTexture = null;

		RenderTexture.active = null;
		// This blurs m_renderTexture in place, so it holds the blurred frame that is handed to the
		// UITexture.
		Blur(m_renderTexture);
		UITexture uiTexBlur = m_tfTextureBlur.gameObject.GetComponent<UITexture>();
		uiTexBlur.mainTexture = m_renderTexture;

        if (_messageWindow != null)
        {
            NGUITools.SetActive(_messageWindow, true);
        }

		// The callback runs only when one was given; EliminateUI passes null.
		if (m_delegateBlurComplete != null)
	        m_delegateBlurComplete(m_param);
    }


	
	
	// 模糊背景(指定渲染纹理)
	public void Blur(RenderTexture cameraRenderTexture)
	{

		//optimization down sample
		/* based on weight equation Deviation and downsample can be equal,
		 * not need increase deviation for make more blur
		 */
		float widthMod = 1.0f / (1.0f * (1 << downsample));
		
		// Offsets are scaled by 1/2^downsample: with downsample 1 and blurSize 3 the base offset
		// is 1.5.
		blurMaterial.SetVector ("_Parameter", new Vector4 (blurSize * widthMod, -blurSize * widthMod, 0.0f, 0.0f));
		RenderTexture source = cameraRenderTexture;
		
		for (int i = 0; i < blurIterations; i++) 
		{
			
			// Each iteration widens the offset by its index: with a base of 1.5, iteration 0 uses
			// ±1.5 and iteration 1 uses ±2.5.
			float iterationOffs = (i * 1.0f);
			blurMaterial.SetVector ("_Parameter", new Vector4 (blurSize * widthMod + iterationOffs, -blurSize * widthMod - iterationOffs, 0.0f, 0.0f));
			
			// vertical,垂直方向模糊
			RenderTexture rtV = RenderTexture.GetTemporary (cameraRenderTexture.width, cameraRenderTexture.height, 24);
			rtV.filterMode = FilterMode.Bilinear;
			// Pass 1 of the material is the vertical blur. Every temporary texture matches the
			// source size.
			Graphics.Blit (cameraRenderTexture, rtV, blurMaterial, 1);
			// Each intermediate texture is released once replaced by the newly blitted one; the source is kept.
			if (cameraRenderTexture != source)
				RenderTexture.ReleaseTemporary (cameraRenderTexture);
			cameraRenderTexture = rtV;
			
			// horizontal,水平方向模糊
			RenderTexture rtH = RenderTexture.GetTemporary (cameraRenderTexture.width, cameraRenderTexture.height, 24);
			rtH.filterMode = FilterMode.Bilinear;
			// Pass 2 is the horizontal blur. The vertical result is released right after it has
			// been read.
			Graphics.Blit (cameraRenderTexture, rtH, blurMaterial, 2);
			RenderTexture.ReleaseTemporary (cameraRenderTexture);
			cameraRenderTexture = rtH;
			if (i == blurIterations - 1)
			{
				// After the last iteration the result is copied back into the caller's texture, so
				// the blur ends up in place.
				Graphics.Blit (cameraRenderTexture, source);
				RenderTexture.ReleaseTemporary (cameraRenderTexture);
			}
			
		}
		
	}
	

	
	// 显示模糊效果
	public void Show()
	{
		// Only the child texture is switched on, which makes the blur visible.
		m_tfTextureBlur.gameObject.SetActive(true);
	}
	
	// 隐藏模糊效果
	public void Hide()
	{
		// This turns off the whole object, parent of Texture_Blur included.
		gameObject.SetActive(false);
	}
	

	/// <summary>
	/// Only the member texture is released here.
	/// </summary>
	void OnDestroy()
	{
		if (m_renderTexture != null)
		{
			// Hands back the texture that Awake obtained with GetTemporary.
			RenderTexture.ReleaseTemporary(m_renderTexture);
			m_renderTexture = null;
		}
	}
	

}
