/*
 * Plays a one-shot shine on a sprite. Shine swaps in a copy of the shine material and enables the
 * component, Update lowers its "_Progress" over half a second, and on the following frame Finished
 * puts back the saved material and destroys the copy.
 */
using UnityEngine;

public class ButtonShineAnimation : MonoBehaviour
{
	public SpriteRenderer display;
	private float animTime = 0.5f;
	private Shader shaderBefore;
	private float currentTime;
	private Material mat;
	private Material matBefore;
	private bool endNextFrame = false;
	
	public void Shine()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		if (mat == null)
		{
			matBefore = display.sharedMaterial;
			mat = new Material(ProjectMaterials.spriteShine);
		}
		display.material = mat;
		mat.SetFloat("_Progress", 1.4f);
		currentTime = 0f;
		endNextFrame = false;
		enabled = true;
	}
	
	
	private void Update()
	{
		if (!endNextFrame)
		{
			currentTime += Time.deltaTime;
			if (currentTime > animTime)
			{
				endNextFrame = true;
				currentTime = animTime;
			}
			// Values run from 1.4 at t = 0, through 0.5 at 0.25 s, to -0.4 at 0.5 s, where
			// currentTime is clamped.
			mat.SetFloat("_Progress", 1.8f - currentTime / animTime * 1.8f - 0.4f);
		}
		else
		{
			Finished();
		}
	}
	
	private void Finished()
	{
		enabled = false;
		display.material = matBefore;
		Destroy(mat);
		mat = null;
	}
}
