/*
 * Shows and hides its GameObject with NGUI position tweens. Show activates the object and plays
 * the forward tween; Hide plays the back tween from its start or, without one, reverses the
 * forward tween. The finish callback of whichever tween does the hiding deactivates the object,
 * and only when the last call was Hide.
 */
namespace RENLEZA.UI {
    using UnityEngine;

    public class TweenController : MonoBehaviour {

        public TweenPosition forwardTweenPosition; 
        public TweenPosition backTweenPosition;

        bool forward;

        void Awake()
        {
            if (backTweenPosition != null)
            {
                // Both tweens start reset to their beginning before any Show or Hide.
                backTweenPosition.ResetToBeginning();
            }

            if (forwardTweenPosition != null)
            {
                forwardTweenPosition.ResetToBeginning();
            }
            
            if (backTweenPosition)
            {

                backTweenPosition.AddOnFinished(()=> {
                    if (!forward &&
                        gameObject.activeSelf
                        ) {
                        NGUITools.SetActiveSelf(gameObject, false);
                    }
                });
            }
            else
            {
                // This tween ends after both Show and Hide, so the forward flag decides whether
                // the object is deactivated.
                forwardTweenPosition.AddOnFinished(() => {
                    if (!forward &&
                        gameObject.activeSelf
                        ) {
                        NGUITools.SetActiveSelf(gameObject, false);
                    }
                });
            }
        }

        public void Show() {
            if (!gameObject.activeSelf) {
                NGUITools.SetActiveSelf(gameObject, true);
            }

            forward = true;
            // After a back tween the forward one has ended, so it starts again from the beginning.
            if (backTweenPosition) {
                forwardTweenPosition.ResetToBeginning();
            }
            forwardTweenPosition.PlayForward();
        }

        public void Hide() {
            forward = false;
            if (backTweenPosition) {
                backTweenPosition.ResetToBeginning();
                backTweenPosition.PlayForward();
            }
            else {
                forwardTweenPosition.PlayReverse();
            }
        }
	}
}
