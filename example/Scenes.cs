// The scene builders: what the engine would load from the scene files. They create the objects,
// name each after the field that holds it and wire the fields and the inspector listeners.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VALRABEX.Plugins.RewardSpin;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Binds each scene name to its builder. "tutor" must be spelled the same way wherever that
        /// scene is loaded.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("Menu", Menu);
            Engine.RegisterScene("Game", Game);
            Engine.RegisterScene("tutor", Tutor);
        }

        /// <summary>
        /// Every screen except chooseSide starts hidden, so choosing a side is the first screen
        /// shown.
        /// </summary>
        static void Menu()
        {
            var data = Data().playerData;
            var canvas = Obj("Canvas").transform;
            var menu = Obj("MenuManager", canvas).Add<MenuManager>();
            menu.playerData = data;
            // The bonus icons are blank sprites in the order armor, speed, machineGun, torpedo.
            menu.bonusIcons = new[] { Blank("armor"), Blank("speed"), Blank("machineGun"), Blank("torpedo") };
            var top = Obj("topBar", canvas).transform;
            menu.gold = new[] { Label("gold", top) };
            menu.earnMoneyButton = Btn("earnMoneyButton", top);
            // The earn button also carries an Image and an EarnButton, and its child label reads
            // "+60".
            menu.earnMoneyButton.gameObject.Add<Image>();
            menu.earnMoneyButton.gameObject.Add<EarnButton>();
            Label("earnText", menu.earnMoneyButton.transform).text = "+60";
            menu.spinButton = Btn("spinButton", top);
            menu.loading = Obj("loading", canvas, false);

            menu.chooseSide = Obj("chooseSide", canvas);
            menu.allyTeamButton = Btn("allyTeamButton", menu.chooseSide.transform);
            menu.germanyTeamButton = Btn("germanyTeamButton", menu.chooseSide.transform);

            menu.mainScreen = Obj("mainScreen", canvas, false);
            var main = menu.mainScreen.transform;
            menu.tutorialButton = Btn("tutorialButton", main);
            menu.missonsButton = Btn("missonsButton", main);
            menu.battlefieldButton = Btn("battlefieldButton", main);
            menu.garageButton = Btn("garageButton", main);
            menu.multiplayerButton = Btn("multiplayerButton", main);

            menu.missions = Obj("missions", canvas, false);
            var levels = Obj("levels", menu.missions.transform).transform;
            // Makes one LevelButton per mission in the player data, all with the same name, so
            // Path indexes them LevelButton[0], LevelButton[1] and so on. Each has a CanvasGroup,
            // a Button, a label and a block image.
            foreach (var mission in data.missionData.missions)
            {
                var level = Obj("LevelButton", levels);
                level.Add<CanvasGroup>();
                var levelButton = level.Add<LevelButton>();
                levelButton.button = level.Add<Button>();
                levelButton.label = Label("label", level.transform);
                levelButton.block_image = Img("block_image", level.transform);
            }

            menu.battleField = Obj("battleField", canvas, false);
            menu.one = Btn("one", menu.battleField.transform);
            menu.two = Btn("two", menu.battleField.transform);
            menu.three = Btn("three", menu.battleField.transform);
            menu.four = Btn("four", menu.battleField.transform);

            menu.selectTrain = Obj("selectTrain", canvas, false);
            var garage = menu.selectTrain.Add<SelectShipMenu>();
            garage.grid = Obj("grid", menu.selectTrain.transform).transform;
            // The garage gets a grid parent and a ShopBlock template built by ShopBlockPrefab.
            garage.shopBlock = ShopBlockPrefab();

            menu.upgrade = Obj("upgrade", canvas, false);
            Upgrades(menu.upgrade.transform);
            menu.prepare = Obj("prepare", canvas, false);
            // Prepare returns the PrepairScreen it added, and its battle button is wired to
            // ToGame.
            Prepare(menu.prepare.transform).battleButton.onClick.AddListener(menu.ToGame);
            menu.multiPlayerScreen = Obj("multiPlayerScreen", canvas, false);

            // The back buttons open the main screen.
            foreach (var screen in new[] { menu.missions, menu.battleField, menu.selectTrain, menu.upgrade, menu.prepare })
                Btn("backButton", screen.transform).onClick.AddListener(() => menu.OpenScreen(menu.mainScreen));

            // The spin setup is loaded from Data/SpinWheelSetup. The panel starts hidden, and the
            // wheel's curves run 0 to 1 for the spin and 1 to 0.5 for the sound.
            var spin = Obj("RewardSpin", canvas).Add<RewardSpinScript>();
            spin.spinWheelSetup = Resources.Load<SpinWheelSetup>("Data/SpinWheelSetup");
            var panel = Obj("rewardSpinUIHandler", spin.transform, false);
            spin.rewardSpinUIHandler = panel.Add<RewardSpinUIHandler>();
            var wheel = Obj("SpinWheel", panel.transform).Add<SpinWheel>();
            wheel.soundWheel = wheel.gameObject.Add<AudioSource>();
            wheel.animationCurve = Curve(0, 0, 1, 1);
            wheel.animationCurveSound = Curve(0, 1, 1, 0.5f);
            // The curve list holds just the one spin curve.
            wheel.animationCurves = new List<AnimationCurve> { wheel.animationCurve };
            Btn("startSpinButton", panel.transform).onClick.AddListener(wheel.StartSpin);
            // The spin button only shows the panel; starting the spin is done by the panel's
            // startSpinButton.
            menu.spinButton.onClick.AddListener(() => panel.SetActive(true));
        }

        /// <summary>
        /// The block is built at the root and passed to MakePrefab, and the ShopBlock component is
        /// returned.
        /// </summary>
        static ShopBlock ShopBlockPrefab()
        {
            var go = Obj("ShopBlock");
            var block = go.Add<ShopBlock>();
            block.armorInd = Img("armorInd", go.transform);
            block.speedInd = Img("speedInd", go.transform);
            block.damageMachingunInd = Img("damageMachingunInd", go.transform);
            block.damageToredoInd = Img("damageToredoInd", go.transform);
            block.shipImage = Img("shipImage", go.transform);
            block.selectFrame = Img("selectFrame", go.transform, false);
            block.tankName = Label("tankName", go.transform);
            block.buyButton = Btn("buyButton", go.transform);
            block.upgradeButton = Btn("upgradeButton", go.transform);
            block.selectButton = Btn("selectButton", go.transform);
            block.priceText = Label("priceText", Obj("price", go.transform).transform);
            Engine.MakePrefab(go);
            return block;
        }

        static void Upgrades(Transform screen)
        {
            foreach (var type in new[] { UpgradeData.UpgradeSettings.UpgradeType.armor, UpgradeData.UpgradeSettings.UpgradeType.speed,
                UpgradeData.UpgradeSettings.UpgradeType.damageMachingun, UpgradeData.UpgradeSettings.UpgradeType.damageTorpedo })
            {
                // Makes one row per upgrade type, named after the enum value, such as
                // "armorUpgrade".
                var row = Obj(type + "Upgrade", screen);
                var item = row.Add<UpgradeItem>();
                item.type = type;
                item.stepValue = Label("stepValue", row.transform);
                item.price_label = Label("price_label", row.transform);
                item.slider = Img("slider", row.transform);
                item.buyButton = Btn("buyButton", row.transform);
            }

            // The master's crew slots are the plus variant, and its buy-crew popup starts hidden.
            var master = Obj("UpgradeMaster", screen).Add<UpgradeMaster>();
            master.tankAvatar = Img("tankAvatar", master.transform);
            master.crewMembers = Crew(master.transform, true);
            var popupGo = Obj("crewMemberPopup", master.transform, false);
            var popup = popupGo.Add<BuyCrewMemberPopup>();
            master.crewMemberPopup = popup;
            popup.nameMember = Label("nameMember", popupGo.transform);
            popup.avatar = Img("avatar", popupGo.transform);
            popup.bonusIcon1 = Img("bonusIcon1", popupGo.transform);
            popup.bonusValue1 = Label("bonusValue1", popupGo.transform);
            popup.bonusIcon2 = Img("bonusIcon2", popupGo.transform);
            popup.bonusValue2 = Label("bonusValue2", popupGo.transform);
            popup.price = Label("price", popupGo.transform);
            popup.leftButton = Btn("leftButton", popupGo.transform);
            popup.rightButton = Btn("rightButton", popupGo.transform);
            popup.buyButton = Btn("buyButton", popupGo.transform);
            popup.selectButton = Btn("selectButton", popupGo.transform);
            popup.cancelButton = Btn("cancelButton", popupGo.transform);
        }

        /// <summary>The three crew slots; the garage's show a plus on an empty slot, the prepare screen's dim it.</summary>
        static CrewMemberInfo[] Crew(Transform parent, bool withPlus) =>
            new[] { CrewData.ShipCrewMember.ShipCrewMemberType.Captain, CrewData.ShipCrewMember.ShipCrewMemberType.FirstOfficer,
                CrewData.ShipCrewMember.ShipCrewMemberType.SecondOfficer }.Select(type =>
            {
                // Each slot is named after its crew type, such as "Captain".
                var go = Obj(type.ToString(), parent);
                // A slot gets either a Button or a CanvasGroup, never both.
                if (withPlus) go.Add<Button>(); else go.Add<CanvasGroup>();
                var info = go.Add<CrewMemberInfo>();
                info.shipMemberType = type;
                info.memberName = Label("memberName", go.transform);
                info.iconBonus1 = Img("iconBonus1", go.transform);
                info.valueBonus1 = Label("valueBonus1", go.transform);
                info.iconBonus2 = Img("iconBonus2", go.transform);
                info.valueBonus2 = Label("valueBonus2", go.transform);
                // plus stays null on the prepare screen's slots.
                if (withPlus) info.plus = Img("plus", go.transform);
                return info;
            }).ToArray();

        static PrepairScreen Prepare(Transform screen)
        {
            // The PrepairScreen goes on the screen object itself, and all its parts are direct
            // children of the screen.
            var prepare = screen.gameObject.Add<PrepairScreen>();
            prepare.tankAvatar = Img("tankAvatar", screen);
            prepare.crewMembers = Crew(screen, false);
            prepare.armorSlider = Img("armorSlider", screen);
            prepare.speed = Img("speed", screen);
            prepare.damageMachingunSlider = Img("damageMachingunSlider", screen);
            prepare.damageTorpedoSlider = Img("damageTorpedoSlider", screen);
            prepare.currentAmmoAmount = Label("currentAmmoAmount", screen);
            prepare.currentKitAmount = Label("currentKitAmount", screen);
            prepare.buyAmmo = Btn("buyAmmo", screen);
            prepare.buyRepairKits = Btn("buyRepairKits", screen);
            prepare.battleButton = Btn("battleButton", screen);
            // The ammo popup sells the Torpedo item type and the repair popup sells RepairKit.
            // Both start hidden.
            prepare.ammoPopup = ItemsPopup("ammoPopup", screen, BuyItemsPopup.ItemType.Torpedo);
            prepare.repairKitPopup = ItemsPopup("repairKitPopup", screen, BuyItemsPopup.ItemType.RepairKit);
            return prepare;
        }

        /// <summary>
        /// Returns the popup's GameObject rather than its BuyItemsPopup, and the popup starts
        /// inactive.
        /// </summary>
        static GameObject ItemsPopup(string name, Transform parent, BuyItemsPopup.ItemType type)
        {
            var go = Obj(name, parent, false);
            var popup = go.Add<BuyItemsPopup>();
            popup.itemType = type;
            popup.counterLabel = Label("counterLabel", go.transform);
            popup.priceLabel = Label("priceLabel", go.transform);
            popup.arrowLeft = Btn("arrowLeft", go.transform);
            popup.arrowRight = Btn("arrowRight", go.transform);
            popup.buyButotn = Btn("buyButotn", go.transform);
            popup.cancelButton = Btn("cancelButton", go.transform);
            return go;
        }
    }
}
