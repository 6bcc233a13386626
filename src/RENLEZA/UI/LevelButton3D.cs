/*
 * One campaign level on the 3D map. On Start it reads star counts to decide availability, shows
 * the matching objects and stars, spawns the enemy decoration, and may centre the camera here.
 * While nextNode is active, Update raycasts a tap or click. If that hit is on the available
 * object, it sets up a single-player campaign run for this level and moves the menu to nextNode.
 */
using UnityEngine;
using RENLEZA.UI.Nodes;

namespace RENLEZA.UI
{
	public class LevelButton3D : MonoBehaviour
	{
		public int level;
		public GameObject availableObj;
		public GameObject unavailableObj;
		public Transform playerTankPosition;
		public TextMesh levelText;
		public GameObject enemyTankPrefab;
		public GameObject playerTankPrefab;
		public GameObject[] stars;
		
		public MenuNode nextNode;
		public Transform button;
		public Transform moveArea;
		
		public Camera mainCamera;
		
		private int starsCount;
		private bool available;
		
		void Start()
		{
			starsCount = LevelStats.GetLevelStats(LevelLoadingController.CurrentWorld, level, LevelStats.LevelType.Campaign);
			// A level is open if it is the first one, the previous one has any stars, or it has
			// stars itself; for example, level 3 with 0 stars opens when level 2 has 1.
			available = (level == 1)
				|| LevelStats.GetLevelStats(LevelLoadingController.CurrentWorld, (level - 1), LevelStats.LevelType.Campaign) > 0
					|| starsCount > 0;
			
			levelText.text = level.ToString();
			
			CheckStars();
			CheckAvailable();
			
			if (enemyTankPrefab)
				Instantiate(enemyTankPrefab, moveArea.position, Quaternion.identity);

			// Check enter from map by select map-level or from continue
			if (available) {
				// A NextSingleLevel of 0 means no level was chosen yet, so the camera goes to an
				// open level that has no stars while the next has none either, or to the final
				// campaign level.
				if (LevelLoadingController.NextSingleLevel == 0) {
					if (   (LevelStats.GetLevelStats(LevelLoadingController.CurrentWorld, (level + 1), LevelStats.LevelType.Campaign) <= 0
						&& LevelStats.GetLevelStats(LevelLoadingController.CurrentWorld, (level), LevelStats.LevelType.Campaign) == 0) 
						|| level == LevelLoadingController.CampaignLevelsCount )
					{
						CenterCamera(true);
					}
				}
				else if (LevelLoadingController.NextSingleLevel == level) {
					CenterCamera(true);
				}
			}
		}
		
		private void CheckAvailable()
		{
			availableObj.SetActive(available);
			unavailableObj.SetActive(!available);
			// Disabling the component on a locked level also stops its Update from handling taps.
			this.enabled = available;
		}
		
		private void CheckStars()
		{
			for (int i = 0; i < stars.Length; i++)
			{
				if (i < starsCount)
					stars[i].SetActive(true);
				else
					stars[i].SetActive(false);
			}
		}
		
		void Update()
		{
			Vector3 coord = Vector3.zero;
			
			if (nextNode.currentState == NodeState.Active)
			{
				// A touch counts when it ends and a mouse on its press; otherwise coord stays zero
				// and the raycast is skipped.
				if (Input.touchCount > 0){
					Touch touch = Input.GetTouch(0);

					if (touch.phase == TouchPhase.Ended)
						coord = new Vector3(touch.position.x, touch.position.y);
				}
				else if (Input.GetMouseButtonDown(0))
				{		
					coord = Input.mousePosition;
				}
				
				if (coord != Vector3.zero)
				{
					Ray ray = mainCamera.ScreenPointToRay(coord);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit))
					{
						if (hit.collider.gameObject == availableObj)
						{
							CenterCamera (false);
							
							LevelLoadingController.gameType = GameType.SinglePlayer;
							LevelLoadingController.SingleGameType = SingleGameType.Campaign;
							LevelLoadingController.NextSingleLevel = level;
							
							RENLEZA.UI.Menu.instance.MoveTo(nextNode);
						}
					}
				}
			}
		}

		public void CenterCamera (bool fast) {

			if (fast)
				mainCamera.GetComponent<DragCameraToPosition>().SetPosition(transform.position);
			else
				mainCamera.GetComponent<DragCameraToPosition>().StartScroll(transform.position);

			// Every call spawns another player tank at playerTankPosition.
			GameObject go = Instantiate(playerTankPrefab, playerTankPosition.position, playerTankPosition.rotation) as GameObject;
			go.GetComponent<TankRenderer>().Show();
		}
	}
}
