/*
 * One tank entry in a centring scroll list. When enabled, it shows the locked or unlocked widgets
 * based on the tank's level and may centre itself. When the list centres on this entry, the play
 * button shows and the tank is selected if it is unlocked.
 */
using UnityEngine;

namespace RENLEZA.UI
{
	public class TankSelectItem : MonoBehaviour
	{
		public TankType tankType;
		public UICenterOnChild centerOnChild;
		public GameObject lockedWidget;
		public GameObject unlockedWidget;
		public UILabel requiredLevelLabel;
		public GameObject PlayButton;
		public bool centerOnStart;
		
		private TankData tankData;
		private bool isCentered;
		
		void Awake()
		{
			centerOnChild.onCenter += CenterOnChild_OnCenter;
			tankData = TankDataManager.instance.GetTankData(tankType);
		}
		
		private void CheckLocked()
		{
			// A level of 0 counts as locked, and the collider is turned off so the entry stops
			// receiving clicks.
			if (tankData.level == 0)
			{
				lockedWidget.SetActive(true);
				unlockedWidget.SetActive(false);
				requiredLevelLabel.text = tankData.reqLevel.ToString();
				GetComponent<Collider>().enabled = false;
			}
			else
			{
				lockedWidget.SetActive(false);
				unlockedWidget.SetActive(true);
				GetComponent<Collider>().enabled = true;
			}
		}
		
		void OnEnable()
		{
			if (centerOnStart)
				centerOnChild.CenterOn(transform);
			
			CheckLocked();
		}
		
		private void CenterOnChild_OnCenter(GameObject selectedTank)
		{
			if (selectedTank == gameObject)
			{
				// isCentered blocks repeated handling while this entry stays centred and is
				// cleared when another child is centred.
				if (!isCentered)
				{
					isCentered = true;
					
					if (tankData.level > 0)
					{
						PlayButton.SetActive(true);
						Player.instance.SetSelectedTankType(tankType);
					}
					else
						PlayButton.SetActive(false);
				}
			}
			else
				isCentered = false;
		}
	}
}
