using UnityEngine;

/// <summary>
/// The car on its turntable in the menu: model, colours and decal as text; it spins in showcase mode.
/// </summary>
public class MenuCarShowcase : MonoBehaviour
{
	public Transform car;
	public TextMesh modelDisplay;
	public TextMesh colorDisplay;
	public TextMesh decalDisplay;
	public TextMesh decalColorDisplay;
	public GameObject showcaseHint;
	public float spinSpeed = 30F;

	bool isShowcasing;
	float spinStartTime;

	public void ShowCar(CarModel model){
		modelDisplay.text = model.ToString();
	}

	public void SetColor(Color color){
		colorDisplay.text = "Colour " + ToHex(color);
	}

	public void SetDecalColor(Color color){
		decalColorDisplay.text = "Decal colour " + ToHex(color);
	}

	public void SetDecal(Texture decal){
		decalDisplay.text = "Decal " + (decal != null ? decal.name : "none");
	}

	/// <summary>
	/// The spin starts once the UI has moved out, after time seconds.
	/// </summary>
	public void ToggleShowcaseMode(bool enable, float time, bool newCar){
		isShowcasing = enable;
		spinStartTime = Time.time + time;
		showcaseHint.SetActive(enable);
	}

	public void Show(){
		gameObject.SetActive(true);
	}

	public void Hide(){
		gameObject.SetActive(false);
	}

	void Update(){
		if(isShowcasing && Time.time >= spinStartTime)
			car.Rotate(0F, spinSpeed * Time.deltaTime, 0F);
	}

	static string ToHex(Color color){
		return "#" + Mathf.RoundToInt(color.r * 255).ToString("X2") + Mathf.RoundToInt(color.g * 255).ToString("X2") + Mathf.RoundToInt(color.b * 255).ToString("X2");
	}
}
