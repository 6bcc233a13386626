/*
 * Moves to nextNode on activation only when the ads state matches: Any always does, Off only when
 * ads are removed, On only while they are not.
 */
namespace RENLEZA.UI.Nodes {
    using CT.Ads;
    using UnityEngine;

    /// <summary>
    /// conditional move to script
    /// </summary>
    public class NEConMoveTo : NEMoveTo {
        public AdsState UseWithAdsState = AdsState.Any;

        protected override void On_Active () {
            bool show = UseWithAdsState == AdsState.Any
                || (UseWithAdsState == AdsState.Off && AdsSettings.adsRemoved)
                || (UseWithAdsState == AdsState.On && !AdsSettings.adsRemoved);

            if (show)
                base.On_Active ();
        }
    }
}
