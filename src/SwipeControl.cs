/*
 * Turns vertical swipes into brake and nitro flags. The first finger's y is the origin, and a drag
 * beyond treshold of the screen height sets one flag, which stays set until every touch is lifted.
 */
using UnityEngine;

public class SwipeControl : MultiTouchable {

	public float treshold = 0.2f;

	private int touchCount; // 1 or 2
	private float initCoord;

	public bool brake;
	public bool nitro;

	private float coordFactor;
	// Use this for initialization
	void Awake () {
		coordFactor = 1f/Screen.height;
	}

	void Start () {
	}

	public override void OnTouchDown(Vector2 position) {
		touchCount++;

		if (touchCount == 1) {			
			initCoord = position.y;
		}
	}

	public override void OnTouchDrag(Vector2 position) {
		if (!brake && !nitro) {
			// Scaled by screen height and positive toward larger y; for example, 300 pixels on a
			// 1000-pixel screen gives 0.3, above 0.2, so brake is set.
			float drag = (position.y - initCoord)*coordFactor;

			if (drag > treshold)
				brake = true;
			else if (drag < -treshold)
				nitro = true;
		}
	}

	public override void OnTouchUp() {
		touchCount--;

		if (touchCount == 0) {
			brake = false;
			nitro = false;
		}
	}
}
