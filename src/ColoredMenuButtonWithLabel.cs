/*
 * Adds a text label to the colored menu button; each overload calls the matching base method first
 * and then writes the label text.
 */
using UnityEngine;

public class ColoredMenuButtonWithLabel : ColoredMenuButton
{
    public TextMesh labelDisplay;

    public void Set(MonoBehaviour target, string actionName, MenuButtonColor color, string label)
    {
        Set(target, actionName, color);
        labelDisplay.text = label;        
    }
    
    public void SetDisplay(MenuButtonColor color, string label)
    {
        SetDisplay(color);
        labelDisplay.text = label;
    }           
}
