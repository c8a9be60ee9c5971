/*
 * A lazily created singleton that hands out blank, named sprites for the menu buttons. Each
 * colour's long button is built on its first request and then cached, so later requests for that
 * colour return the same Sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the menu's button sprites: blank named placeholders, one per colour.
/// </summary>
public class SpriteManager
{
	static SpriteManager instance;

	public static SpriteManager Instance {
		get {
			if(instance == null)
				instance = new SpriteManager();
			return instance;
		}
	}

	public Sprite menuButtonLongGray = Placeholder("menuButtonLongGray");
	Dictionary<MenuButtonColor, Sprite> longButtons = new Dictionary<MenuButtonColor, Sprite>();

	public Sprite GetLongButton(MenuButtonColor color){
		Sprite sprite;
		if(!longButtons.TryGetValue(color, out sprite)){
			sprite = Placeholder("menuButtonLong" + color);
			longButtons[color] = sprite;
		}
		return sprite;
	}

	static Sprite Placeholder(string name){
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}
}
