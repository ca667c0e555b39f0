using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built as Unity loads them: scene 0 is the loader with the consent
/// alerts, scene 1 is stage 0 with the objects the main jobs touch, their fields wired as the
/// scene would wire them.
/// </summary>
public static class Scenes
{
    // Panels whose opening and closing the start reports.
    public static readonly string[] Panels = { "LevelUp", "Bonus", "Cadeau", "BonusCadeau", "CoinsReward", "CrusherReward", "GiftReward", "NoNetwork", "TutoCadeau" };

    public static void Register()
    {
        Host.RegisterScene(0, Loader);
        Host.RegisterScene(1, Stage0);
    }

    static void Loader()
    {
        Obj("Loader").AddComponent<LoadScene>();
        NotificationsAlert notif1 = Obj("Notif1").AddComponent<NotificationsAlert>();
        notif1.title = "Your crusher is waiting";
        notif1.message = "Come back and crush some more items!";
        notif1.delay = 24 * 3600;
        NotificationsAlert notif2 = Obj("Notif2").AddComponent<NotificationsAlert>();
        notif2.title = "Your coins piled up";
        notif2.message = "Claim the coins your machine made while you were away.";
        notif2.delay = 72 * 3600;
    }

    static void Stage0()
    {
        GameObject noNetwork = Obj("NoNetwork", null, false);
        noNetwork.AddComponent<NoNetwork>();
        GameObject ads = Obj("Ads");
        ads.AddComponent<UnityAdsScript>();
        ads.AddComponent<EasyMobileInitializer>();

        // The crusher, its tutorial and the belt
        GameObject ecraseur = Obj("Ecraseur");
        ecraseur.AddComponent<Animator>();
        BreakScript breaker = ecraseur.AddComponent<BreakScript>();
        breaker.Tuto = new[] { Obj("Tuto", null, false), Obj("TutoTap", null, false), Obj("TutoStep2", null, false), Obj("TutoStep3", null, false), Obj("TutoStep4", null, false) };
        GameObject convoyeur = Obj("Convoyeur");
        convoyeur.transform.position = new Vector3(-0.78f, -1, 0);
        convoyeur.AddComponent<Collider2D>();
        convoyeur.AddComponent<MoveConvoyeur>();
        GameObject destroyer = Obj("Destroyer");
        destroyer.tag = "Destroyer";
        destroyer.AddComponent<Collider2D>();
        GameObject coins = Obj("coins");
        coins.tag = "coins";
        coins.AddComponent<Collider2D>();
        Obj("CoinsAnim");

        // Items, their debris and the floating amount
        GameObject valueText = Host.Prefab("ValueText");
        valueText.AddComponent<Text>();
        valueText.AddComponent<ValueText>();
        valueText.AddComponent<DestroyParticules>();
        string[] names = { "Ball", "Carote", "GSM", "Tortue", "Pomme", "Licorne", "Caca", "Scientifique", "Mémé" };
        GameObject[] items = names.Select((name, nbr) => Item(name, nbr, valueText)).ToArray();

        // HUD: coins and level
        GameObject machineUpgarde = Obj("MachineUpgarde");
        machineUpgarde.AddComponent<ScrollRect>();
        GameObject playerUpgarde = Obj("PlayerUpgarde");
        playerUpgarde.AddComponent<ScrollRect>();
        CoinsCounter counter = Obj("Coins").AddComponent<CoinsCounter>();
        counter.uiText = counter.gameObject.AddComponent<Text>();
        counter.Tuto = Obj("TutoCoins1", null, false);
        counter.Tuto2 = Obj("TutoCoins2", null, false);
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
        levelManager.LevelUp = Button("LevelUp", levelManager.PassLevel, null, false);
        levelManager.Bonus = Obj("Bonus", null, false);
        levelManager.BonusValue = Label("BonusValue", levelManager.Bonus);
        Button("ClaimX1", levelManager.ClaimX1, levelManager.Bonus);
        Button("ClaimX3", levelManager.ClaimX3, levelManager.Bonus);
        levelManager.CoinsRewardAnim = Animated("CoinsRewardAnim", null, false);
        levelManager.BonusCadeau = Obj("BonusCadeau", null, false);
        levelManager.BonuscadeauValue = Label("BonusCadeauValue", levelManager.BonusCadeau);
        Button("ClaimCadeauX1", levelManager.ClaimCadeauX1, levelManager.BonusCadeau);
        Button("ClaimCadeauX3", levelManager.ClaimcadeauX3, levelManager.BonusCadeau);
        levelManager.Tuto5 = Obj("Tuto5", null, false);
        levelManager.Tuto = breaker.Tuto[0];
        levelManager.DetectNetwork = noNetwork;

        // Gems gift
        GameObject gift = Button("Gift", null);
        gift.AddComponent<Animator>();
        GiftTimer giftTimer = gift.AddComponent<GiftTimer>();
        gift.GetComponent<Button>().onClick.AddListener(giftTimer.ClaimGift);
        giftTimer.Cadeau = gift;
        giftTimer.Gift = Animated("GiftReward", null, false);
        giftTimer.uiText = Label("GiftTime", gift);

        // Offline earnings panel
        GameObject coinsReward = Animated("CoinsReward", null, false);
        Text rewardValue = Label("RewardValue", coinsReward);
        GetReward claim = Reward("CLAIM", coinsReward, rewardValue, levelManager.CoinsRewardAnim, noNetwork);
        claim.GetComponent<Button>().onClick.AddListener(claim.Claim);
        Reward("CLAIMX3", coinsReward, rewardValue, levelManager.CoinsRewardAnim, noNetwork);

        // Item cards
        GameObject[] itemTuto = { counter.Tuto2, Obj("Tuto3", null, false), Obj("TutoItems", null, false) };
        Card("Item0", 0, 20, 2, itemTuto, playerUpgarde);
        Card("Item1", 1, 100, 10, itemTuto, playerUpgarde);

        // Machine upgrades
        GameObject cadenceButton = Button("Cadence", null, machineUpgarde);
        cadenceButton.AddComponent<Animator>();
        UpgradeCadence cadence = cadenceButton.AddComponent<UpgradeCadence>();
        cadenceButton.GetComponent<Button>().onClick.AddListener(cadence.Buy);
        cadence.priceCadenceText = Label("Price", cadenceButton);
        cadence.timeCadenceText = Label("Time", cadenceButton);
        cadence.Dollar = Imaged("Dollar", cadenceButton);
        cadence.Cadence = cadenceButton;
        cadence.Tuto1 = counter.Tuto;
        cadence.Tuto2 = counter.Tuto2;
        cadence.Button1 = Obj("TutoButton1", null, false);
        cadence.Button2 = Obj("TutoButton2", null, false);
        cadence.Menu = machineUpgarde;
        cadence.Particules = Particles("Particules", cadenceButton);
        cadence.Titre = Label("Titre", cadenceButton).gameObject;

        GameObject forceButton = Button("Force", null, machineUpgarde);
        forceButton.AddComponent<Animator>();
        UpgradeForce force = forceButton.AddComponent<UpgradeForce>();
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
        reloadButton.GetComponent<Button>().onClick.AddListener(reload.Buy);
        reload.priceReloadText = Label("Price", reloadButton);
        reload.timeReloadText = Label("Time", reloadButton);
        reload.Dollar = Imaged("Dollar", reloadButton);
        reload.Reload = reloadButton;
        reload.Particules = Particles("Particules", reloadButton);
        reload.Titre = Label("Titre", reloadButton).gameObject;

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
        power.Machine = Animated("Machine");
        power.Machine.AddComponent<Image>();
        power.Tuto = Obj("Tuto4", null, false);
        power.MenuBonus = Obj("MenuBonus");
        power.DetectNetwork = noNetwork;
        power.Vid = Obj("Vid", powerButton);
        power.tuto = Obj("TutoFree", null, false);

        // Main camera: production, daily reward, time server, saws. Its scripts start after the
        // shop's, which move the keys saved without a stage to stage 0 first.
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameController controller = camera.AddComponent<GameController>();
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
        controller.Cadeau = Button("Cadeau", levelManager.OpenCadeu, null, false);
        controller.Cadeau.AddComponent<Animator>();
        controller.Boost = Animated("Boost");
        DailyReward daily = camera.AddComponent<DailyReward>();
        daily.Ecraseur = Sprites("Ecraseur", 14);
        daily.Reward = Animated("CrusherReward", null, false);
        daily.EcraseurO = Imaged("UnlockedCrusher", daily.Reward);
        CoinsRewardInternet internet = camera.AddComponent<CoinsRewardInternet>();
        internet.GetCoins = coinsReward;
        internet.GetCoinsButton = claim.gameObject;
        internet.Cadeau = gift;
        SawSelecter saws = camera.AddComponent<SawSelecter>();
        saws.Saw = Sprites("Saw", 4);
        saws.SawG = Imaged("SawG");
        saws.SawD = Imaged("SawD");
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.SetActive(active);
        return go;
    }

