/*
 * Adds a colored long-button underlay to the menu button. The chosen color is kept in currentColor
 * and its sprite comes from SpriteManager. A gray sprite can stand in without losing that color,
 * and the underlay flips 180 degrees while pressed.
 */
using UnityEngine;

public class ColoredMenuButton : MenuButton
{
    public SpriteRenderer underlay;
    public MenuButtonColor currentColor;

    public void Set(MonoBehaviour target, string actionName, MenuButtonColor color)
    {
        control = target;
        methodToCall = actionName;
        currentColor = color;
        RefreshColor();
        gameObject.SetActive(true);
    }
    
    public void SetAction(MonoBehaviour target, string actionName)
    {
        control = target;
        methodToCall = actionName;        
    }

    public void SetDisplay(MenuButtonColor color)
    {
        currentColor = color;
        RefreshColor();      
    }

    void RefreshColor()
    {
        underlay.sprite = SpriteManager.Instance.GetLongButton(currentColor);       
    }

    /// <summary>
    /// Graying leaves currentColor intact, so passing true again brings back the last color set.
    /// </summary>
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

    public void Toggle(bool enable)
    {
        gameObject.SetActive(enable);
    }

    /// <summary>
    /// Only the base call checks MenuControl.inputEnabled, so the underlay flips even while input
    /// is off.
    /// </summary>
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
