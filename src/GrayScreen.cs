/*
 * Fades the camera image to grayscale. Update raises grayScaleAmount from 0 to 1 over duration
 * seconds, and OnRenderImage passes that value to the shader each frame, or copies the image
 * unchanged when no shader is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GrayScreen : MonoBehaviour
{
	public Shader curShader;

	[Range(0f,1f)]
	public float grayScaleAmount = 1.0f;
	private Material curMaterial;
	public float duration = 1f;
	private float _duration = 0f;
	public Material material
	{
		get { 
			if (curMaterial == null) { 
				curMaterial = new Material (curShader); 
				curMaterial.hideFlags = HideFlags.HideAndDontSave; 
			} 
			return curMaterial; 
		} 
	}

	void Start ()
	{ 
		if (!SystemInfo.supportsImageEffects) { 
			enabled = false; return; 
		} 
		if (curShader != null) { 
			if (!curShader.isSupported) { 
				enabled = false; 
			} 
		} 
	}

	void OnRenderImage( RenderTexture sourceTexture, RenderTexture destTexture)
	{ 
		if (curShader != null) { 
			material.SetFloat ("_LuminosityAmount", grayScaleAmount); 
			Graphics.Blit (sourceTexture, destTexture, material); 
		} else { 
			Graphics.Blit (sourceTexture, destTexture); 
		} 
	}

	void Update()
	{
		// Lerp clamps its result, so with duration 1 the amount is 0.5 after half a second and
		// stays at 1 after one second.
		_duration += Time.deltaTime;
		grayScaleAmount = Mathf.Lerp(0f, 1f, _duration/ duration); 
	}

	void OnDisable ()
	{ 
		if (curMaterial) { 
			DestroyImmediate (curMaterial); 
		} 
	}
}