    static GameObject Imaged(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        return go;
    }

    static Text Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();

    static GameObject Animated(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Animator>();
        return go;
    }

    static GameObject Particles(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<ParticleSystem>();
        return go;
    }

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

    static Sprite[] Sprites(string name, int count)
        => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    // An item prefab with its debris prefab: two untagged pieces under a parent.
    static GameObject Item(string name, int nbr, GameObject valueText)
    {
        GameObject scratch = Host.Prefab(name + "Scratch");
        for (int i = 0; i < 2; i++)
        {
            Piece(Obj("Piece", scratch), nbr, valueText);
        }
        GameObject item = Host.Prefab(name);
        item.tag = "Player";
        PlayerManager manager = Piece(item, nbr, valueText);
        manager.BallScratch = scratch;
        manager.cadeau = new Sprite { name = "Cadeau" };
        return item;
    }

    static PlayerManager Piece(GameObject go, int nbr, GameObject valueText)
    {
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>();
        go.AddComponent<SpriteRenderer>();
        PlayerManager manager = go.AddComponent<PlayerManager>();
        manager.nbr = nbr;
        manager.textO = valueText;
        return manager;
    }

    static void Card(string name, int nbr, float price, float value, GameObject[] tuto, GameObject parent)
    {
        GameObject card = Button(name, null, parent);
        card.AddComponent<Animator>();
        ItemsManager manager = card.AddComponent<ItemsManager>();
        card.GetComponent<Button>().onClick.AddListener(manager.Buy);
        manager.nbr = nbr;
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
        GetReward reward = Button(name, null, panel).AddComponent<GetReward>();
        reward.uiText = value;
        reward.CoinsRewardAnim = anim;
        reward.CoinsReward = panel;
        reward.ClaimX2Text = Label("Label", reward.gameObject);
        reward.DetectNetwotk = noNetwork;
        return reward;
    }
}
