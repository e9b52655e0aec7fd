/*
 * Creates every object the game's scripts expect and fills in the fields the inspector would.
 * Build must run first: it clears Wiring and makes the inactive Prefabs root that Prefab parents
 * templates under. It then creates the camera, HUD, managers, buildings, trees and farm, passing
 * shared objects such as dialogLevel and effectText into the Build helpers. Obj and Ui create and
 * Place every object; Label, Box and Renderer add components; and Sprites and Clips make numbered
 * placeholder assets. Child order follows creation order, which the scripts that index children
 * rely on.
 */
using System.Collections.Generic;
using BitBenderGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the Unity scene and its inspector would: every manager and
/// building with the popups, texts, prefabs and placeholder sprites that their scripts read.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Set at the start of Build; a Prefab call made before that would create a root object
    /// instead.
    /// </summary>
    static GameObject prefabs;

    /// <summary>
    /// The HUD buttons' click targets, as their onClick lists wire them in the inspector: a press
    /// on the control calls the method of this script.
    /// </summary>
    public static readonly Dictionary<GameObject, MonoBehaviour> Wiring = new Dictionary<GameObject, MonoBehaviour>();

    public static void Build()
    {
        // Cleared so a rebuild keeps no entries keyed by the previous build's objects.
        Wiring.Clear();
        // Created inactive, so every template beneath it is inactive in the hierarchy although its
        // own activeSelf is true.
        prefabs = Obj("Prefabs", null, 0, 0, false);

        var cam = Obj("Main Camera", null, 0, 0);
        cam.tag = "MainCamera";
        // At z -10 the camera sits in front of the z 0 plane where everything else is placed; an
        // orthographic size of 7.5 shows 15 world units of height.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 7.5f;
        cam.AddComponent<TouchInputController>();

        // HUD
        var canvas = Ui("Canvas", null);
        var dialogLevel = Ui("DialogLevel", canvas);
        var txtLevelLabel = Label("TxtLevelLabel", dialogLevel);
        var txtLevel = Label("TxtLevel", dialogLevel);
        var txtExp = Label("TxtExp", dialogLevel);
        var txtCoin = Label("TxtCoin", canvas);
        var txtDiamond = Label("TxtDiamond", canvas);
        var settings = Ui("Settings", canvas);
        var popupLevelUp = Ui("PopupLevelUp", canvas, false);
        // Six texts, Txt0 to Txt5, on the popup that LevelManager and HomeManager share.
        var levelUpTexts = Labels("Txt", popupLevelUp, 6);
        var imgNameLevelUp = Ui("ImgName", popupLevelUp);
        imgNameLevelUp.AddComponent<Image>();

        // These effect prefabs are shared: effectText goes to several buildings, the ships and
        // every tree.
        var effectText = Effect("EffectText");
        var effectFullStore = Effect("EffectFullStore");
        var effectHarvest = Effect("EffectHarvest");

        var coinManager = Obj("CoinManager").AddComponent<CoinManager>();
        coinManager.txtNumberCoin = txtCoin;
        coinManager.txtNumberDiamond = txtDiamond;

        var levelManager = Obj("LevelManager").AddComponent<LevelManager>();
        levelManager.cam = cam;
        levelManager.effectLevelUp = Effect("EffectLevelUp");
        levelManager.popupLevelUp = popupLevelUp;
        levelManager.imgTxtNameLevelUp = imgNameLevelUp;
        levelManager.txtNumberLevel = txtLevel;
        levelManager.txtNumberExp = txtExp;
        levelManager.listTxtPopupLevelUp = levelUpTexts;
        levelManager.listSpriteTextNameLevelUp = Sprites("levelup_name", 2);
        // Pressing BtnTestLevel with the ui command calls a method on LevelManager.
        Wiring[Ui("BtnTestLevel", canvas)] = levelManager;

        var languageManager = Obj("LanguageManager").AddComponent<LanguageManager>();
        languageManager.txtLevel = txtLevelLabel;

        var settingManager = Obj("SettingManager").AddComponent<SettingManager>();
        // Three buttons, Btn0 to Btn2, each with an Image; listSprite holds six sprites, setting_0
        // to setting_5.
        settingManager.listBtn = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            settingManager.listBtn[i] = Ui("Btn" + i, settings);
            settingManager.listBtn[i].AddComponent<Image>();
        }
        settingManager.listSprite = Sprites("setting", 6);
        // Btn2 is wired to LanguageManager rather than SettingManager, so presses on it look for
        // the method there.
        Wiring[settingManager.listBtn[2]] = languageManager;

        Obj("CropStoreManager").AddComponent<CropStoreManager>();
        Obj("GoodsStoreManager").AddComponent<GoodsStoreManager>();

        var sound = Obj("ControllerSound");
        var controllerSound = sound.AddComponent<ControllerSound>();
        controllerSound.audioSource1 = Obj("Source1", sound).AddComponent<AudioSource>();
        controllerSound.audioSource2 = Obj("Source2", sound).AddComponent<AudioSource>();
        // Clips are named sound1_0 to sound1_9 and sound2_0 to sound2_14.
        controllerSound.listClip1 = Clips("sound1", 10);
        controllerSound.listClip2 = Clips("sound2", 15);

        var tutorial = Obj("TutorialManager");
        var tutorialManager = tutorial.AddComponent<TutorialManager>();
        // The tutorial popup and hand start inactive; the image and name text live inside the
        // popup.
        tutorialManager.popupTutorial = Ui("Popup", tutorial, false);
        tutorialManager.imgPopup = Ui("ImgPopup", tutorialManager.popupTutorial);
        tutorialManager.imgPopup.AddComponent<Image>();
        tutorialManager.txtName = Label("TxtName", tutorialManager.popupTutorial);
        tutorialManager.listImgPopup = Sprites("tutorial", 6);
        tutorialManager.hand = Ui("Hand", tutorial, false);

        var exit = Obj("PopupExit");
        var popupExit = exit.AddComponent<PopupExit>();
        // The exit popup starts inactive, with its chat text inside it.
        popupExit.popupExit = Ui("Popup", exit, false);
        popupExit.txtChat = Label("TxtChat", popupExit.popupExit);

        var shadow = Ui("Shadow", canvas);
        shadow.AddComponent<Animator>();
        shadow.AddComponent<ShadowManager>();

        // The buildings receive the shared camera, level dialog, level-up popup and text effect
        // made above.
        BuildHome(cam, dialogLevel, popupLevelUp);
        BuildNoteBroad(cam, dialogLevel, effectText);
        BuildCar();
        BuildGara(cam, dialogLevel, effectText);
        BuildSeaport(cam, dialogLevel, effectText);

        // The crane is a plain building at (-4, 3), size 1.5.
        var crane = Building("Crane", -4, 3, 1.5f);
        crane.AddComponent<CraneManager>();

        for (int i = 0; i < 3; i++)
        {
            // Three trees at x -2, 0 and 2, y -4, each with idTree 0 to 2 and its own cut and exp
            // effects.
            var tree = Obj("Tree" + i, null, -2 + 2 * i, -4);
            Box(tree, 1, 1.5f);
            Renderer(tree, "tree");
            var treeController = tree.AddComponent<TreeController>();
            treeController.idTree = i;
            // The axe sits 1.3 above its tree, inactive, with its own collider.
            treeController.axe = Obj("Axe", tree, 0, 1.3f, false);
            Box(treeController.axe, 0.8f, 0.8f);
            treeController.axe.AddComponent<AxeController>();
            treeController.effect = Effect("EffectCut" + i);
            treeController.effectExp = Effect("EffectExp" + i);
            treeController.effectText = effectText;
        }
        // The forest tree has only a tag and a collider, no controller.
        var forestTree = Obj("ForestTree", null, -10, -4);
        forestTree.tag = "tree";
        Box(forestTree, 1, 1.5f);

        // Farm: fields, pens, machines and decorations, and the shop that places them.
        var farm = Obj("FieldManager");
        var fieldManager = farm.AddComponent<FieldManager>();
        fieldManager.objSeed = Prefab("Seed");
        fieldManager.objSeed.AddComponent<Seed>();
        Renderer(fieldManager.objSeed, "seed");
        fieldManager.objSycther = Prefab("Sycther");
        fieldManager.objSycther.AddComponent<Sycther>();
        Renderer(fieldManager.objSycther, "sycther");
        // 38 harvest sprites, harvest_0 to harvest_37.
        fieldManager.listSpriteHarvest = Sprites("harvest", 38);
        fieldManager.dialogLevel = dialogLevel;
        fieldManager.effectFullStore = effectFullStore;
        for (int i = 0; i < 4; i++)
        {
            // Fields at x -8, -6, -4 and -2, y -1, with ids 0 to 3.
            Field("Field" + i, farm, i, -8 + 2 * i, -1);
        }

        var stable = Obj("StableManager");
        var machine = Obj("MachineManager");
        var decoration = Obj("Decorations");
        // Layout by index: 0 the new field, 1-9 pens, 10-18 animals, 19-29 machines and 30-40
        // decorations. For example i = 1 puts Pen1 at 1 and Animal10 at 10, and i = 9 puts Pen9 at
        // 9 and Animal18 at 18.
        var listItemInstance = new GameObject[41];
        // The shop's field template lives under Prefabs at the origin with id 0.
        listItemInstance[0] = Field("FieldNew", prefabs, 0, 0, 0);
        for (int i = 1; i < 10; i++)
        {
            // Stable slots are Slot1 to Slot9, machine slots Slot0 to Slot10, and decoration slots
            // Slot0 to Slot11.
            Obj("Slot" + i, stable);
            listItemInstance[i] = Pen(i);
            listItemInstance[i + 9] = Prefab("Animal" + (i + 9));
        }
        for (int i = 0; i < 11; i++)
        {
            Obj("Slot" + i, machine);
            listItemInstance[i + 19] = Machine(i);
        }
        for (int i = 0; i < 12; i++)
        {
            Obj("Slot" + i, decoration);
        }
        for (int i = 30; i < 41; i++)
        {
            // Decoration prefabs are Decoration0 to Decoration10, with sprites decoration_0 to
            // decoration_10.
            listItemInstance[i] = Prefab("Decoration" + (i - 30));
            Box(listItemInstance[i], 1, 1);
            Renderer(listItemInstance[i], "decoration_" + (i - 30));
            listItemInstance[i].AddComponent<DecorationController>();
        }

        var stableManager = stable.AddComponent<StableManager>();
        stableManager.cam = cam;
        stableManager.objStable = new GameObject[9];
        // objStable gets the pens from indices 1-9 as elements 0-8; the same GameObjects are
        // shared with the shop list.
        System.Array.Copy(listItemInstance, 1, stableManager.objStable, 0, 9);
        // Two feed prefabs with the same sprite, FeedX and FeedY.
        stableManager.listItemInstance = new GameObject[] { Feed("FeedX"), Feed("FeedY") };
        stableManager.listSpriteItem = Sprites("feed", 20);

        var machineManager = machine.AddComponent<MachineManager>();
        machineManager.cam = cam;
        machineManager.objMachine = new GameObject[11];
        // Indices 19-29 are the eleven machines.
        System.Array.Copy(listItemInstance, 19, machineManager.objMachine, 0, 11);

        // One ghost prefab with a trigger collider serves as the itemInstance of every shop entry.
        var ghost = Prefab("Ghost");
        Box(ghost, 1, 1, true);
        Renderer(ghost, "ghost");
        ghost.AddComponent<ItemInstance>();

        var shopPanel = Ui("Shop", canvas, false);
        // Ui placed the panel at the origin; it is then moved 40 units down.
        shopPanel.transform.position = new Vector3(0, -40, 0);
        var shopManager = Obj("ShopManager").AddComponent<ShopManager>();
        shopManager.shop = shopPanel;
        Wiring[Ui("BtnShop", canvas)] = shopManager;
        // Shop entry i has idItemShop i, so it lines up with listItemInstance[i] and with the
        // sprites item_i and item_lock_i.
        shopManager.listItem = new GameObject[41];
        shopManager.listItemInstance = listItemInstance;
        shopManager.field = farm;
        shopManager.stable = stable;
        shopManager.machine = machine;
        shopManager.decoration = decoration;
        shopManager.listSpriteItem = Sprites("item", 41);
        shopManager.listSpriteItemLock = Sprites("item_lock", 41);
        for (int i = 0; i < 41; i++)
        {
            // Each entry's children are named TxtName, TxtPrice, TxtProduct, TxtLevel, TxtLock,
            // TxtNumber and Img.
            var item = Ui("Item" + i, shopPanel);
            var entry = item.AddComponent<ItemShopController>();
            entry.idItemShop = i;
            entry.txtInforName = Label("TxtName", item);
            entry.txtInforPrice = Label("TxtPrice", item);
            entry.txtInforProduct = Label("TxtProduct", item);
            entry.txtInforLevel = Label("TxtLevel", item);
            entry.txtLock = Label("TxtLock", item);
            entry.txtNumber = Label("TxtNumber", item);
            entry.imgItemShop = Ui("Img", item);
            entry.imgItemShop.AddComponent<Image>();
            entry.itemInstance = ghost;
            shopManager.listItem[i] = item;
        }
    }

    static void BuildHome(GameObject cam, GameObject dialogLevel, GameObject popupLevelUp)
    {
        // Home is at (0, 3), size 2; its popups start inactive, and its level-up popup is the
        // shared HUD one.
        var home = Building("Home", 0, 3, 2);
        var homeManager = home.AddComponent<HomeManager>();
        homeManager.cam = cam;
        homeManager.dialogLevel = dialogLevel;
        homeManager.popupUI = Menu(home);
        homeManager.popupInfor = Ui("PopupInfor", home, false);
        // Five texts Txt0 to Txt4 for the info popup and seven for the next-level popup.
        homeManager.listTxtPopupInfor = Labels("Txt", homeManager.popupInfor, 5);
        homeManager.popupInforNextLevel = Ui("PopupNextLevel", home, false);
        homeManager.listTxtPopupInforNextLevel = Labels("Txt", homeManager.popupInforNextLevel, 7);
        homeManager.popupLevelUp = popupLevelUp;
        homeManager.listSpriteHome = Sprites("home", 2);
    }

    static void BuildNoteBroad(GameObject cam, GameObject dialogLevel, GameObject effectText)
    {
        // The note board is at (4, 3), size 1.5.
        var board = Building("NoteBroad", 4, 3, 1.5f);
        var noteBroad = board.AddComponent<NoteBroadManager>();
        noteBroad.cam = cam;
        noteBroad.DialogLevel = dialogLevel;
        noteBroad.effectText = effectText;
        noteBroad.popupUI = Menu(board);
        noteBroad.popupInfor = Ui("PopupInfor", board, false);
        // The two info texts are reachable only as children of the popup.
        Labels("Txt", noteBroad.popupInfor, 2);
        noteBroad.popupNoteBroad = Ui("PopupNoteBroad", board, false);
        noteBroad.listBtnQuest = new GameObject[15];
        // Fifteen inactive quest buttons, each with an Icon image and an inactive Ready child.
        for (int i = 0; i < 15; i++)
        {
            noteBroad.listBtnQuest[i] = Ui("Quest" + i, noteBroad.popupNoteBroad, false);
            Ui("Icon", noteBroad.listBtnQuest[i]).AddComponent<Image>();
            Ui("Ready", noteBroad.listBtnQuest[i], false);
        }
        noteBroad.popupNoteQuest = Ui("PopupNoteQuest", board, false);
        Labels("Txt", noteBroad.popupNoteQuest, 3);
        Ui("Icon", noteBroad.popupNoteQuest).AddComponent<Image>();
        noteBroad.listSpriteQuest = Sprites("quest", 15);
    }

    static void BuildCar()
    {
        // The car starts at (8, 0), the first point of its route.
        var car = Obj("Car", null, 8, 0);
        Renderer(car, "car");
        car.AddComponent<Animator>();
        var carController = car.AddComponent<CarController>();
        var route = Obj("CarRoute");
        // The route is a rectangle: (8, 0), (14, 0), (14, -2), (8, -2).
        carController.listPosCar = new Transform[]
        {
            Obj("P0", route, 8, 0).transform, Obj("P1", route, 14, 0).transform,
            Obj("P2", route, 14, -2).transform, Obj("P3", route, 8, -2).transform
        };
        carController.listSpriteCar = new Sprite[9];
        string[] colours = { "blue", "red", "yellow" };
        string[] states = { "", "_go", "_back" };
        for (int i = 0; i < 9; i++)
        {
            // Colour is i % 3 and state i / 3, so 0-2 are plain, 3-5 "_go" and 6-8 "_back"; i = 4
            // gives car_red_go.
            carController.listSpriteCar[i] = new Sprite("car_" + colours[i % 3] + states[i / 3]);
        }
    }

    static void BuildGara(GameObject cam, GameObject dialogLevel, GameObject effectText)
    {
        // The garage has the solid collider from Building plus a trigger collider of the same
        // size.
        var gara = Building("Gara", 6.21f, 7.5f, 2);
        Box(gara, 2, 2, true);
        Renderer(Obj("Door", gara), "gara_door");
        var garaManager = gara.AddComponent<GaraManager>();
        garaManager.cam = cam;
        garaManager.DialogLevel = dialogLevel;
        garaManager.effectText = effectText;
        garaManager.popupUI = Menu(gara);
        garaManager.popupInfor = Ui("PopupInfor", gara, false);
        // Two info texts, reachable only as children of the popup.
        Labels("Txt", garaManager.popupInfor, 2);
        garaManager.popupShopCar = Ui("PopupShopCar", gara, false);
        garaManager.popupShopCar_TxtName = Label("TxtName", garaManager.popupShopCar);
        garaManager.popupShopCar_BtnBuy = new GameObject[3];
        garaManager.popupShopCar_txtBtnBuy = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // Each buy button has an Image and a Button, which Commands.Press checks, an Icon
            // child without an Image, and a Txt label.
            var button = Ui("BtnBuy" + i, garaManager.popupShopCar);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            Ui("Icon", button);
            garaManager.popupShopCar_BtnBuy[i] = button;
            garaManager.popupShopCar_txtBtnBuy[i] = Label("Txt", button);
        }
        garaManager.listSpriteBtn = Sprites("btn_buy", 2);
        var move = gara.AddComponent<MoveController>();
        move.checkGara = true;
        // The garage's move arrows start inactive at its centre.
        move.popupMove = Obj("PopupMove", gara, 0, 0, false);
    }

    static void BuildSeaport(GameObject cam, GameObject dialogLevel, GameObject effectText)
    {
        // The seaport is at (-8, 6), size 2.
        var port = Building("Seaport", -8, 6, 2);
        var seaport = port.AddComponent<SeaportManager>();
        seaport.cam = cam;
        seaport.DialogLevel = dialogLevel;
        seaport.effectText = effectText;
        seaport.popupUI = Menu(port);
        seaport.popupShopShip = Ui("PopupShopShip", port, false);
        seaport.popupShipShop_txtName = Label("TxtName", seaport.popupShopShip);
        seaport.popupShipShop_BtnBuy = new GameObject[3];
        seaport.popupShipShop_txtBtnBuy = new Text[3];
        seaport.listShip = new GameObject[3];
        var icons = Sprites("ship_icon", 9);
        for (int i = 0; i < 3; i++)
        {
            // These buy buttons have a Button but no Image.
            var button = Ui("BtnBuy" + i, seaport.popupShopShip);
            button.AddComponent<Button>();
            seaport.popupShipShop_BtnBuy[i] = button;
            seaport.popupShipShop_txtBtnBuy[i] = Label("Txt", button);

            var route = Obj("Route" + i, port);
            // Ships start inactive at local x -2, 0.5 and 3, y 3 under the port, which is also the
            // first point of their routes.
            var ship = Obj("Ship" + i, port, -2 + 2.5f * i, 3, false);
            ship.tag = "ship";
            Box(ship, 2, 1);
            Renderer(ship, "ship_" + i);
            ship.AddComponent<Animator>();
            var shipController = ship.AddComponent<ShipController>();
            shipController.idShip = i;
            shipController.cam = cam;
            shipController.effectText = effectText;
            shipController.dialogLevel = dialogLevel;
            // Route points are local to the port; ship i uses rows 3 + i and 5 + i, so the three
            // routes do not overlap.
            shipController.listPos = new Transform[]
            {
                Obj("P0", route, -2 + 2.5f * i, 3).transform, Obj("P1", route, -12, 3 + i).transform,
                Obj("P2", route, -12, 5 + i).transform, Obj("P3", route, -4, 5 + i).transform
            };
            shipController.popupOrder = Ui("PopupOrder", ship, false);
            shipController.txtName = Label("TxtName", shipController.popupOrder);
            shipController.txtRequire = Labels("TxtRequire", shipController.popupOrder, 3);
            shipController.txtBonus = Label("TxtBonus", shipController.popupOrder);
            shipController.listIconRequire = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                shipController.listIconRequire[j] = Ui("Icon" + j, shipController.popupOrder);
                shipController.listIconRequire[j].AddComponent<Image>();
            }
            // All three ships share the nine ship_icon sprites.
            shipController.listSpriteIcon = icons;
            seaport.listShip[i] = ship;
        }
    }

    /// <summary>
    /// A field: child 0 is its crop menu (PopupCrop at 0, PopupSycther at 3), child 1 the crop.
    /// </summary>
    static GameObject Field(string name, GameObject parent, int id, float x, float y)
    {
        // A field has two colliders of the same size, one solid and one trigger, and is tagged
        // "field".
        var field = Obj(name, parent, x, y);
        field.tag = "field";
        Box(field, 1.6f, 1);
        Box(field, 1.6f, 1, true);
        Renderer(field, "field");
        field.AddComponent<Animator>();
        // Created first and so child 0; Crop then becomes child 1 and PopupMove child 2.
        var menu = Obj("CropMenu", field, 0, 0, false);
        Renderer(Obj("Crop", field), "crop");
        var popupMove = Obj("PopupMove", field, 0, 0, false);

        // PopupCrop is created first under the menu, then BtnClose, Frame and PopupSycther, which
        // gives the indices in the summary.
        var crop = Ui("PopupCrop", menu);
        crop.transform.localPosition = new Vector3(-0.5f, 1.2f, 0);
        crop.tag = "popup";
        Box(crop, 0.8f, 0.6f);
        var popupCrop = crop.AddComponent<PopupCrop>();
        popupCrop.idField = id;
        // Bar1 starts inactive.
        popupCrop.barItem = new GameObject[] { Obj("Bar0", crop), Obj("Bar1", crop, 0, 0, false) };
        popupCrop.tabItem = new GameObject[5];
        popupCrop.btnTabItem = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Only Tab0 starts active; tabs and tab buttons are interleaved under the popup, Tab0,
            // BtnTab0, Tab1 and so on.
            popupCrop.tabItem[i] = Obj("Tab" + i, crop, 0, 0, i == 0);
            popupCrop.btnTabItem[i] = Ui("BtnTab" + i, crop);
            popupCrop.btnTabItem[i].AddComponent<Image>();
        }
        popupCrop.listSpriteIcon = Sprites("tab_icon", 2);
        Obj("BtnClose", menu);
        Obj("Frame", menu);
        var sycther = Ui("PopupSycther", menu);
        // The sycther popup sits right of the crop popup, at (0.5, 1.2) against (-0.5, 1.2).
        sycther.transform.localPosition = new Vector3(0.5f, 1.2f, 0);
        sycther.tag = "popup";
        Box(sycther, 0.5f, 0.6f);
        sycther.AddComponent<PopupSycther>().idField = id;

        var fieldController = field.AddComponent<FieldController>();
        fieldController.idField = id;
        fieldController.popupSeed = menu;
        var move = field.AddComponent<MoveController>();
        move.checkField = true;
        move.popupMove = popupMove;
        return field;
    }

    /// <summary>
    /// A pen prefab: children 0-4 are its roof, menu, move arrows and signs, 5-9 its five pets.
    /// </summary>
    static GameObject Pen(int id)
    {
        // The creation order below gives Roof at 0, PopupUI at 1, PopupMove at 2, Exclamation at 3
        // and Question at 4.
        var pen = Prefab("Pen" + id);
        pen.tag = "stable";
        Box(pen, 2, 1.6f);
        Box(pen, 2, 1.6f, true);
        Renderer(pen, "stable_" + id);
        pen.AddComponent<Animator>();
        Renderer(Obj("Roof", pen), "stable_roof_" + id);
        var stableController = pen.AddComponent<StableController>();
        stableController.popupUi = Menu(pen);
        var popupMove = Obj("PopupMove", pen, 0, 0, false);
        stableController.popupExclamationPoint = Obj("Exclamation", pen, 0, 0, false);
        stableController.popupQuestionMarks = Obj("Question", pen, 0, 0, false);
        for (int i = 1; i <= 5; i++)
        {
            // Pets start inactive at x -0.4, 0, 0.4, 0.8 and 1.2, each with a Shadow child.
            var pet = Obj("Pet" + i, pen, -0.8f + 0.4f * i, 0, false);
            Renderer(pet, "pet_" + id);
            Renderer(Obj("Shadow", pet), "pet_shadow");
        }
        var move = pen.AddComponent<MoveController>();
        move.checkStable = true;
        move.popupMove = popupMove;
        return pen;
    }

    static GameObject Machine(int id)
    {
        // Child order: PopupUI at 0, PopupMove at 1, Part2 to Part4 at 2-4 and Top at 5.
        var machine = Prefab("Machine" + id);
        machine.tag = "machine";
        Box(machine, 1.6f, 1.6f);
        Box(machine, 1.6f, 1.6f, true);
        Renderer(machine, "machine_" + id);
        machine.AddComponent<Animator>();
        var machineController = machine.AddComponent<MachineController>();
        machineController.popupUi = Menu(machine);
        var popupMove = Obj("PopupMove", machine, 0, 0, false);
        for (int i = 2; i < 5; i++)
        {
            Obj("Part" + i, machine);
        }
        Renderer(Obj("Top", machine), "machine_top_" + id);
        var move = machine.AddComponent<MoveController>();
        move.checkMachine = true;
        move.popupMove = popupMove;
        return machine;
    }

    static GameObject Feed(string name)
    {
        var feed = Prefab(name);
        Renderer(feed, "feed");
        // Feed templates carry ItemInstanceStable rather than ItemInstance.
        feed.AddComponent<ItemInstanceStable>();
        return feed;
    }

    static GameObject Building(string name, float x, float y, float size)
    {
        var building = Obj(name, null, x, y);
        building.tag = "building";
        Box(building, size, size);
        // The sprite is the lowercased name plus "_0", so "Gara" gives gara_0.
        Renderer(building, name.ToLower() + "_0");
        building.AddComponent<Animator>();
        // Every building gets a Sign child holding an inactive Marker.
        Obj("Marker", Obj("Sign", building), 0, 0, false);
        return building;
    }

    static GameObject Menu(GameObject parent)
    {
        // Every menu starts inactive and has its own Animator.
        var menu = Ui("PopupUI", parent, false);
        menu.AddComponent<Animator>();
        return menu;
    }

    /// <summary>
    /// A floating effect prefab: child 0 holds the Text at its child 0.
    /// </summary>
    static GameObject Effect(string name)
    {
        var effect = Prefab(name);
        effect.AddComponent<EffectDestroy>();
        // The Canvas here is a UI object of its own under the effect, not the HUD canvas.
        Label("Text", Ui("Canvas", effect));
        return effect;
    }

    static GameObject Prefab(string name)
    {
        return Obj(name, prefabs);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        // A plain Transform, so Commands.Press rejects these objects as controls.
        var obj = new GameObject(name);
        Place(obj, parent, x, y, active);
        return obj;
    }

    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        var obj = new GameObject(name, typeof(RectTransform));
        Place(obj, parent, 0, 0, active);
        return obj;
    }

    static void Place(GameObject obj, GameObject parent, float x, float y, bool active)
    {
        // SetActive runs before parenting; the local position is set after SetParent, so x and y
        // are relative to the parent.
        obj.SetActive(active);
        if (parent != null)
        {
            obj.transform.SetParent(parent.transform);
        }
        obj.transform.localPosition = new Vector3(x, y, 0);
    }

    static Text Label(string name, GameObject parent)
    {
        return Ui(name, parent).AddComponent<Text>();
    }

    static Text[] Labels(string name, GameObject parent, int count)
    {
        var texts = new Text[count];
        for (int i = 0; i < count; i++)
        {
            // Names are numbered from 0, so "Txt" with 5 gives Txt0 to Txt4.
            texts[i] = Label(name + i, parent);
        }
        return texts;
    }

    static void Box(GameObject obj, float width, float height, bool trigger = false)
    {
        // Calling Box twice adds two colliders, as Field, Pen, Machine and Gara do for a solid and
        // a trigger one.
        var box = obj.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static void Renderer(GameObject obj, string sprite)
    {
        obj.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
    }

    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Names are name_index, so Sprites("home", 2) gives home_0 and home_1; Clips below
            // follows the same pattern.
            sprites[i] = new Sprite(name + "_" + i);
        }
        return sprites;
    }

    static AudioClip[] Clips(string name, int count)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = new AudioClip(name + "_" + i);
        }
        return clips;
    }
}
