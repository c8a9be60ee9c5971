/*
 * Draws a car's nitro reserve as shader-driven bars split into tanks. SetTarget binds a Nitro,
 * sizes the bars and materials for its tank count, and sets the starting fill. Refresh, called
 * every frame by the HUD, eases the shown fill toward the target and sets the _ColorAmp glow: a
 * steady 1.3 while nitro is on, a pulse when full, and 1 otherwise.
 */
using UnityEngine;

[AddComponentMenu("UI/In-game/Nitro Display")]
public class NitroDisplay : MonoBehaviour {

    private Nitro target;
    private int tankCount;
    private float tankWidth;

    [Header("Refs")]
    public Transform[] bars;
    public Material[] barMats;
    public float tankPadding;

    [Header("Preview only")]
    public float progress;
    public float barSize;
    private Material mat;

    public SpriteRenderer icon;

    [Header("Colors")]   

    private bool isOn;
    private float scale;

    private float currentFill;

    void Awake () {
        // Twice the x scale; SetTanks divides by it to set the material _Scale.
        scale = transform.localScale.x * 2;
    }
	
	public void SetTarget (Nitro newTarget) {

        target = newTarget;

        InitForTarget();
        SetProgress(target.FillPercent);
    }
    

    void InitForTarget () {
        tankCount = target.TankCount;        

        SetTanks(); 
        PlaceIcon();
    }  

    public void Refresh () {
        // Moves 3·deltaTime of the gap each frame; at 60 fps that is about 5% of the remaining
        // difference.
        SetProgress(Mathf.Lerp(currentFill, target.FillPercent, 3 * Time.deltaTime));

        if (target.on) {
            foreach (var barMat in barMats) {
                if (barMat.HasProperty("_ColorAmp")) {
                    barMat.SetFloat("_ColorAmp", 1.3f);

                    var scale = barMat.mainTextureScale;
                    scale.x = tankCount;

                    barMat.mainTextureScale = scale;
                }
            }
        } else {
            if (target.FillPercent > 0.99f) {
                foreach (var barMat in barMats) {
                    if (barMat.HasProperty("_ColorAmp")) {
                        // Pulses between 1.0 and 1.2 at about 1.6 Hz, since the sine ranges from
                        // -1 to 1.
                        var amp = 1 + (Mathf.Sin(Time.time * 10) + 1) / 10;
                        barMat.SetFloat("_ColorAmp", amp);

                        var scale = barMat.mainTextureScale;
                        scale.x = tankCount;

                        barMat.mainTextureScale = scale;
                    }
                }
            } else {
                foreach (var barMat in barMats) {
                    if (barMat.HasProperty("_ColorAmp")) {
                        barMat.SetFloat("_ColorAmp", 1);

                        var scale = barMat.mainTextureScale;
                        scale.x = tankCount;

                        barMat.mainTextureScale = scale;
                    }
                }
            }         
        }
    }

    void PlaceIcon () {
    }

    void SetTanks () {
        tankCount = target.TankCount;

        foreach (var bar in bars) {
            var oldScale = bar.localScale;
            // The width is tankCount times the bar's height and the y position is half that width;
            // both come from y alone, so calling SetTarget again does not compound.
            bar.localScale = new Vector3(oldScale.y * tankCount, oldScale.y, oldScale.z);
            bar.SetLocalPositionY(oldScale.y * tankCount / 2);
        }

        foreach (var barMat in barMats) {
            barMat.SetFloat("_Scale", 4f / scale / tankCount);
            var textureScale = barMat.mainTextureScale;
            textureScale.x = tankCount;
            barMat.mainTextureScale = textureScale;
        }
        
        tankWidth = 1f - tankPadding * 2f;
        // Example: 3 tanks with padding 0.1 give tankWidth 0.8 and barSize 2.4 + 0.1 + 0.4 = 2.9.
        barSize = tankCount * tankWidth + tankPadding + 2 * tankPadding * Mathf.Max(tankCount - 1, 0);
    }

    public void SetProgress (float progress) {
        currentFill = progress;

        int tanksFilled = Mathf.FloorToInt(progress * tankCount);
        // Maps a fill of 0 to 1 onto the shader range, adding the padding gaps between filled
        // tanks. With the numbers above and progress 0.5: tanksFilled is 1, giving (0.1 + 1.2 +
        // 0.2) / 2.9 ≈ 0.52.
        var progressInBar = (tankPadding + progress * tankCount * tankWidth + 2 * tankPadding * tanksFilled) / barSize;

        for (int i = 0; i < barMats.Length; i++) {
            barMats[i].SetFloat("_Progress", progressInBar);
        }
    }
}
