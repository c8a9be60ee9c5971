/*
 * Shows progress by scaling both the bar's x scale and its material's x texture scale to the same
 * fraction, so the texture is cut off rather than squeezed. Init must run first to cache the
 * material and the full scale.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour
{	
	public Transform tf;	
	private Material barMaterial;
	private Vector2 currentTextureScale;
	private Vector3 initialScale;
	
	public void Init()
	{
		barMaterial = tf.renderer.material;
		currentTextureScale = barMaterial.mainTextureScale;
		initialScale = tf.localScale;
	}
	
	public void SetProgress(float progress)
	{
		progress = Mathf.Clamp01(progress);		
		tf.localScale = new Vector3(initialScale.x * progress, initialScale.y, initialScale.z);		
		currentTextureScale.x = progress;		
		barMaterial.mainTextureScale = currentTextureScale;
	}
}
