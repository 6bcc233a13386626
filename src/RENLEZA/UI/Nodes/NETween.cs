/*
 * On activation registers a finish callback and plays the tween forward or in reverse. When the
 * tween ends, the callback removes itself and moves the menu to nextNode, so a node can wait for
 * an animation before handing over.
 */
namespace RENLEZA.UI.Nodes
{
    using UnityEngine;

    public class NETween : NodeEvents
    {

        public UITweener tween;
        public MenuNode nextNode;
        public Direction direction;

        private EventDelegate tweenFinished;

        protected override void Awake()
        {
            base.Awake();
            // Created once so that AddOnFinished and RemoveOnFinished receive the same delegate
            // object.
            tweenFinished = new EventDelegate(OnTweenFinished);
        }

        protected override void On_Active()
        {
            base.On_Active();
            tween.AddOnFinished(tweenFinished);
            switch (direction)
            {
                case Direction.Forward:
                    tween.PlayForward();
                    break;
                case Direction.Reverse:
                    tween.PlayReverse();
                    break;
            }
        }

        private void OnTweenFinished()
        {
            tween.RemoveOnFinished(tweenFinished);
            Menu.instance.MoveTo(nextNode);
        }

        public enum Direction
        {
            Forward, Reverse
        }
    }
}
