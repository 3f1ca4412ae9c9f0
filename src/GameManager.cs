/*
 * Runs one match scene and its end states. Awake registers the object as the static instance, sets
 * Time.timeScale back to 1 and caches the player data. Start then shows an opening popup and
 * initializes the manager for the current game mode, followed by the dashboard button. Win, Lose
 * and Pause freeze time and open popups held by GuiManager, and ResumeGame unfreezes it. Scene
 * changes and results are persisted through DataContainer's save object. Start depends on Awake
 * having cached playerData first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using MarchingBytes;
using UnityEngine.UI;



public class GameManager : MonoBehaviour
{
	

	public GameShip playerShip;
	public RTC_MainCamera mainCamera;
	public List<GameShip> allGameShips;
	public List<GameObject> shipsPrefabs;

	[Header("Ingame tank infos")]
	public Transform leftTeamContainer;
	public Transform rightTeamContainer;
	public IngameTankInfo ingameTankInfoLeft;
	public IngameTankInfo ingameTankInfoRight;

	public static GameManager instance;

	public Image targetImage;

	[Header("Sounds")]
	public AudioSource winSnd;
	public AudioSource loseSnd;

	public AudioSource torpedoSnd;
	public AudioSource exlosionSnd;



	[Space]
	public Button[] rateUsButton;

	[Space]
	public PopupInfo popupInfo;

	public EasyObjectPool objectPool;

	PlayerData playerData;

	void Awake ()
	{       
		instance = this;
        // Time.timeScale is global and survives scene loads, and Win, Lose and Pause leave it at
        // 0, so each new match has to reset it here.
        Time.timeScale = 1;
		playerData = DataContainer.instance.playerData;
	}

	void Start ()
	{

		if (DataContainer.instance.playerData.currentGameMode == GameMode.Battlefield)
		{
			ShowPopupInfo("FIGHT!", Color.white);
		}
		else if(playerData.currentGameMode == GameMode.Missions)
		{
			// The mission text is read by currentMission, which Win has already advanced when the
			// next mission loads.
			ShowPopupInfo(playerData.missionData.missions[DataContainer.instance.playerData.currentMission].description, Color.white);
		}
		

		//Init Managers
		if(playerData.currentGameMode == GameMode.Missions)
		{
			MissionManager.instance.Init();
		}
		else if(playerData.currentGameMode == GameMode.Battlefield)
		{
			BattlefieldManager.instance.Init();
		}
		else if(playerData.currentGameMode == GameMode.Tutorial)
		{
			TutorialManager.instance.Init();
		}

		UIDashboardButton.instance.Init();
	}

	public void SetCamera (GameObject target)
	{
		mainCamera.SetTarget (target);
	}

	public void ShowPopupInfo (string message, Color color, bool showTimeIndependent = false)
	{
		// The time-independent path ignores the color argument.
		if (showTimeIndependent)
			popupInfo.ShowTimeIndependent (message);
		else
			popupInfo.Show (message, color);
	}

	[ContextMenu ("ResumeGame")]
	public void ResumeGame (PopupPanel panel)
	{
        // The panel is closed only after time is running again.
        Time.timeScale = 1;
		panel.Close ();
	}

	[ContextMenu ("Pause")]
	public void Pause ()
	{
        Time.timeScale = 0;
        GuiManager.instance.pausePopup.Open(true,true);
	}

	[ContextMenu ("Restart")]
	public void Restart ()
	{
		// Tutorial reloads "tutor", while Missions and Battlefield both reload "Game". Other modes
		// load nothing, but data is still saved. LoadScene finishes on the next frame, so the save
		// below still runs in this scene.
		switch(playerData.currentGameMode)
		{
		case GameMode.Tutorial:
			SceneManager.LoadScene ("tutor");
			break;

		case GameMode.Missions:
			SceneManager.LoadScene ("Game");
			break;

		case GameMode.Battlefield:
			SceneManager.LoadScene ("Game");
			break;

		default:
			break;
		}

		//save data when Restart
		DataContainer.instance.SaveData.Save ();
	}

	[ContextMenu ("NextMisiion")]
	public void NextMission ()
	{
		// The mission index is not advanced here. Win has already incremented currentMission, so
		// reloading "Game" starts the following mission.
		GuiManager.instance.loading.SetActive (true);

		switch(playerData.currentGameMode)
		{
		case GameMode.Tutorial:
			SceneManager.LoadScene ("tutor");
			break;

		case GameMode.Missions:
			SceneManager.LoadScene ("Game");
			break;

		case GameMode.Battlefield:
			SceneManager.LoadScene ("Game");
			break;

		default:
			break;
		}
	}

	[ContextMenu ("Win")]
	public void Win ()
	{
        Time.timeScale = 0;
        winSnd.Play ();

		switch(playerData.currentGameMode)
		{
		case GameMode.Tutorial:			
			GuiManager.instance.winPopup.Open (false,false);
			// The tutorial gives no reward, so the reward text's parent object is hidden.
			GuiManager.instance.reward.transform.parent.gameObject.SetActive (false);
			break;

		case GameMode.Missions:
			
			// The index is advanced first, and the reward below is read back at currentMission-1.
			// For example, with 5 missions and index 4, the index becomes 5, hasNext is false,
			// nothing is unlocked and the reward comes from missions[4].
			playerData.currentMission++;
			// After the last mission there is no next one to unlock, play or restart.
			bool hasNext = playerData.currentMission!=playerData.missionData.missions.Length;

			if(hasNext)
				playerData.missionData.missions[playerData.currentMission].Unlock = true;

			GuiManager.instance.reward.text = playerData.missionData.missions[playerData.currentMission-1].reward.ToString ();
			playerData.gold += playerData.missionData.missions[playerData.currentMission-1].reward;
			// Both popup flags follow hasNext, so the last mission opens the popup with false for
			// each.
			GuiManager.instance.winPopup.Open (hasNext,hasNext);
			break;

		case GameMode.Battlefield:

			GuiManager.instance.winPopup.Open (false,false);
			// Battlefield wins always pay a fixed 60 gold, and the label shows the same number.
			GuiManager.instance.reward.text = 60.ToString ();
			playerData.gold +=60;
			break;

		default:
			break;
		}

        MIBEVO_Show.Instance.ShowNow();
		//Save
		DataContainer.instance.SaveData.Save ();
	}

	[ContextMenu ("Lose")]
	public void Lose ()
	{
        Time.timeScale = 0;
        loseSnd.Play ();

		switch(playerData.currentGameMode)
		{
		case GameMode.Tutorial:
            GuiManager.instance.losePopup.Open(false, false);
			break;

		case GameMode.Missions:
            // Only Missions opens the lose popup with both flags true.
            GuiManager.instance.losePopup.Open(true, true);
			break;

		case GameMode.Battlefield:
            GuiManager.instance.losePopup.Open(false, false);
			break;

		default:
			break;
		}

        MIBEVO_Show.Instance.ShowNow();
		//Save
		DataContainer.instance.SaveData.Save ();

	}

	[ContextMenu ("To menu")]
	public void ToMenu()
	{
		GuiManager.instance.loading.SetActive (true);
		SceneManager.LoadScene ("Menu");

		// The save runs after the menu load is requested, which is the same ordering as in
		// Restart.
		DataContainer.instance.SaveData.Save ();
	}

	void Update ()
	{
	}
}
