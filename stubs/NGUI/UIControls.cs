// Replacement for the NGUI UI library: UIEventTrigger, UICenterOnChild, UIProgressBar/UISlider, UIDraggableCamera, NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;

	/// <summary>
	/// Only fires onCenter and moves nothing, unlike NGUI, which also springs the scroll view so
	/// that the target comes to its center.
	/// </summary>
	public void CenterOn(Transform target) { if (onCenter != null) onCenter(target.gameObject); }
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIDraggableCamera : MonoBehaviour
{
	public void Scroll(float delta) { transform.position = transform.position + new Vector3(-delta * 100f, 0f, 0f); }
}

public static class NGUITools
{
	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }
}
