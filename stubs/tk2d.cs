// Stand-in for 2D Toolkit (tk2dSprite, tk2dButton, tk2dSpriteAnimator), which no registry serves: a small
// working replacement written from the game's calls. Nothing is drawn; an animation that starts is printed.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int SortingOrder;
}

/// <summary>A tap, while the button is enabled, sends its message, with its argument where it has one, to its target.</summary>
public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName;
	public object messageArgument;

	/// <summary>False where the button is disabled: then it does nothing.</summary>
	public bool Tap()
	{
		if (!enabled)
			return false;
		targetObject.SendMessage(messageName, messageArgument);
		return true;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool isPlaying { get; private set; }

	public void Play()
	{
		isPlaying = true;
		Engine.Log("animation: " + name);
	}

	public void Stop() => isPlaying = false;
}
