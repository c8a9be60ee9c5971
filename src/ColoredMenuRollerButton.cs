/*
 * Gives the roller menu button the same colored underlay as the colored menu button: a color kept
 * in currentColor, a gray sprite that leaves that color untouched, and a 180-degree flip of the
 * underlay while pressed.
 */
using UnityEngine;

public class ColoredMenuRollerButton : MenuRollerButton
{
    public SpriteRenderer underlay;
    public MenuButtonColor currentColor;
    
    public void SetDisplay(MenuButtonColor color)
    {
        currentColor = color;
        RefreshColor();      
    }

    void RefreshColor()
    {
        underlay.sprite = SpriteManager.Instance.GetLongButton(currentColor);       
    }

    public void ToggleColor(bool enable)
    {
        if (enable)
        {
            RefreshColor();
        }
        else
        {
            underlay.sprite = SpriteManager.Instance.menuButtonLongGray;
        }
    }

    public override void OnTouchDown()
    {
        base.OnTouchDown();        
        underlay.transform.SetLocalEulerZ(180f);
    }

    public override void OnTouchUp()
    {
        base.OnTouchUp();
        underlay.transform.SetLocalEulerZ(0f);
    }
}
