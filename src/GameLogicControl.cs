using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle's input state, one per battle: the on-screen joystick and the skill buttons that
/// UI_battleButton registers by part name.
/// </summary>
public class GameLogicControl
{
	private static GameLogicControl instance = null;

	public float gameTime = 0;
	public bool isJoyStickPressed = false;
	public Vector2 joystickend = Vector2.zero;
	public Vector2 joyStickDir = Vector2.zero;

	private Dictionary<string,MybuttonControl> buttonDictionary = new Dictionary<string,MybuttonControl>();

	public static GameLogicControl getInstance()
	{
		if (instance == null) {
			instance = new GameLogicControl ();
		}
		return instance;
	}

	/// <summary>
	/// Drops the instance when leaving the battle, so the next one starts with no buttons.
	/// </summary>
	public static void diospose()
	{
		instance = null;
	}

	public Dictionary<string,MybuttonControl> getbuttonDictionary()
	{
		return buttonDictionary;
	}
}
