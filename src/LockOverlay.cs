/*
 * Hide only deactivates the overlay and keeps it; Remove destroys it.
 */
using UnityEngine;

public class LockOverlay : MonoBehaviour
{
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Remove()
	{
		Destroy(gameObject);
	}
}
