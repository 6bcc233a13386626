/*
 * Button that animates a click before acting. Action swaps to the pressed texture and plays the
 * scale tween forward. OnRescaled then restores the normal texture and plays the tween back, and
 * the end of that reverse run calls ActionAfterClick, which subclasses override. Without a tween,
 * ActionAfterClick runs at once.
 */
using UnityEngine;

namespace RENLEZA.UI
{
	public class AnimatedButton : Button
	{
		public UISprite uiSprite;
		public TweenScale tweenScale;
		public Texture normal;
		public Texture pressed;
		
		public bool changeScale = true;
		public bool changeSprite = true;
		
		private bool forward = false;
		
		protected override void Awake()
		{
			base.Awake();
			
			if (changeSprite && uiSprite == null)
				uiSprite = GetComponent<UISprite>();
			
			if (changeScale)
			{
				if (tweenScale == null)
					tweenScale = GetComponent<TweenScale>();
				
				if (tweenScale)
					tweenScale.AddOnFinished(OnRescaled);
			}
		}
		
		public override void Action()
		{
			base.Action();
			forward = true;
			
			if (changeSprite)
				SetTexture(pressed);
			
			if (changeScale && tweenScale)
				tweenScale.PlayForward();
			else
			{
				if (changeSprite)
					SetTexture(normal);
				ActionAfterClick();
			}
		}
		
		public virtual void ActionAfterClick()
		{
		}
		
		private void OnRescaled()
		{
			// One finished callback serves both tween directions, and forward tells them apart.
			if (forward)
			{
				forward = false;
				
				if (changeSprite)
					SetTexture(normal);
				
				if (changeScale)
					tweenScale.PlayReverse();
			}
			else
				ActionAfterClick();
		}
		
		private void SetTexture(Texture texture)
		{
			uiSprite.spriteName = texture.name;
		}
	}
}
