/*
 * Runs one mission in the battle scene. Init takes the GameMission at the player's current mission
 * index and, in a fixed order, sets up the task rules, spawns the player, configures both bot
 * teams, aims the camera and configures the ground buildings. Public raise methods and CheckPoint
 * fire events. Handlers subscribed for the mission type add to TaskActionQuantity, remove the unit
 * from the mission's targets and call Win once TaskActionRequired is reached. Wave missions hide
 * later targets and show them again at fixed kill counts. Update runs a countdown and keeps the
 * arrow aimed at the first remaining target.
 */
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class MissionManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so the most recently awakened instance wins.
	/// </summary>
	public static MissionManager instance;

	public Mission currentMission;

	/// <summary>
	/// Handlers are added in SetupTaskSettings, or in SpawnBots for wave missions. An event with no
	/// handler is null, which the raise methods check.
	/// </summary>
	public event Action<GameShip> EnemyShipDestroy;
	public event Action<GameGroundBuilding> EnemyDefenceDestroy;
	public event Action<GameGroundUnit> PointChecked;

	private int taskActionQuantity;
	/// <summary>
	/// Counts the actions credited toward the mission. Only the handlers in this class change it.
	/// </summary>
	public int TaskActionQuantity
	{
		get
		{
			return taskActionQuantity;
		}
		private set
		{
			taskActionQuantity = value;
		}
	}

	private int _taskActionRequired;
	public int TaskActionRequired
	{
		get
		{
			return _taskActionRequired;
		}
		private set
		{
			_taskActionRequired = value;
		}
	}

	public GameMission[] gameMissions;

	public Transform arrow;
	public GameMission currentGameMission;
	public Text pauseText;

	private List<IngameTankInfo> ingameTankInfoToDelete;

	private int targetsAmount = 0;
	/// <summary>
	/// Number of waves, set in SpawnBots: 2 for mission 10, 3 for mission 21 and 4 for mission 28.
	/// The first wave is targets.Count / waveAmount.
	/// </summary>
	private int waveAmount = 0;
	private int waveCount = 0;
	public Transform playerSpawnPoint;
	/// <summary>
	/// Countdown in seconds, from 300 (shown as 05:00), starting with the first Update.
	/// </summary>
	private float _timer = 300.0f;
	public  Text timerLabel;

	private void Awake()
	{
		instance = this;
	}

	private void Start () 
	{
	}

	/// <summary>
	/// Falls back to a built-in default ship when none is chosen or its name is empty. The prefab
	/// is then the first one whose GameShip name matches, and First throws if none does.
	/// </summary>
	private void PlayerSpawn()
	{
		if(DataContainer.instance.playerData.currentPlayerShip == null || DataContainer.instance.playerData.currentPlayerShip.shipName == string.Empty)
		{
			DataContainer.instance.playerData.currentPlayerShip = DataContainer.instance.playerData.shipData.ships.First( x => x.shipName == "Kamchatka");
		}

		var ourPlayer = Instantiate(GameManager.instance.shipsPrefabs.First( x => x.GetComponent<GameShip>().shipName == DataContainer.instance.playerData.currentPlayerShip.shipName));
		// The mission's own spawn point, when it has one, takes precedence over the default one.
		if(currentGameMission.additionalSpawnPoint == null)
		{
			ourPlayer.transform.position = playerSpawnPoint.transform.position;
			ourPlayer.transform.rotation = playerSpawnPoint.transform.rotation;
		}
		else
		{
			ourPlayer.transform.position = currentGameMission.additionalSpawnPoint.transform.position;
			ourPlayer.transform.rotation = currentGameMission.additionalSpawnPoint.transform.rotation;
		}

		// Registers the player in GameManager, on the player's team with a green armor indicator
		// and a left-side info row sized from its current armor.
		GameManager.instance.playerShip = ourPlayer.GetComponent<GameShip>();
		GameManager.instance.playerShip.team = ShipProps.AllyType.OurTeam;
		GameManager.instance.playerShip.ArmorIndicator.indicator.color = Color.green;
		GameManager.instance.allGameShips.Add(GameManager.instance.playerShip);
		GameManager.instance.playerShip.UnitStats.SetStats(GameManager.instance.playerShip.shipName,false);
		GameManager.instance.playerShip.ingameTankInfo = Instantiate(GuiManager.instance.ingameTankInfoLeft, GuiManager.instance.leftTeamContainer);
		GameManager.instance.playerShip.ingameTankInfo.Init(GameManager.instance.playerShip.UnitStats.CurrentArmor); 
		GameManager.instance.playerShip.ArmorIndicator.Init (GameManager.instance.playerShip.UnitStats.CurrentArmor,Color.green);

	}

	/// <summary>
	/// Enemies in missions 8, 11, 16, 17, 22, 24, 26 and 27 get wait set. In other missions the
	/// value on the bot is left unchanged.
	/// </summary>
	private void SetWaitingBots(StatePatternEnemy stateController)
	{
		switch (DataContainer.instance.playerData.currentMission) 
		{
			case 8:
						stateController.wait = true;

				break;

			case 11:
				stateController.wait = true;
				break;

			case 16:
				stateController.wait = true;
				break;
			case 17:
				stateController.wait = true;
				break;

			case 22:
				stateController.wait = true;
				break;

			case 24:
				stateController.wait = true;
				break;

			case 26:
				stateController.wait = true;
				break;

			case 27: 
				stateController.wait = true;
				break;
			default:
				break;

		}
	}

	/// <summary>
	/// Aims at targets[0]. The handlers remove destroyed targets, so the arrow moves on to the next
	/// one. With no targets it keeps its last rotation.
	/// </summary>
	private void ArrowControl()
	{
		if(currentGameMission != null && currentGameMission.targets.Count > 0)
			arrow.transform.LookAt(currentGameMission.targets[0].transform.position);
	}

	public void Init()
	{
		
		// The same index selects both gameMissions and missionData.missions, so the two lists must
		// line up.
		currentGameMission = gameMissions[DataContainer.instance.playerData.currentMission];
		currentGameMission.gameObject.SetActive(true);
		arrow.gameObject.SetActive (true);
		// Task settings come first because SpawnBots reads currentMission.missionType. PlayerSpawn
		// comes before SpawnBots because the bots use the player ship's transform, name and armor.
		SetupTaskSettings();
		PlayerSpawn();
		SpawnBots ();
		GameManager.instance.SetCamera(GameManager.instance.playerShip.gameObject);
		SetGroundUnits();
		pauseText.gameObject.SetActive(true);
		pauseText.text = DataContainer.instance.playerData.missionData.missions [DataContainer.instance.playerData.currentMission].description;

	}

	public void SpawnBots()
	{
		// Each child of the enemy container becomes an AI bot on the enemy team, with the player
		// ship as a waypoint and input control off. Its stats use the player's ship name, and its
		// right-side info row is sized from the player's current armor.
		foreach(Transform enemy in currentGameMission.enemyTEamContainer)
		{
			if(enemy.GetComponent<StatePatternEnemy> () == null) {
				enemy.gameObject.AddComponent<StatePatternEnemy> ();
				enemy.gameObject.GetComponent<StatePatternEnemy> ().wayPoints = new List<Transform> ();
			}
			enemy.gameObject.GetComponent<GameShip>().isAi = true;
			enemy.gameObject.GetComponent<GameShip>().team = ShipProps.AllyType.EnemyTeam;
			enemy.gameObject.GetComponent<StatePatternEnemy>().wayPoints.Add(GameManager.instance.playerShip.transform);
			enemy.GetComponent<GameShip>().ShipController.controlledByInput = false;
			GameManager.instance.allGameShips.Add(enemy.gameObject.GetComponent<GameShip>());
			enemy.GetComponent<GameShip>().UnitStats.SetStats(GameManager.instance.playerShip.shipName,true);
			enemy.GetComponent<GameShip>().ArmorIndicator.Init(enemy.GetComponent<GameShip>().UnitStats.CurrentArmor, Color.red);
			enemy.GetComponent<GameShip>().ingameTankInfo = Instantiate(GuiManager.instance.ingameTankInfoRight, GuiManager.instance.rightTeamContainer);
			enemy.GetComponent<GameShip>().ingameTankInfo.Init(GameManager.instance.playerShip.UnitStats.CurrentArmor);



			SetWaitingBots(enemy.gameObject.GetComponent<StatePatternEnemy>());
		}
		// Friendly bots head for targets[0], so the mission needs at least one target here.
		foreach(Transform friend in currentGameMission.ourTeamContainer)
		{
			if(friend.GetComponent<StatePatternEnemy>() == null) {
				friend.gameObject.AddComponent<StatePatternEnemy>();
			}
			friend.gameObject.GetComponent<GameShip>().isAi = true;
			friend.gameObject.GetComponent<GameShip>().team = ShipProps.AllyType.OurTeam;
			friend.gameObject.GetComponent<StatePatternEnemy>().wayPoints.Add(currentGameMission.targets[0].transform);
			friend.GetComponent<GameShip>().ShipController.controlledByInput = false;
			GameManager.instance.allGameShips.Add(friend.gameObject.GetComponent<GameShip>());
			friend.GetComponent<GameShip>().UnitStats.SetStats(GameManager.instance.playerShip.shipName,true);
			friend.GetComponent<GameShip>().ArmorIndicator.Init(friend.GetComponent<GameShip>().UnitStats.CurrentArmor,Color.green);
			friend.GetComponent<GameShip>().ingameTankInfo = Instantiate(GuiManager.instance.ingameTankInfoLeft, GuiManager.instance.leftTeamContainer);
			friend.GetComponent<GameShip>().ingameTankInfo.Init(GameManager.instance.playerShip.UnitStats.CurrentArmor);


		}
		// Wave missions subscribe to ship kills here. The kill modes subscribe in
		// SetupTaskSettings.
		if (currentMission.missionType == Mission.MissionType.Waves) 
		{
			EnemyShipDestroy += OnShipDestroy;
			waveAmount = 0;
			targetsAmount = gameMissions[DataContainer.instance.playerData.currentMission].targets.Count;

			if (DataContainer.instance.playerData.currentMission == 10) 
			{
				waveAmount = 2;
			
			} 
			else if (DataContainer.instance.playerData.currentMission == 21) 
			{
				waveAmount = 3;
			} 
			else if (DataContainer.instance.playerData.currentMission == 28) 
			{
				waveAmount = 4;	
			}
		
			// Keeps the first wave active and hides the rest, together with their info rows. For
			// example, 15 targets with waveAmount 3 leaves indices 0–4 shown and 5–14 hidden. Each
			// hidden target must be a GameShip for the cast.
			for (int i = gameMissions [DataContainer.instance.playerData.currentMission].targets.Count /waveAmount; i<gameMissions [DataContainer.instance.playerData.currentMission].targets.Count;i++) 
			{
				
				gameMissions [DataContainer.instance.playerData.currentMission].targets [i].gameObject.SetActive (false);
				(gameMissions [DataContainer.instance.playerData.currentMission].targets [i] as GameShip).ingameTankInfo.gameObject.SetActive(false);

			}
		}
	}

	/// <summary>
	/// Target buildings are initialised and put on the enemy team. All other buildings lose their
	/// armor indicator and have their box collider disabled.
	/// </summary>
	private void SetGroundUnits()
	{
		var groundBuildings = FindObjectsOfType<GameGroundBuilding>();
		foreach(var building in groundBuildings)
		{
			if(currentGameMission.targets.Contains(building))
			{
				building.Init();
				building.team = ShipProps.AllyType.EnemyTeam;
			}
			else 
			{
				
				if (building.armorIndicator != null) 
				{
					building.armorIndicator.gameObject.SetActive(false);
					Debug.Log("bbbbb");
				}
				if (building.GetComponent<BoxCollider>() != null) 
				{
					building.GetComponent<BoxCollider>().enabled = false;
					Debug.Log("xxxxxxxxxx");
				}
			}
		}
	}

	/// <summary>
	/// Shows only minutes and seconds with two digits each: 300 gives 05:00 and 65.4 gives 01:05.
	/// </summary>
	private string FormatTime(double seconds)
	{
		TimeSpan t = TimeSpan.FromSeconds(seconds);

		return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
	}

	/// <summary>
	/// Uses &gt;= so extra actions still win, and Win runs again for each later credited action.
	/// </summary>
	private void CheckTaskCompletion()
	{
		if(TaskActionQuantity >= TaskActionRequired)
		{
			GameManager.instance.Win();
		}
	}

	/// <summary>
	/// Kill modes listen for both ship and building kills. CheckAllPoint listens for points. The
	/// timed kill mode also shows the timer label.
	/// </summary>
	private void SetupTaskSettings()
	{
		this.currentMission = DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission];
		this.TaskActionRequired = DataContainer.instance.playerData.missionData.missions[DataContainer.instance.playerData.currentMission].quantityActionRequired;
		if(currentMission.missionType == Mission.MissionType.KillThemAll || currentMission.missionType == Mission.MissionType.KillThemAllInTime)
		{
			EnemyShipDestroy += OnShipDestroy;
			EnemyDefenceDestroy += OnDefenceDestroy;
		}  
		if(currentMission.missionType == Mission.MissionType.CheckAllPoint)
		{
			PointChecked += OnPointChecked;
		}
		if(currentMission.missionType == Mission.MissionType.KillThemAllInTime)
		{
			timerLabel.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Raising is allowed in any mission type. With no handler subscribed, the method returns
	/// without doing anything.
	/// </summary>
	public void EnemyShipDestroyed(GameShip ship)
	{
		if(EnemyShipDestroy == null)
		{
			return;
		}

		EnemyShipDestroy(ship);
	}

	public void EnemyDefenceDestroyed(GameGroundBuilding defence)
	{
		if(EnemyDefenceDestroy == null)
		{
			return;
		}

		EnemyDefenceDestroy(defence);
	}

	private void OnDefenceDestroy(GameGroundBuilding destroyedBuilding)
	{
		// Only a building of another team counts, in either kill mission.
		if(destroyedBuilding.team != GameManager.instance.playerShip.team && 
			(currentMission.missionType == Mission.MissionType.KillThemAll ||
			currentMission.missionType == Mission.MissionType.KillThemAllInTime))
		{
			// Every enemy building counts, target or not. A non-target leaves destroyedTarget
			// null, and Remove(null) then removes nothing.
			TaskActionQuantity ++;
			GameGroundBuilding destroyedTarget = null;
			foreach (GameUnit target in gameMissions[DataContainer.instance.playerData.currentMission].targets) 
			{
				if (target is GameGroundBuilding && target == destroyedBuilding) 
				{
					destroyedTarget = target as GameGroundBuilding;
					break;
				}
			}
			gameMissions [DataContainer.instance.playerData.currentMission].targets.Remove (destroyedTarget);
			CheckTaskCompletion ();
			// Called after the removal, so friendly bots are sent to the new first target.
			ResetupWaypoints ();
		}
	}

	/// <summary>
	/// Replaces only waypoint 0. When no targets remain, the waypoints stay unchanged.
	/// </summary>
	private void ResetupWaypoints()
	{
		foreach(Transform friend in currentGameMission.ourTeamContainer)
		{
			if(friend.GetComponent<StatePatternEnemy>() != null && gameMissions[DataContainer.instance.playerData.currentMission].targets.Count > 0)
			friend.GetComponent<StatePatternEnemy>().wayPoints[0] = gameMissions[DataContainer.instance.playerData.currentMission].targets[0].transform ; 

		}
	}

	private void OnShipDestroy(GameShip destroyedShip)
	{
		// As in OnDefenceDestroy, only a ship of another team counts.
		if(destroyedShip.team != GameManager.instance.playerShip.team && 
			(currentMission.missionType == Mission.MissionType.KillThemAll ||
			currentMission.missionType == Mission.MissionType.KillThemAllInTime ||
			currentMission.missionType == Mission.MissionType.Waves))
		{
			// Counted before the removal and the completion check, in the same way as building
			// kills.
			TaskActionQuantity ++;
			GameShip destroyedTarget = null;
			foreach (GameUnit target in gameMissions[DataContainer.instance.playerData.currentMission].targets) 
			{
				if (target is GameShip && target == destroyedShip) 
				{
					destroyedTarget = target as GameShip;
					break;
				}

			}
			gameMissions [DataContainer.instance.playerData.currentMission].targets.Remove (destroyedTarget);

			CheckTaskCompletion();


			// Later waves appear when the kill count reaches a fixed value. Destroyed targets
			// leave the list, so the first entries are the still-hidden ones. For example, in
			// mission 21 with 15 targets, after 5 kills indices 0–4 are the next five ships. At
			// least five targets must remain there.
			if (currentMission.missionType == Mission.MissionType.Waves) 
			{
				if (DataContainer.instance.playerData.currentMission == 10)
				{
					// With 8 targets and 2 waves, 4 are shown at first, and after 4 kills all 4
					// remaining targets are shown.
					if (TaskActionQuantity == 4) 
					{
						// Hides the info rows still active on the right side before showing the
						// new wave's rows.
						foreach (var ships in GuiManager.instance.rightTeamContainer.GetComponentsInChildren<IngameTankInfo>()) 
						{
							if (ships.gameObject.activeSelf) 
							{
								ships.gameObject.SetActive (false);
							}
						}
						for (int i = 0; i<gameMissions[DataContainer.instance.playerData.currentMission].targets.Count;i++) 
						{
						
							gameMissions [DataContainer.instance.playerData.currentMission].targets [i].gameObject.SetActive (true);
							gameMissions [DataContainer.instance.playerData.currentMission].targets [i].GetComponent<GameShip> ().ingameTankInfo.gameObject.SetActive(true);
						}
					}
				} 
				else if (DataContainer.instance.playerData.currentMission == 21) 
				{
					
					if ((TaskActionQuantity == 5)||(TaskActionQuantity == 10) ) 
					{
						foreach (var ships in GuiManager.instance.rightTeamContainer.GetComponentsInChildren<IngameTankInfo>()) 
						{
							if (ships.gameObject.activeSelf) 
							{
								ships.gameObject.SetActive (false);
							}
						}
						for (int i = 0; i<5;i++) 
						{
							gameMissions [DataContainer.instance.playerData.currentMission].targets [i].GetComponent<GameShip> ().ingameTankInfo.gameObject.SetActive (true);
							gameMissions [DataContainer.instance.playerData.currentMission].targets [i].gameObject.SetActive (true);
		

						}
					}

				} 
				else if (DataContainer.instance.playerData.currentMission == 28) 
				{
					if ((TaskActionQuantity == 5) 
					|| (TaskActionQuantity == 10) 
					|| (TaskActionQuantity == 15)) 
					{
						foreach (var ships in GuiManager.instance.rightTeamContainer.GetComponentsInChildren<IngameTankInfo>()) 
						{
							if (ships.gameObject.activeSelf) {
								ships.gameObject.SetActive (false);
							}
						}
						for (int i = 0; i<5;i++) 
						{
							(gameMissions [DataContainer.instance.playerData.currentMission].targets [i] as GameShip).ingameTankInfo.gameObject.SetActive (true);
							gameMissions [DataContainer.instance.playerData.currentMission].targets [i].gameObject.SetActive (true);


						}
					
					}
			}
		}
	}
}

	/// <summary>
	/// The point reached leaves the targets, in whatever order the points are reached.
	/// </summary>
	public void CheckPoint(GameGroundUnit checkedPoint)
	{
		// With no handler, meaning a mission other than CheckAllPoint, the point stays in targets.
		// The loop casts every target to GameGroundUnit, so all targets must be of that type.
		if(PointChecked == null)
		{
			return;
		}
		GameGroundUnit reachedPoint = null;
		foreach (GameGroundUnit target in gameMissions[DataContainer.instance.playerData.currentMission].targets) 
		{
			if (target == checkedPoint) 
			{
				reachedPoint = target;
				break;
			}
		}
		// The point is removed before the handler runs, so the arrow and the later checks already
		// see the shorter list.
		gameMissions [DataContainer.instance.playerData.currentMission].targets.Remove (reachedPoint);
		PointChecked (checkedPoint);

	}

	private void OnPointChecked(GameGroundUnit checkedPoint)
	{
		checkedPoint.sphereCollider.enabled = false;
		// Each reached point adds one toward TaskActionRequired and may end the mission with Win.
		TaskActionQuantity ++;
		CheckTaskCompletion();	
	}

	private void Update()
	{
		// The timer runs in every mode, but only a timed mission is lost when it runs out, and once.
		if (_timer > 0.0f)
		{
			_timer -= Time.deltaTime;
			// The label is refreshed every frame while time remains.
			timerLabel.text = FormatTime(_timer);
		}
		else if (currentMission != null && currentMission.missionType == Mission.MissionType.KillThemAllInTime)
		{
			GameManager.instance.Lose();
			// Disabling the component stops Update altogether, so the label and the arrow stop
			// updating too.
			enabled = false;
		}
		// Runs every frame, whatever the state of the timer.
		ArrowControl ();
	}

}
