/*
 * Drives the in-game menu from game events. Game readiness moves to the hideLoading node, and game
 * start moves to GameGUI. The game result moves to WinMenu or LoseMenu. Activation of the GameGUI
 * and PauseMenu nodes is re-raised as this class's own events, and OnStartGame fires when the
 * loading screen finishes hiding.
 */
using UnityEngine;
using RENLEZA.Game;

namespace RENLEZA.UI
{
	public class GameMenu : Menu
	{
		public RENLEZA.UI.Nodes.MenuNode WinMenu;
		public RENLEZA.UI.Nodes.MenuNode LoseMenu;
		public RENLEZA.UI.Nodes.MenuNode GameGUI;
		public RENLEZA.UI.Nodes.MenuNode PauseMenu;
		public RENLEZA.UI.Nodes.MenuNode hideLoading;

		private static GameMenu _GameInstance;

		public static GameMenu GameInstance{ 
			get{
				// Found in the scene on first access; this stays null when no GameMenu exists
				// there.
				if(_GameInstance==null) _GameInstance = FindObjectOfType(typeof(GameMenu)) as GameMenu;
				return _GameInstance;
			}
		}

		public event MenuEvent OnShownGameGUI;
		public event MenuEvent OnShownPause;
		public event MenuEvent OnStartGame;

		protected override void Awake ()
		{
			base.Awake ();
			RENLEZA.Game.GameEvents.instance.OnGameOver += OnGameOver;
			RENLEZA.Game.GameEvents.instance.OnGameStarted += ShowGameGUI;
			RENLEZA.Game.NetLevelSetup.Instance.OnGameReady += OnGameReady;
			UILoading.instance.AddOnFinished (OnLoadingHided);
			GameGUI.OnCurrent_A += MenuNode_OnGameGUI;
			PauseMenu.OnCurrent_A += MenuNode_OnPause;
		}

		void OnLoadingHided ()
		{
			if (OnStartGame != null)
				OnStartGame();
		}

		void OnDestroy()
		{
			// Null checks cover event sources that may already be gone when this object is
			// destroyed.
			if (RENLEZA.Game.GameEvents.instance != null)
			{
				RENLEZA.Game.GameEvents.instance.OnGameStarted -= ShowGameGUI;
				RENLEZA.Game.GameEvents.instance.OnGameOver -= OnGameOver;
			}

			if (RENLEZA.Game.NetLevelSetup.Instance != null)
				RENLEZA.Game.NetLevelSetup.Instance.OnGameReady -= OnGameReady;
		}

		void OnGameReady ()
		{
			MoveTo(hideLoading);
		}

		private void ShowGameGUI ()
		{
			MoveTo(GameGUI);
		}
		
		private void OnGameOver (GameResult result)
		{
			if (result == GameResult.Victory)
				MoveTo(WinMenu);
			else
				MoveTo(LoseMenu);
		}
		
		void MenuNode_OnGameGUI ()
		{
			Execute (OnShownGameGUI);
		}
		
		void MenuNode_OnPause ()
		{
			Execute (OnShownPause);
		}
	}
}
