/*
 * Rotates each spinner about z by its matching speed, in degrees per second.
 */
using UnityEngine;

public class LoadingSpinner : MonoBehaviour
{
	public Transform[] spinners;
	public float[] speeds;
	
	private void Update()
	{
		for (int i = 0; i < spinners.Length; i++)
		{
			spinners[i].Rotate(0, 0, speeds[i]*Time.deltaTime);
		}
	}
}
