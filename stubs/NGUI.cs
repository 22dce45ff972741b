// Stand-in for NGUI's widgets: the alpha, text and sprite name that the game's screens set. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;
}

public class UILabel : UIWidget {
	public string text;
}

public class UISprite : UIWidget {
	public string spriteName;
}
