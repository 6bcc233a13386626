/*
 * Each frame, makes the target UIWidget keep its aspect ratio based on height when the screen is
 * landscape, and leaves it free in portrait.
 */
using UnityEngine;

public class SmartBasedOn : MonoBehaviour
{
	public UIWidget targetWidget;

	void Start()
	{
		SetBasedOn();
	}

	void Update()
	{
		SetBasedOn();
	}

	void SetBasedOn()
	{
		if (targetWidget)
		{
			// The comparison is strict, so a square screen counts as portrait and gets Free.
			UIWidget.AspectRatioSource wantedValue = (Screen.width > Screen.height)
				? UIWidget.AspectRatioSource.BasedOnHeight
				: UIWidget.AspectRatioSource.Free;
			// Assigns only on change, so the widget is not written to every frame when nothing
			// differs.
			if (targetWidget.keepAspectRatio != wantedValue)
			{
				targetWidget.keepAspectRatio = wantedValue;
			}
		}
	}
}
