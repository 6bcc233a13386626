/*
 * Loading-screen panels moved by two position tweens. Show plays both tweens in reverse and Hide
 * plays them forward. The registered callbacks run only after both tweens have finished. A second
 * instance removes itself in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILoading : MonoBehaviour
{
	
	private static UILoading _instance;
	
	public TweenPosition tweenLeft;
	public TweenPosition tweenRight;
	
	private bool leftFinished;
	private bool rightFinished;
	
	private List<EventDelegate> onFinished = new List<EventDelegate>();
	
	public static UILoading instance
	{
		get{
			if(_instance==null) _instance = FindObjectOfType(typeof(UILoading)) as UILoading;
			return _instance;
		}
	}
	
	void Awake()
	{
		// Destroy(this) removes only this component, not its GameObject.
		if (_instance == null || _instance == this) {
			_instance = this;
			tweenLeft.AddOnFinished (OnTweenLeftFinished);
			tweenRight.AddOnFinished (OnTweenRightFinished);
		}
		else
			Destroy (this);
	}
	
	public void Show()
	{
		// Both flags are cleared so the callbacks wait for this run's two tweens.
		leftFinished = false;
		rightFinished = false;
		tweenLeft.PlayReverse();
		tweenRight.PlayReverse();
	}
	
	public void Hide()
	{
		leftFinished = false;
		rightFinished = false;
		tweenLeft.PlayForward();
		tweenRight.PlayForward();
	}
	
	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}
	
	public void RemoveOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Remove(onFinished, del);
	}
	
	void OnTweenLeftFinished ()
	{
		leftFinished = true;
		if (leftFinished && rightFinished)
			EventDelegate.Execute(onFinished);
	}
	
	void OnTweenRightFinished ()
	{
		rightFinished = true;
		if (leftFinished && rightFinished)
			EventDelegate.Execute(onFinished);
	}
}
