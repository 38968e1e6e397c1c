// Stand-in for NGUI's widgets (outside code that no registry serves): the members the game sets.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}
