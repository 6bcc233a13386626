/*
 * When its node becomes active, asks AdsManager to show a video if an instance exists.
 */
namespace RENLEZA.UI.Nodes {

using CT.Ads;
using UnityEngine;

public class NEShowVideo : NodeEvents {

	protected override void On_Active () {
		base.On_Active ();
		if (AdsManager.instance)
			AdsManager.instance.ShowVideo ();
	}

}
}
