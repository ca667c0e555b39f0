/*
 * Builds each game scene in code. Register maps scene indices to builder delegates that Host runs
 * when a scene loads, so every load makes fresh objects. Loader builds the notification alerts.
 * Stage creates the stage's objects, adds its scripts and assigns their fields, handing the same
 * object to several scripts: the NoNetwork panel, tutorial steps, labels and animated panels.
 * Small helpers create named objects with the components they always need; Item and Card build the
 * item prefabs and shop cards. Buttons whose script is added after them get their listener
 * afterwards, once that component exists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built as Unity loads them: scene 0 is the loader with the consent alerts,
/// scenes 1 and 2 are stages 0 and 1 with every script the stage uses, their fields wired as the
/// scene would wire them.
/// </summary>
public static class Scenes
{
    // Panels whose opening and closing the start reports, the tutorial's objects among them.
    public static readonly string[] Panels =
    {
        "LevelUp", "Bonus", "Cadeau", "BonusCadeau", "CoinsReward", "CrusherReward", "GiftReward", "NoNetwork", "TutoCadeau",
        "MenuCrusher", "CrusherTuto", "BuyStage", "Tuto", "TutoTap", "TutoStep2", "TutoStep3", "TutoStep4", "TutoCoins1",
        "TutoCoins2", "TutoButton1", "TutoButton2", "Tuto3", "Tuto4", "Tuto5", "TutoItems", "TutoFree",
    };

    /// <summary>
    /// ChangeMenu takes these same colours in two pairs of fields (colorGrey and colorG, colorBlue
    /// and colorB), and Yellow also marks selected cards.
    /// </summary>
    static readonly Color Blue = new Color(0.2f, 0.5f, 1), Grey = new Color(0.6f, 0.6f, 0.6f), Yellow = new Color(1, 0.85f, 0);

    /// <summary>
    /// Scene index minus one is the stage number: scene 1 builds stage 0 and scene 2 builds stage
    /// 1, which SwitchStage's nextScene relies on.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene(0, Loader);
        Host.RegisterScene(1, () => Stage(0));
        Host.RegisterScene(2, () => Stage(1));
    }

    static void Loader()
    {
        Obj("Loader").AddComponent<LoadScene>();
        NotificationsAlert notif1 = Obj("Notif1").AddComponent<NotificationsAlert>();
        notif1.title = "Your crusher is waiting";
        notif1.message = "Come back and crush some more items!";
        // 24 * 3600 is 86400 s, one day; the second alert's 72 * 3600 is 259200 s, three days.
        // NotificationsAlert reads `delay` as seconds.
        notif1.delay = 24 * 3600;
        NotificationsAlert notif2 = Obj("Notif2").AddComponent<NotificationsAlert>();
        notif2.title = "Your coins piled up";
        notif2.message = "Claim the coins your machine made while you were away.";
        notif2.delay = 72 * 3600;
    }

    static void Stage(int stage)
    {
        // Created inactive. This single object is the network warning handed to LevelManager,
        // GetReward, CrusherManager, UnityAdsCrusher, AdsSaw and the boost scripts.
        GameObject noNetwork = Obj("NoNetwork", null, false);
        noNetwork.AddComponent<NoNetwork>();
        GameObject ads = Obj("Ads");
        ads.AddComponent<UnityAdsScript>();
        ads.AddComponent<EasyMobileInitializer>();
        ads.AddComponent<AdsTimer>();
        GameObject adTimer = Imaged("AdTimer");
        // The timer script draws on the Image of its own object.
        adTimer.AddComponent<UnityAdsInterstitiel>().timerImage = adTimer.GetComponent<Image>();

        // The crusher, its tutorial and the belt
        GameObject ecraseur = Obj("Ecraseur");
        ecraseur.AddComponent<Animator>();
        BreakScript breaker = ecraseur.AddComponent<BreakScript>();
        breaker.stage = stage;
        // All five tutorial steps start hidden. Element 0 is reused as LevelManager.Tuto, so both
        // scripts toggle the same object.
        breaker.Tuto = new[] { Obj("Tuto", null, false), Obj("TutoTap", null, false), Obj("TutoStep2", null, false), Obj("TutoStep3", null, false), Obj("TutoStep4", null, false) };
        GameObject convoyeur = Obj("Convoyeur");
        convoyeur.transform.position = new Vector3(-0.78f, -1, 0);
        convoyeur.AddComponent<Collider2D>();
        convoyeur.AddComponent<MoveConvoyeur>().stage = stage;
        GameObject destroyer = Obj("Destroyer");
        // Program.Contacts finds this object by name and hands it over as the collision partner,
        // so its name and tag travel together.
        destroyer.tag = "Destroyer";
        destroyer.AddComponent<Collider2D>();
        GameObject coins = Obj("coins");
        coins.tag = "coins";
        // The lowercase "coins" collider is the debris target in Program.Contacts, separate from
        // the "Coins" HUD counter.
        coins.AddComponent<Collider2D>();
        Obj("CoinsAnim");

        // Items, their debris and the floating amount
        GameObject valueText = Host.Prefab("ValueText");
        valueText.AddComponent<Text>();
        valueText.AddComponent<ValueText>();
        valueText.AddComponent<DestroyParticules>();
        string[] names = { "Ball", "Carote", "GSM", "Tortue", "Pomme", "Licorne", "Caca", "Scientifique", "Mémé" };
        // Each item's index in `names` becomes its `nbr`, and the camera's GameController takes
        // the items by these indices, so reordering `names` changes which prefab each field gets.
        GameObject[] items = names.Select((name, nbr) => Item(name, nbr, valueText, stage)).ToArray();

        // HUD: coins and level
        GameObject machineUpgarde = Obj("MachineUpgarde");
        machineUpgarde.AddComponent<ScrollRect>();
        GameObject playerUpgarde = Obj("PlayerUpgarde");
        playerUpgarde.AddComponent<ScrollRect>();
        CoinsCounter counter = Obj("Coins").AddComponent<CoinsCounter>();
        counter.uiText = counter.gameObject.AddComponent<Text>();
        counter.Tuto = Obj("TutoCoins1", null, false);
        counter.Tuto2 = Obj("TutoCoins2", null, false);
        // The same menu button is later given to ScreenResolution as BoutonMenu.
        counter.Bouton = Obj("ButtonMenu");
        counter.Menu = Obj("Menu");
        counter.Scroll = machineUpgarde;
        counter.Scroll2 = playerUpgarde;
        counter.Unclick = Obj("Unclick", null, false);

        GameObject level = Obj("Level");
        level.AddComponent<Animator>();
        LevelManager levelManager = level.AddComponent<LevelManager>();
        levelManager.uiText = Label("LevelText");
        levelManager.levelFill = Obj("LevelFill").AddComponent<Image>();
        // Starts hidden; a click calls PassLevel.
        levelManager.LevelUp = Button("LevelUp", levelManager.PassLevel, null, false);
        levelManager.Bonus = Obj("Bonus", null, false);
        // The value label sits under the Bonus panel, so the start prints it with the panel's
        // texts when the panel opens.
        levelManager.BonusValue = Label("BonusValue", levelManager.Bonus);
        Button("ClaimX1", levelManager.ClaimX1, levelManager.Bonus);
        Button("ClaimX3", levelManager.ClaimX3, levelManager.Bonus);
        // Named after its own clip state; the clip's end event hides it, and GetReward shares the
        // same object.
        levelManager.CoinsRewardAnim = Stopped("CoinsRewardAnim", "CoinsRewardAnim");
        levelManager.BonusCadeau = Obj("BonusCadeau", null, false);
        levelManager.BonuscadeauValue = Label("BonusCadeauValue", levelManager.BonusCadeau);
        Button("ClaimCadeauX1", levelManager.ClaimCadeauX1, levelManager.BonusCadeau);
        Button("ClaimCadeauX3", levelManager.ClaimcadeauX3, levelManager.BonusCadeau);
        levelManager.Tuto5 = Obj("Tuto5", null, false);
        // The same object as the crusher's first tutorial step.
        levelManager.Tuto = breaker.Tuto[0];
        levelManager.DetectNetwork = noNetwork;

        // Gems gift
        GameObject gift = Button("Gift", null);
        gift.AddComponent<Animator>();
        GiftTimer giftTimer = gift.AddComponent<GiftTimer>();
        gift.GetComponent<Button>().onClick.AddListener(giftTimer.ClaimGift);
        giftTimer.Cadeau = gift;
        giftTimer.Gift = Stopped("GiftReward", "GiftReward");
        giftTimer.uiText = Label("GiftTime", gift);

        // Offline earnings panel
        GameObject coinsReward = Animated("CoinsReward", null, false);
        Text rewardValue = Label("RewardValue", coinsReward);
        // Both claim buttons share the panel, its value label, the reward animation and the
        // network panel, but only CLAIM gets a click listener, to Claim.
        GetReward claim = Reward("CLAIM", coinsReward, rewardValue, levelManager.CoinsRewardAnim, noNetwork);
        claim.GetComponent<Button>().onClick.AddListener(claim.Claim);
        Reward("CLAIMX3", coinsReward, rewardValue, levelManager.CoinsRewardAnim, noNetwork);

        // Item cards
        GameObject[] itemTuto = { counter.Tuto2, Obj("Tuto3", null, false), Obj("TutoItems", null, false) };
        // Item0 costs 20 and is worth 2; Item1 costs 100 and is worth 10.
        Card("Item0", 0, 20, 2, itemTuto, playerUpgarde, stage);
        Card("Item1", 1, 100, 10, itemTuto, playerUpgarde, stage);

        // Shop tabs and the collections' menu
        GameObject menuCrusher = Obj("MenuCrusher", null, false);
        // Four tabs but only three titles, so TabBonus has no label.
        GameObject[] tabs = { Button("TabMachine", null), Button("TabItems", null), Button("TabCrusher", null), Button("TabBonus", null) };
        Text[] titles = { Label("MT", tabs[0]), Label("MI", tabs[1]), Label("MC", tabs[2]) };
        titles[0].text = "MACHINE";
        titles[1].text = "ITEMS";
        titles[2].text = "CRUSHERS";
        foreach (GameObject tab in tabs)
        {
            // Every tab gets its own ChangeMenu wired identically to the same menus, and each
            // tab's click calls a different method on its own instance.
            ChangeMenu menu = tab.AddComponent<ChangeMenu>();
            menu.colorGrey = menu.colorG = Grey;
            menu.colorBlue = menu.colorB = Blue;
            menu.colorYellow = Yellow;
            menu.MenuMachine = machineUpgarde;
            menu.MenuItems = playerUpgarde;
            menu.MenuCrusher = menuCrusher;
            menu.ButtonMachine = tabs[0];
            menu.ButtonItems = tabs[1];
            menu.ButtonCrusher = tabs[2];
            menu.Tuto2 = counter.Tuto2;
            menu.Tuto3 = itemTuto[1];
            menu.MT = titles[0];
            menu.MI = titles[1];
            menu.MC = titles[2];
        }
        // Listeners are attached here because the ChangeMenu components exist only after the loop.
        tabs[0].GetComponent<Button>().onClick.AddListener(tabs[0].GetComponent<ChangeMenu>().GoMachine);
        tabs[1].GetComponent<Button>().onClick.AddListener(tabs[1].GetComponent<ChangeMenu>().GoItems);
        tabs[2].GetComponent<Button>().onClick.AddListener(tabs[2].GetComponent<ChangeMenu>().GoCrusher);
        tabs[3].GetComponent<Button>().onClick.AddListener(tabs[3].GetComponent<ChangeMenu>().GoBonus);

        // Settings
        GameObject vib = Button("Vib", null);
        TogVib togVib = vib.AddComponent<TogVib>();
        vib.GetComponent<Button>().onClick.AddListener(togVib.Vibration);
        togVib.Iphone = Imaged("Iphone", vib);
        // The sprites are bare objects that carry only a name, enough for the script to swap them.
        togVib.IphoneVib = new Sprite { name = "IphoneVib" };
        togVib.IphoneNotVib = new Sprite { name = "IphoneNotVib" };
        GameObject loop = Button("Loop", null);
        TogLoop togLoop = loop.AddComponent<TogLoop>();
        loop.GetComponent<Button>().onClick.AddListener(togLoop.Loop);
        togLoop.Etoile = Imaged("Etoile", loop);
        togLoop.yellowC = Yellow;

        // Crusher collection: the cards, their challenge popup and the crushers they colour
        GameObject crusherTuto = Obj("CrusherTuto", null, false);
        // All 14 crusher cards share one challenge popup and its two labels.
        Text textTuto = Label("TextTuto", crusherTuto), day = Label("Day", crusherTuto);
        // Cards Crusher0 to Crusher13 take their index as `nbr`, matching the 14 sprites and
        // colours the camera scripts receive.
        for (int nbr = 0; nbr < 14; nbr++)
        {
            GameObject card = Button("Crusher" + nbr, null, menuCrusher);
            CrusherManager crusher = card.AddComponent<CrusherManager>();
            card.GetComponent<Button>().onClick.AddListener(crusher.Select);
            crusher.nbr = nbr;
            crusher.uiText = Label("Label", card);
            crusher.SelectColor = Yellow;
            crusher.Tuto = crusherTuto;
            crusher.textTuto = textTuto;
            crusher.Day = day;
            crusher.Crusher = Imaged("Crusher", card).GetComponent<Image>();
            crusher.GoldenCrusher = new Sprite { name = "GoldenCrusher" };
            crusher.Titre = Label("Titre", card);
            crusher.Fond = Obj("Fond", card);
            crusher.Gems = Obj("Gems", card);
            crusher.NoNetwork = noNetwork;
            // Only the last card also gets the ad script, which writes to the same label as the
            // card.
            if (nbr == 13)
            {
                UnityAdsCrusher ads13 = card.AddComponent<UnityAdsCrusher>();
                ads13.uiText = crusher.uiText;
                ads13.NoNetwork = noNetwork;
            }
        }
        // The order G, D, GG, DD matches the CrusherSelecter fields assigned from this array.
        GameObject[] crushers = { Imaged("EcraseurG"), Imaged("EcraseurD"), Imaged("EcraseurGG"), Imaged("EcraseurDD") };
        Image[] fonds = Enumerable.Range(0, 7).Select(i => Imaged("Fond" + i).GetComponent<Image>()).ToArray();
        foreach (Image fond in fonds)
        {
            // Setting a component's tag sets its GameObject's tag, so all seven backgrounds, Fond0
            // to Fond6, are tagged "Fond"; they are also passed to CrusherSelecter as Carre.
            fond.tag = "Fond";
        }

        // Saw collection
        for (int nbr = 0; nbr < 4; nbr++)
        {
            GameObject card = Button("Saw" + nbr, null, menuCrusher);
            AdsSaw saw = card.AddComponent<AdsSaw>();
            card.GetComponent<Button>().onClick.AddListener(saw.AddVideo);
            saw.nbr = nbr;
            // The video count grows by 3 per saw: Saw0 to Saw3 get 0, 3, 6 and 9.
            saw.nbrVideo = 3 * nbr;
            saw.placementName = "Saw" + nbr;
            saw.Saw = Imaged("Saw", card).GetComponent<Image>();
            saw.SawSprite = new Sprite { name = "Saw" + nbr };
            saw.uiText = Label("Label", card);
            saw.Vid = Obj("Vid", card);
            saw.Fond = Obj("Fond", card);
            saw.Titre = Label("Titre", card);
            saw.NoNetwork = noNetwork;
            saw.SelectColor = Yellow;
        }

        // Machine upgrades
        GameObject cadenceButton = Button("Cadence", null, machineUpgarde);
        cadenceButton.AddComponent<Animator>();
        UpgradeCadence cadence = cadenceButton.AddComponent<UpgradeCadence>();
        cadence.stage = stage;
        cadenceButton.GetComponent<Button>().onClick.AddListener(cadence.Buy);
        cadence.priceCadenceText = Label("Price", cadenceButton);
        cadence.timeCadenceText = Label("Time", cadenceButton);
        cadence.Dollar = Imaged("Dollar", cadenceButton);
        cadence.Cadence = cadenceButton;
        // The cadence upgrade shares the coin counter's two tutorial objects, so either script can
        // show or hide them.
        cadence.Tuto1 = counter.Tuto;
        cadence.Tuto2 = counter.Tuto2;
        cadence.Button1 = Obj("TutoButton1", null, false);
        cadence.Button2 = Obj("TutoButton2", null, false);
        cadence.Menu = machineUpgarde;
        cadence.Particules = Particles("Particules", cadenceButton);
        // Titre is the GameObject holding the label, not the Text component.
        cadence.Titre = Label("Titre", cadenceButton).gameObject;

        GameObject forceButton = Button("Force", null, machineUpgarde);
        forceButton.AddComponent<Animator>();
        UpgradeForce force = forceButton.AddComponent<UpgradeForce>();
        force.stage = stage;
        forceButton.GetComponent<Button>().onClick.AddListener(force.Buy);
        force.priceForceText = Label("Price", forceButton);
        force.timeForceText = Label("Time", forceButton);
        force.Dollar = Imaged("Dollar", forceButton);
        force.Force = forceButton;
        force.Particules = Particles("Particules", forceButton);
        force.Titre = Label("Titre", forceButton).gameObject;

        GameObject reloadButton = Button("Reload", null, machineUpgarde);
        reloadButton.AddComponent<Animator>();
        UpgradeReload reload = reloadButton.AddComponent<UpgradeReload>();
        reload.stage = stage;
        reloadButton.GetComponent<Button>().onClick.AddListener(reload.Buy);
        reload.priceReloadText = Label("Price", reloadButton);
        reload.timeReloadText = Label("Time", reloadButton);
        reload.Dollar = Imaged("Dollar", reloadButton);
        reload.Reload = reloadButton;
        reload.Particules = Particles("Particules", reloadButton);
        reload.Titre = Label("Titre", reloadButton).gameObject;

        GameObject numberButton = Button("Number", null, machineUpgarde);
        // This upgrade gets only its click listener and two labels: no Animator, Dollar, particles
        // or title.
        UpgradeNumber number = numberButton.AddComponent<UpgradeNumber>();
        numberButton.GetComponent<Button>().onClick.AddListener(number.Buy);
        number.priceNumberText = Label("Price", numberButton);
        number.timeNumberText = Label("Time", numberButton);

        // Boosts
        GameObject x2Button = Button("AdsX2", null);
        x2Button.AddComponent<Animator>();
        AdsX2 x2 = x2Button.AddComponent<AdsX2>();
        x2Button.GetComponent<Button>().onClick.AddListener(x2.OpenAds);
        x2.uiText = Label("Time", x2Button);
        x2.DetectNetwork = noNetwork;

        GameObject levelUpButton = Button("AdsLevelUp", null);
        levelUpButton.AddComponent<Animator>();
        AdsLevelUp levelUp = levelUpButton.AddComponent<AdsLevelUp>();
        levelUpButton.GetComponent<Button>().onClick.AddListener(levelUp.OpenAds);
        levelUp.uiText = Label("Time", levelUpButton);
        levelUp.DetectNetwork = noNetwork;

        GameObject powerButton = Button("SuperPower", null);
        powerButton.AddComponent<Animator>();
        AdsSuperPower power = powerButton.AddComponent<AdsSuperPower>();
        powerButton.GetComponent<Button>().onClick.AddListener(power.OpenAds);
        power.uiText = Label("Time", powerButton);
        // The Animator is added before the Image, because Animated adds only the Animator.
        power.Machine = Animated("Machine");
        power.Machine.AddComponent<Image>();
        // This hidden tutorial is also given to GameController as Tuto4.
        power.Tuto = Obj("Tuto4", null, false);
        power.MenuBonus = Obj("MenuBonus");
        power.DetectNetwork = noNetwork;
        power.Vid = Obj("Vid", powerButton);
        power.tuto = Obj("TutoFree", null, false);

        // Stage switch, machine motion; stage 1 adds its buy panel, wheels, second belt and timers
        GameObject switcher = Animated("Stage");
        SwitchStage switchStage = switcher.AddComponent<SwitchStage>();
        switchStage.stage = stage;
        // The switch alternates between stages: stage 0 leads to scene 2 and stage 1 back to scene
        // 1.
        switchStage.nextScene = stage == 0 ? 2 : 1;
        // When the "LoadStage2" state reaches point 1, the event calls NextScene on the switcher.
        Host.ClipEvent(switcher.GetComponent<Animator>(), "LoadStage2", 1, "NextScene");
        Obj("Egalisateur").AddComponent<RoueRotate>();
        Obj("Platforme").AddComponent<PlatformeMove>();
        if (stage == 1)
        {
            GameObject panel = Obj("BuyStage");
            BuyNewStage buy = panel.AddComponent<BuyNewStage>();
            buy.stage = stage;
            // The labels below are written to match these values, "$100" and "Level 2 needed", so
            // changing one means changing the other.
            buy.levelNeed = 2;
            buy.price = 100;
            buy.Paillette = Particles("Paillette", panel);
            buy.Bouton = Button("Buy", buy.BuyStage, panel);
            Label("Price", buy.Bouton).text = "$100";
            buy.Text = Label("LevelNeed", panel).gameObject;
            buy.Text.GetComponent<Text>().text = "Level 2 needed";
            Obj("RoueG").AddComponent<RoueRotate>();
            Obj("RoueD").AddComponent<RoueRotate>();
            Obj("Convoyeur2").AddComponent<MoveConvoyeur>().stage = stage;

            EcraseurAnim crusherAnim = ecraseur.AddComponent<EcraseurAnim>();
            crusherAnim.stage = stage;
            // The tags "WaitScratch" and "WaitToScratch" belong to the two chronos.
            crusherAnim.Chrono1 = Chrono("Chrono1", "WaitScratch", stage);
            crusherAnim.Chrono2 = Chrono("Chrono2", "WaitToScratch", stage);
            // At 0.95 of each clip, the crusher gets a message by the exact method name given,
            // spelled as here; "EcraseurUI" is also the state Program.Contacts treats as crushing.
            Host.ClipEvent(ecraseur.GetComponent<Animator>(), "EcraseurUI", 0.95f, "WaitSraching");
            Host.ClipEvent(ecraseur.GetComponent<Animator>(), "EcraseurUI2", 0.95f, "WaitforSrach");
        }

        // Main camera: production, daily reward, time server, saws. Its scripts start after the
        // shop's, which move the keys saved without a stage to stage 0 first.
        GameObject camera = Obj("Main Camera");
        // "MainCamera" is the tag Unity's Camera.main looks for.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameController controller = camera.AddComponent<GameController>();
        controller.stage = stage;
        // These indices follow the order of `names` in Stage: Ball is 0 and Mémé is 8.
        controller.Ball = items[0];
        controller.Carote = items[1];
        controller.GSM = items[2];
        controller.Tortue = items[3];
        controller.Pomme = items[4];
        controller.Licorne = items[5];
        controller.Caca = items[6];
        controller.Scientifique = items[7];
        controller.Mémé = items[8];
        controller.Tuto = Obj("TutoCadeau", null, false);
        controller.Tuto4 = power.Tuto;
        // The gift button starts hidden, and a click calls LevelManager.OpenCadeu.
        controller.Cadeau = Button("Cadeau", levelManager.OpenCadeu, null, false);
        controller.Cadeau.AddComponent<Animator>();
        controller.Boost = Animated("Boost");
        DailyReward daily = camera.AddComponent<DailyReward>();
        // Sprites named Ecraseur0 to Ecraseur13, one for each crusher card.
        daily.Ecraseur = Sprites("Ecraseur", 14);
        // The panel is named "CrusherReward", but its end event is tied to the state
        // "CoinsReward".
        daily.Reward = Stopped("CrusherReward", "CoinsReward");
        daily.EcraseurO = Imaged("UnlockedCrusher", daily.Reward);
        CoinsRewardInternet internet = camera.AddComponent<CoinsRewardInternet>();
        internet.stage = stage;
        internet.GetCoins = coinsReward;
        // The GameObject of the CLAIM button built above.
        internet.GetCoinsButton = claim.gameObject;
        internet.Cadeau = gift;
        SawSelecter saws = camera.AddComponent<SawSelecter>();
        saws.Saw = Sprites("Saw", 4);
        saws.SawG = Imaged("SawG");
        saws.SawD = Imaged("SawD");
        CrusherSelecter selecter = camera.AddComponent<CrusherSelecter>();
        selecter.stage = stage;
        selecter.EcraseurG = crushers[0];
        selecter.EcraseurD = crushers[1];
        selecter.EcraseurGG = crushers[2];
        selecter.EcraseurDD = crushers[3];
        selecter.EcraseurIG = Sprites("EcraseurG", 14);
        selecter.EcraseurID = Sprites("EcraseurD", 14);
        // Colour i runs from blue to orange: i = 0 gives (0, 0.5, 1), i = 13 gives (1, 0.5, 0) and
        // i = 6 gives about (0.46, 0.5, 0.54).
        selecter.FondColor = Enumerable.Range(0, 14).Select(i => new Color(i / 13f, 0.5f, 1 - i / 13f)).ToArray();
        selecter.Carre = fonds;
        ScreenResolution layout = camera.AddComponent<ScreenResolution>();
        layout.MenuHaut = new[] { Obj("MenuHaut") };
        layout.Coins = counter.gameObject;
        layout.Vib = vib;
        layout.Level = level;
        layout.Cadeau = controller.Cadeau;
        layout.ADS = x2Button;
        layout.Power = powerButton;
        layout.MenuBas = Obj("MenuBas");
        layout.Convoyeur = convoyeur;
        layout.BoutonMenu = counter.Bouton;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays false keeps the child's local position at its default under the
            // parent.
            go.transform.SetParent(parent.transform, false);
        }
        // The active flag is set last, after parenting, so a hidden object is parented while still
        // active.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Always active; the caller fetches the Image with GetComponent when it needs the component.
    /// </summary>
    static GameObject Imaged(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// Returns the Text component; callers that need the object take its gameObject.
    /// </summary>
    static Text Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();

    static GameObject Animated(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Animator>();
        return go;
    }

    // A panel that a script opens and whose clip's end event hides it again.
    static GameObject Stopped(string name, string state)
    {
        // Always a root object and hidden at first.
        GameObject go = Animated(name, null, false);
        go.AddComponent<StopAnim>();
        // The end event sends "Stop" to the StopAnim added above.
        Host.ClipEvent(go.GetComponent<Animator>(), state, 1, "Stop");
        return go;
    }

    static GameObject Chrono(string name, string tag, int stage)
    {
        // The tag and ChronoScript are set while the object is still active, and only then is it
        // hidden.
        GameObject go = Imaged(name);
        go.tag = tag;
        go.AddComponent<ChronoScript>().stage = stage;
        go.SetActive(false);
        return go;
    }

    static GameObject Particles(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>
    /// Adds the Image before the Button. A null action leaves the click empty, so a caller can
    /// attach its script's method after adding that script.
    /// </summary>
    static GameObject Button(string name, UnityAction onClick, GameObject parent = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return go;
    }

    /// <summary>
    /// For example, ("Saw", 4) gives four sprites named Saw0 to Saw3, which carry nothing but their
    /// names.
    /// </summary>
    static Sprite[] Sprites(string name, int count)
        => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    // An item prefab with its debris prefab: two untagged pieces under a parent.
    static GameObject Item(string name, int nbr, GameObject valueText, int stage)
    {
        // The debris prefab is built first so the item can point to it as BallScratch.
        GameObject scratch = Host.Prefab(name + "Scratch");
        for (int i = 0; i < 2; i++)
        {
            Piece(Obj("Piece", scratch), nbr, valueText, stage);
        }
        ItemsAnimSelector effects = scratch.AddComponent<ItemsAnimSelector>();
        effects.nbr = nbr;
        // The three effects start hidden under the debris.
        effects.Explosion = Obj("Explosion", scratch, false);
        effects.Nuages = Obj("Nuages", scratch, false);
        effects.Cercles = Obj("Cercles", scratch, false);
        GameObject item = Host.Prefab(name);
        // Only the item is tagged "Player"; its pieces stay untagged, which is how
        // Program.Contacts tells the two apart.
        item.tag = "Player";
        PlayerManager manager = Piece(item, nbr, valueText, stage);
        manager.BallScratch = scratch;
        manager.cadeau = new Sprite { name = "Cadeau" };
        return item;
    }

    /// <summary>
    /// The item and each debris piece get the same physics parts and a PlayerManager with the same
    /// `nbr`, stage and value text.
    /// </summary>
    static PlayerManager Piece(GameObject go, int nbr, GameObject valueText, int stage)
    {
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>();
        go.AddComponent<SpriteRenderer>();
        PlayerManager manager = go.AddComponent<PlayerManager>();
        manager.nbr = nbr;
        manager.stage = stage;
        manager.textO = valueText;
        return manager;
    }

    static void Card(string name, int nbr, float price, float value, GameObject[] tuto, GameObject parent, int stage)
    {
        GameObject card = Button(name, null, parent);
        card.AddComponent<Animator>();
        ItemsManager manager = card.AddComponent<ItemsManager>();
        card.GetComponent<Button>().onClick.AddListener(manager.Buy);
        manager.nbr = nbr;
        manager.stage = stage;
        manager.price = price;
        manager.value = value;
        manager.ValueText = Label("Value", card).gameObject;
        manager.priceText = Label("Price", card).gameObject;
        manager.Validate = Obj("Validate", card, false);
        manager.Fleche = Obj("Fleche", card);
        manager.Dollar = Imaged("Dollar", card);
        manager.Item = card;
        manager.Cadre = Imaged("Cadre", card);
        manager.Icone = Imaged("Icone", card);
        manager.Titre = Label("Titre", card);
        manager.Particule = Particles("Particule", card);
        manager.Tuto = tuto;
        manager.Alerte = Obj("Alerte", card, false);
        // Four stars, Etoile0 to Etoile3, all start grey; the card receives them as GameObjects.
        Image[] stars = Enumerable.Range(0, 4).Select(i => Obj("Etoile" + i, card).AddComponent<Image>()).ToArray();
        foreach (Image star in stars)
        {
            star.color = Color.grey;
        }
        manager.Etoile = stars.Select(star => star.gameObject).ToArray();
        manager.EtoileReward = Animated("EtoileReward", card);
        manager.Fill = Obj("Fill", card).AddComponent<Image>();
    }

    static GetReward Reward(string name, GameObject panel, Text value, GameObject anim, GameObject noNetwork)
    {
        // No click listener is attached here; callers add one when needed.
        GetReward reward = Button(name, null, panel).AddComponent<GetReward>();
        reward.uiText = value;
        reward.CoinsRewardAnim = anim;
        reward.CoinsReward = panel;
        // The multiplier label is a "Label" child of the button itself.
        reward.ClaimX2Text = Label("Label", reward.gameObject);
        reward.DetectNetwotk = noNetwork;
        return reward;
    }
}
