// Replacement for the NGUI UI library: widgets (UIWidget, UILabel, UISprite) keep only the values the scripts set.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = new Color(1f, 1f, 1f, 1f);
	public int depth;
	public AspectRatioSource keepAspectRatio;
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value; } }

	protected virtual void Awake() { }
}

public class UISprite : UIWidget
{
	public string spriteName;
}
