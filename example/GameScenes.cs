// The battle scenes, "Game" (missions and battlefield) and "tutor", and the prefabs they share.
using System.Collections.Generic;
using System.Linq;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Warships;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The mission whose targets are ground buildings, and the one with an allied ship.</summary>
        public const int BuildingMission = 3, AllyMission = 4;

        /// <summary>
        /// Prefabs fills this list with one prefab per ship in the player data, in that order.
        /// ShipAt picks from it by i modulo its count, so Prefabs must run before any ship is
        /// spawned. An empty list would make that modulo throw.
        /// </summary>
        static List<GameObject> shipPrefabs;
        /// <summary>
        /// These panels are built once along with the prefabs. Common hands the same two panels to
        /// both the GameManager and the GuiManager in every battle scene.
        /// </summary>
        static IngameTankInfo infoLeft, infoRight;

        /// <summary>
        /// Common runs first, so the ship prefabs exist before Mission spawns any ships.
        /// </summary>
        static void Game()
        {
            var (game, gui, hud) = Common();
            var missions = Obj("MissionManager").Add<MissionManager>();
            missions.playerSpawnPoint = Obj("playerSpawnPoint").transform;
            missions.arrow = Obj("arrow", hud, false).transform;
            missions.pauseText = Label("pauseText", hud, false);
            missions.timerLabel = Label("timerLabel", hud, false);
            // Select passes each mission with its index. The objects are therefore named mission0,
            // mission1 and so on, and the index is what gets compared with BuildingMission and
            // AllyMission.
            missions.gameMissions = Resources.Load<PlayerData>("Data/PlayerData").missionData.missions.Select(Mission).ToArray();

            var battlefield = Obj("BattlefieldManager").Add<BattlefieldManager>();
            var area = Obj("Area").Add<Area>();
            battlefield.area = area;
            // The four waypoints are the corners of a rectangle. i=0 gives (-80,0,40), i=1 gives
            // (80,0,40), i=2 gives (-80,0,140) and i=3 gives (80,0,140).
            area.waypoints = Points("waypoint", area.transform, i => new Vector3(i % 2 == 0 ? -80 : 80, 0, i < 2 ? 40 : 140), 0);
            // Team one spawns at x = 0, 30, 60 and 90 on z 0, facing +z. Team two uses the same x
            // values at z 180, turned 180 so it faces team one.
            area.spawnPoints1 = Points("spawnPoint1", area.transform, i => new Vector3(i * 30, 0, 0), 0);
            area.spawnPoints2 = Points("spawnPoint2", area.transform, i => new Vector3(i * 30, 0, 180), 180);
            // The third spawn set is an empty array rather than null.
            area.spawnPoints3 = new Transform[0];
        }

        /// <summary>
        /// Always makes exactly four points, all with the same name. Path tells them apart as
        /// name[0] through name[3].
        /// </summary>
        static Transform[] Points(string name, Transform parent, System.Func<int, Vector3> at, float yaw) =>
            Enumerable.Range(0, 4).Select(i => Obj(name, parent, at(i), yaw).transform).ToArray();

        /// <summary>
        /// Builds one inactive mission object. Its targets depend on the case: trigger check points
        /// for CheckAllPoint missions, three buildings for BuildingMission, and enemy ships
        /// otherwise.
        /// </summary>
        static GameMission Mission(Mission data, int index)
        {
            var go = Obj("mission" + index, null, false);
            var mission = go.Add<GameMission>();
            mission.ourTeamContainer = Obj("ourTeamContainer", go.transform).transform;
            mission.enemyTEamContainer = Obj("enemyTEamContainer", go.transform).transform;
            mission.targets = new List<GameUnit>();
            mission.waypoint = new List<Waypoint>();
            // This count sets how many check points or enemy ships are made. The building branch
            // ignores it and always adds three targets.
            int count = data.quantityActionRequired;
            if (data.missionType == global::Mission.MissionType.CheckAllPoint)
            {
                for (int i = 0; i < count; i++)
                {
                    // Check points are spaced 60 apart straight ahead. A count of 3 puts them at z
                    // 60, 120 and 180.
                    var point = Obj("checkPoint", go.transform, new Vector3(0, 0, 60 * (i + 1)));
                    var sphere = point.Add<SphereCollider>();
                    sphere.isTrigger = true;
                    sphere.radius = 10;
                    // Each check point has a trigger sphere of radius 10 and joins the target list
                    // through its GameGroundUnit.
                    mission.targets.Add(point.Add<GameGroundUnit>());
                }
            }
            else if (index == BuildingMission)
            {
                // The port sits 120 ahead with its two buildings at x -25 and x 25 in the port's
                // own space. The defences go at z 170 in the mission's space.
                var port = Obj("port", go.transform, new Vector3(0, 0, 120));
                port.Add<GamePort>();
                mission.targets.Add(Building<GamePortBuildings>("portBuilding", port.transform, new Vector3(-25, 0, 0)));
                mission.targets.Add(Building<GamePortBuildings>("portBuilding", port.transform, new Vector3(25, 0, 0)));
                mission.targets.Add(Building<GameBaseDefences>("baseDefences", go.transform, new Vector3(0, 0, 170)));
            }
            else
            {
                // Enemy ships are laid out in rows of four, facing back toward the player. (i % 4
                // - 1.5) * 30 gives x = -45, -15, 15 and 45, and each row of four lies 10 farther
                // than 235. For example, i=5 gives x -15 and z 245.
                for (int i = 0; i < count; i++)
                    mission.targets.Add(ShipAt(i, mission.enemyTEamContainer, new Vector3((i % 4 - 1.5f) * 30, 0, 235 + 10 * (i / 4)), 180));
                // The ally mission adds a ship from prefab slot 1 (modulo the count) 30 to the
                // right of the origin in the team container. It is not added to the targets.
                if (index == AllyMission) ShipAt(1, mission.ourTeamContainer, new Vector3(30, 0, 0), 0);
            }
            return mission;
        }

        static GameShip ShipAt(int i, Transform parent, Vector3 position, float yaw)
        {
            // Clones the chosen prefab under the parent, or at the root when the parent is null.
            // It then gives the clone the prefab's own name.
            var ship = Object.Instantiate(shipPrefabs[i % shipPrefabs.Count], parent);
            ship.name = shipPrefabs[i % shipPrefabs.Count].name;
            ship.transform.localPosition = position;
            ship.transform.localRotation = Quaternion.Euler(0, yaw, 0);
            return ship.GetComponent<GameShip>();
        }

        /// <summary>
        /// Every building gets a 10-unit box collider, an armor indicator, and an inactive
        /// destroyed-effect child, all before it is returned.
        /// </summary>
        static GameGroundBuilding Building<T>(string name, Transform parent, Vector3 position) where T : GameGroundBuilding
        {
            var go = Obj(name, parent, position);
            go.Add<BoxCollider>().size = new Vector3(10, 10, 10);
            Indicator(go.transform);
            var building = go.Add<T>();
            building.destroydEffect = Obj("destroydEffect", go.transform, false);
            return building;
        }

        /// <summary>
        /// Places an ArmorIndicator 12 above its parent with a single image. Both buildings and
        /// ships use it.
        /// </summary>
        static void Indicator(Transform parent)
        {
            var go = Obj("ArmorIndicator", parent, new Vector3(0, 12, 0));
            go.Add<ArmorIndicator>().indicator = Img("indicator", go.transform);
        }

        /// <summary>
        /// Common must run first because the tutorial reads the dashboard buttons that Common
        /// creates under the hud.
        /// </summary>
        static void Tutor()
        {
            var (game, gui, hud) = Common();
            var tutorial = Obj("TutorialManager").Add<TutorialManager>();
            // The three arrows start hidden and are stored in this order: gun, repair, torpedo.
            tutorial.arrows = new[] { "gunArrow", "repairArrow", "torpedoArrow" }.Select(n => Obj(n, hud, false)).ToArray();
            // Finds the single UIDashboardButton that Common put under the hud.
            var dashboard = hud.GetComponentInChildren<UIDashboardButton>();
            tutorial.machinGun = dashboard.machinGunButton;
            tutorial.torpedo = dashboard.torpedoButton;
            tutorial.heal = dashboard.repairButton;
            tutorial.healAmountLabel = Label("healAmountLabel", hud);
            tutorial.torpedoAmountLabel = Label("torpedoAmountLabel", hud);
            // The player spawn point is a root object at the origin.
            tutorial.playerSpawnPoint = Obj("playerSpawnPoint").Add<SpawnPoint>();
            // 60 ahead, facing the spawn: a torpedo reaches the other ship about 2 s after launch.
            tutorial.enemyShip = ShipAt(0, null, new Vector3(0, 0, 60), 180);
            // Renamed after spawning so the scene shows it as enemyShip, not the prefab's name. It
            // stays inactive until something enables it.
            tutorial.enemyShip.name = "enemyShip";
            tutorial.enemyShip.gameObject.SetActive(false);
        }

        /// <summary>What both battle scenes hold, in the order they wake.</summary>
        static (GameManager, GuiManager, Transform) Common()
        {
            // Builds the shared prefabs and panels that are assigned below. On a later scene load,
            // Prefabs returns early and the static fields are reused.
            Prefabs();
            // Every battle scene gets its own DataContainer with freshly loaded player data and an
            // empty save container.
            Data();
            var camera = Obj("mainCamera");
            camera.Add<Camera>();
            var game = Obj("GameManager").Add<GameManager>();
            // The camera object carries both the Camera and the RTC_MainCamera. The GameManager
            // keeps only the latter.
            game.mainCamera = camera.Add<RTC_MainCamera>();
            game.allGameShips = new List<GameShip>();
            game.shipsPrefabs = shipPrefabs;
            game.objectPool = Obj("objectPool").Add<EasyObjectPool>();
            var sounds = Obj("sounds").transform;
            game.winSnd = Obj("winSnd", sounds).Add<AudioSource>();
            game.loseSnd = Obj("loseSnd", sounds).Add<AudioSource>();
            game.torpedoSnd = Obj("torpedoSnd", sounds).Add<AudioSource>();
            game.exlosionSnd = Obj("exlosionSnd", sounds).Add<AudioSource>();

            var canvas = Obj("Canvas").transform;
            var gui = Obj("GuiManager", canvas).Add<GuiManager>();
            // The chained assignments give both managers the very same containers and info panels.
            game.leftTeamContainer = gui.leftTeamContainer = Obj("leftTeamContainer", canvas).transform;
            game.rightTeamContainer = gui.rightTeamContainer = Obj("rightTeamContainer", canvas).transform;
            game.ingameTankInfoLeft = gui.ingameTankInfoLeft = infoLeft;
            game.ingameTankInfoRight = gui.ingameTankInfoRight = infoRight;
            game.targetImage = Img("targetImage", canvas, false);
            game.targetImage.gameObject.Add<TargetPointer>();
            var hud = Obj("hud", canvas).transform;
            gui.pauseButton = Btn("pauseButton", hud);
            gui.repairKitAmount = Label("repairKitAmount", hud);
            gui.torpedoAmount = Label("torpedoAmount", hud);
            // The loading object starts hidden.
            gui.loading = Obj("loading", canvas, false);

            // All three popups start inactive. Each PopupPanel button field holds the same Button
            // object as the matching GuiManager field.
            gui.pausePopup = Obj("pausePopup", canvas, false).Add<PopupPanel>();
            gui.pausePopup.buttonResume = gui.resumeButtonPause = Btn("resumeButtonPause", gui.pausePopup.transform);
            gui.pausePopup.buttonMenu = gui.menuButtonPause = Btn("menuButtonPause", gui.pausePopup.transform);
            gui.pausePopup.buttonRateUs = gui.rateUsButtonPause = Btn("rateUsButtonPause", gui.pausePopup.transform);

            gui.winPopup = Obj("winPopup", canvas, false).Add<PopupPanel>();
            var win = gui.winPopup.gameObject.Add<WinScreen>();
            gui.reward = Label("reward", Obj("rewardBlock", gui.winPopup.transform).transform);
            gui.winPopup.buttonMenu = gui.menuButton = Btn("menuButton", gui.winPopup.transform);
            gui.winPopup.buttonNext = gui.nextButton = Btn("nextButton", gui.winPopup.transform);
            gui.winPopup.buttonRateUs = gui.rateUButton = Btn("rateUButton", gui.winPopup.transform);
            // WinScreen and GuiManager share one double-reward button.
            win.doubleRewardButton = gui.doubleRewardButton = Btn("doubleRewardButton", gui.winPopup.transform);

            gui.losePopup = Obj("losePopup", canvas, false).Add<PopupPanel>();
            gui.losePopup.buttonMenu = gui.menuButtonLose = Btn("menuButtonLose", gui.losePopup.transform);
            gui.losePopup.buttonRestart = gui.tryAgainButton = Btn("tryAgainButton", gui.losePopup.transform);
            gui.losePopup.buttonRateUs = gui.rateUsButtonLose = Btn("rateUsButtonLose", gui.losePopup.transform);
            // The rate-us buttons are collected in the order win, lose, pause.
            gui.rateUsButton = new[] { gui.rateUButton, gui.rateUsButtonLose, gui.rateUsButtonPause };

            // All three menu buttons share ToMenu. Resume hands the pause popup to ResumeGame.
            gui.pauseButton.onClick.AddListener(game.Pause);
            gui.resumeButtonPause.onClick.AddListener(() => game.ResumeGame(gui.pausePopup));
            foreach (var menu in new[] { gui.menuButton, gui.menuButtonLose, gui.menuButtonPause }) menu.onClick.AddListener(game.ToMenu);
            gui.nextButton.onClick.AddListener(game.NextMission);
            gui.tryAgainButton.onClick.AddListener(game.Restart);

            game.popupInfo = Obj("popupInfo", canvas, false).Add<PopupInfo>();
            game.popupInfo.label = Label("label", game.popupInfo.transform);
            // The info popup is given a show time of 2 and a flash time of 0.5.
            game.popupInfo.show_time = 2;
            game.popupInfo.flash_time = 0.5f;

            // The dashboard lives under the hud, which is where Tutor looks for it.
            var dashboard = Obj("UIDashboardButton", hud).Add<UIDashboardButton>();
            dashboard.machinGunButton = Btn("machinGunButton", dashboard.transform);
            dashboard.torpedoButton = Btn("torpedoButton", dashboard.transform);
            dashboard.repairButton = Btn("repairButton", dashboard.transform);
            var drag = Obj("UIDragController", canvas).Add<UIDragController>();
            drag.sensitivity = 1;
            drag.gravity = 1;
            return (game, gui, hud);
        }

        /// <summary>Built once: the ships, the team panels, the torpedo and the effects in ResourcesData.</summary>
        static void Prefabs()
        {
            // Resources are registered at the end of this block. Every later call therefore
            // returns here and reuses the earlier ship prefabs and info panels.
            if (Resources.IsRegistered("Data/ResourcesData")) return;
            var resources = ScriptableObject.CreateInstance<ResourcesData>();
            // The two sound clips are empty clips that carry only a name.
            resources.fireMachingunSoundClip = new AudioClip { name = "fireMachingun" };
            resources.fireTorpedoSoundClip = new AudioClip { name = "fireTorpedo" };
            resources.machingunFire = Effect("machingunFire");
            var torpedoGo = Obj("torpedo");
            var torpedo = torpedoGo.Add<Torpedo>();
            torpedo.col = torpedoGo.Add<SphereCollider>();
            // The torpedo's collider starts disabled.
            torpedo.col.enabled = false;
            torpedo.expPref = Effect("explosion");
            // The torpedo object, with its explosion effect prefab, is turned into the prefab
            // stored in the resources.
            resources.torpedoFire = Engine.MakePrefab(torpedoGo);
            Resources.Register("Data/ResourcesData", resources);

            // Both team panels are built only here, so every battle scene shares the same two.
            infoLeft = TankInfo("ingameTankInfoLeft");
            infoRight = TankInfo("ingameTankInfoRight");
            // One ship prefab is made per entry in the player data's ship list, kept in that
            // order.
            shipPrefabs = Resources.Load<PlayerData>("Data/PlayerData").shipData.ships.Select(Ship).ToList();
        }

        /// <summary>
        /// An effect is an object with a TimedObjectDestructor, turned into a prefab.
        /// </summary>
        static GameObject Effect(string name)
        {
            var go = Obj(name);
            go.Add<TimedObjectDestructor>();
            return Engine.MakePrefab(go);
        }

        /// <summary>
        /// The dead avatar starts hidden. The slider colors run green, yellow, red, and the method
        /// returns the panel's IngameTankInfo.
        /// </summary>
        static IngameTankInfo TankInfo(string name)
        {
            var go = Obj(name);
            var info = go.Add<IngameTankInfo>();
            info.avatar = Img("avatar", go.transform);
            info.avatarDead = Img("avatarDead", go.transform, false);
            info.indicator = Img("indicator", go.transform);
            info.valueLabel = Label("valueLabel", go.transform);
            info.sliderColor = new[] { Color.green, Color.yellow, Color.red };
            Engine.MakePrefab(go);
            return info;
        }

        /// <summary>
        /// The ship's name and top speed come from its props. It gets a Rigidbody and a sphere
        /// collider of radius 8.
        /// </summary>
        static GameObject Ship(ShipProps props)
        {
            var go = Obj(props.shipName);
            var ship = go.Add<GameShip>();
            go.Add<GameShipStats>();
            var control = go.Add<ShipController>();
            ship.rigidBody = go.Add<Rigidbody>();
            go.Add<SphereCollider>().radius = 8;
            ship.shipName = props.shipName;
            ship.maxMovementSpeed = props.baseShipStats.baseSpeed;
            Indicator(go.transform);
            // The torpedo launcher sits 9 ahead of the ship's center.
            ship.torpedoLauncher = Obj("torpedoLauncher", go.transform, new Vector3(0, 0, 9)).Add<TorpedoLauncher>();
            // There are two guns, 3 up, at z 5 and z -5. Both are named shipGun, so Path shows
            // them as shipGun[0] and shipGun[1].
            ship.shipGuns = new[] { 5f, -5f }.Select(z => Obj("shipGun", go.transform, new Vector3(0, 3, z)).Add<ShipGun>()).ToArray();
            ship.fakeShootingPoint = Obj("fakeShootingPoint", go.transform, new Vector3(0, 2, 6)).transform;
            var cam = Obj("gameCam", go.transform).Add<GameCam>();
            cam.control = control;
            // As curve time goes from 0 to 18, the camera distance goes from 30 to 45 and the
            // angle from 20 to 10.
            cam.distance = Curve(0, 30, 18, 45);
            cam.angle = Curve(0, 20, 18, 10);
            return Engine.MakePrefab(go);
        }
    }
}
