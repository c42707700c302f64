// Does the Unity editor's part: builds the scene and the prefabs that the editor would hold, with
// only the objects and inspector references that the game's code reads.
using System;
using CommonWorkFlow;
using CommonWorkFlow.FindPath;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every field set here is one a component reads: UIMain.Awake loops over m_MenuButtons, and
/// CollectMask.Awake and PerstigeTipsPanel.Awake add listeners to their buttons, so these must be
/// set before those Awake methods run.
/// </summary>
public static class GameScene
{
    public const string CANVAS = "Canvas";
    /// <summary>The tabs in _ID order; each menu button bears its tab's name.</summary>
    public static readonly string[] PANEL_NAMES = { "Boosters", "Balls", "BigBalls", "Shop", "Settings" };

    /// <summary>Builds the scene, not yet activated; the free-gem panel asks timeUrl for the time.</summary>
    public static void Build(string timeUrl)
    {
        // GameController and the three components its fields point at share one object, so each
        // field is filled by GetComponent on controllerObject.
        GameObject controllerObject = new GameObject("GameController", typeof(UnityADSClass), typeof(PPTextureManage), typeof(Purchaser), typeof(GameController));
        GameController controller = controllerObject.GetComponent<GameController>();
        // Two separate AudioSources: GameMain.PlayButtonAudio plays m_AudioSource for clicks,
        // apart from audioSourceBGM.
        controller.m_AudioSource = controllerObject.AddComponent<AudioSource>();
        controller.audioSourceBGM = controllerObject.AddComponent<AudioSource>();
        controller.m_PPTextureManage = controllerObject.GetComponent<PPTextureManage>();
        controller.m_ADSClass = controllerObject.GetComponent<UnityADSClass>();
        controller.m_Purchaser = controllerObject.GetComponent<Purchaser>();
        controller.m_ShowFPS = true;

        Transform canvas = new GameObject(CANVAS, typeof(Canvas)).transform;
        controller.m_MainCanvas = canvas.GetComponent<Canvas>();
        UIMain main = Make("UIMain", canvas, typeof(UIMain)).GetComponent<UIMain>();
        Transform top = Make("Top", main.transform).transform;
        // UIMain.UpdateTopPanelInfo writes the gold, the diamond count (gameGold) and the "x"
        // multiple into these three texts.
        main.m_GoldText = MakeText("Gold", top);
        main.m_GameGoldText = MakeText("Diamonds", top);
        main.m_MultipleText = MakeText("Multiple", top);
        main._AssetsImage = Make("Assets", top, typeof(Image)).GetComponent<Image>();
        main.m_FPSPanle = MakeText("FPS", main.transform);
        // UIMain.ChangeFont returns m_CurrencyFont when UserData.IsCurrencyFont is true and
        // m_LanguageFont otherwise.
        main.m_CurrencyFont = Resources.Load<Font>("Fonts/Currency");
        main.m_LanguageFont = Resources.Load<Font>("Fonts/Language");
        main.m_FreerChangeImage = Resources.Load<Sprite>("Textures/FreerChange");
        main.m_FreeDStartImage = Resources.Load<Sprite>("Textures/FreeDStart");

        main._BottomPanelBody = (RectTransform)Make("Bottom", main.transform).transform;
        main._BottomPanelBody.sizeDelta = new Vector2(1080, 400);
        // One item prefab and one shop effect are shared by all five tabs.
        UIBottomPanelItem item = MakeItemPrefab();
        GameObject shopEffect = new GameObject("ShopEffect");
        Simulation.MakePrefab(shopEffect);
        Transform menu = Make("Menu", main.transform).transform;
        // Both arrays follow PANEL_NAMES, so tab i and menu button i line up; UIMain.Awake wires
        // button i to ShowPanel(i).
        main.m_BottomPanels = new UIBottomPanel[PANEL_NAMES.Length];
        main.m_MenuButtons = new Button[PANEL_NAMES.Length];
        for (int i = 0; i < PANEL_NAMES.Length; i++)
        {
            UIBottomPanel panel = Make(PANEL_NAMES[i], main._BottomPanelBody, typeof(UIBottomPanel)).GetComponent<UIBottomPanel>();
            // _ID is what UIMain.GetPanel looks up: 0 is Boosters, 1 Balls and 2 BigBalls.
            // GameMain.Update reads m_BottomPanels[3] as the Shop tab, so reordering PANEL_NAMES
            // breaks these.
            panel._ID = i;
            panel.m_BottomItem = item;
            panel.m_ShopEffect = shopEffect;
            panel.m_YellowColor = new Color(1f, 0.85f, 0.2f);
            panel.m_ButtonDisColor = Color.gray;
            Transform scrollView = Make("Scroll View", panel.transform, typeof(ScrollRect)).transform;
            Make("Content", Make("Viewport", scrollView).transform);
            main.m_BottomPanels[i] = panel;
            main.m_MenuButtons[i] = MakeButton(PANEL_NAMES[i], menu, PANEL_NAMES[i]);
        }

        main._CollectMask = Make("CollectMask", main.transform, typeof(CollectMask)).GetComponent<CollectMask>();
        main._CollectMask.m_AmountText = MakeText("Amount", main._CollectMask.transform);
        main._CollectMask.m_CollectButton = MakeButton("Collect", main._CollectMask.transform, "Collect");
        // Starts hidden; UIMain.SwitchCollectMask shows it through CollectMask.OpenPanel.
        main._CollectMask.gameObject.SetActive(false);
        main._PerstigeTipsPanel = Make("PerstigeTipsPanel", main.transform, typeof(PerstigeTipsPanel)).GetComponent<PerstigeTipsPanel>();
        // PerstigeTipsPanel.Awake wires Confirm to take big ball m_Index and Cancel to close the
        // panel.
        main._PerstigeTipsPanel.m_ConfirmButton = MakeButton("Confirm", main._PerstigeTipsPanel.transform, "Prestige");
        main._PerstigeTipsPanel.m_CancelButton = MakeButton("Cancel", main._PerstigeTipsPanel.transform, "Cancel");
        main._PerstigeTipsPanel.gameObject.SetActive(false);
        main.m_UISupplyTank = Make("UISupplyTank", main.transform, typeof(UISupplyTank)).GetComponent<UISupplyTank>();
        MakeText("Title", main.m_UISupplyTank.transform, "Supply Tank");
        main.m_UISupplyTank.gameObject.SetActive(false);
        main.m_Tips = Make("Tips", main.transform, typeof(Tips)).GetComponent<Tips>();
        // Menu children are added in PANEL_NAMES order, so GetChild(2) is the BigBalls button. The
        // red dot sits on it and stays hidden until UIMain.CheckmPrestigeTips turns it on.
        main.m_PrestigeTipsRed = Make("PrestigeTipsRed", menu.GetChild(2));
        main.m_PrestigeTipsRed.SetActive(false);

        // The free-gem panel sits on the canvas itself, outside UIMain, and its WebRequestMonitor
        // gets the time URL.
        GameObject freeGem = Make("FreeGem", canvas, typeof(FixShopLogical), typeof(WebRequestMonitor));
        freeGem.GetComponent<WebRequestMonitor>().m_TimeURL = timeUrl;
        freeGem.GetComponent<FixShopLogical>().SpriteArray = new[] { Resources.Load<Sprite>("Textures/Green"), Resources.Load<Sprite>("Textures/Red"), Resources.Load<Sprite>("Textures/Grey") };
        // Eight buttons named Button0 to Button7, each labelled by an empty child named ButText
        // rather than Text.
        for (int i = 0; i < 8; i++)
            MakeButton("Button" + i, freeGem.transform, "", "ButText");
        MakeText("ItemDamage", freeGem.transform);

        WorldRoot world = new GameObject("WorldRoot", typeof(WorldRoot)).GetComponent<WorldRoot>();
        world._BallList = Make("Balls", world.transform);
        // The ball prefab has no parent, and its BallBody._Sprite is wired to its own
        // SpriteRenderer. It is registered under the path that GameMain.Awake loads with
        // Resources.Load<BallBody>.
        GameObject ball = new GameObject("BallBody", typeof(SpriteRenderer), typeof(BallBody));
        ball.GetComponent<BallBody>()._Sprite = ball.GetComponent<SpriteRenderer>();
        Resources.Register(GameMain.RES_BALLBODY_PATH, ball);
    }

    /// <summary>The bottom tabs' item, with the child names that StartItemComponent finds.</summary>
    static UIBottomPanelItem MakeItemPrefab()
    {
        // Each child name below matches a path in StartItemComponent, such as
        // ItemButton/LevelUpImage; renaming one leaves that part unfound.
        GameObject item = new GameObject("Item", typeof(UIBottomPanelItem));
        Make("ItemImage", item.transform, typeof(Image));
        MakeText("ItemName", item.transform);
        // The orange set here is what StartItemComponent saves as _StartColor.
        MakeText("ItemDamage", item.transform).color = new Color(1f, 0.6f, 0.1f);
        MakeText("ItemLevel", item.transform);
        // MakeButton names the label Text, which matches ItemButton/Text; its colour becomes
        // m_TextColor.
        Button button = MakeButton("ItemButton", item.transform, "");
        Make("LevelUpImage", button.transform, typeof(Image));
        Make("ADSImage", button.transform, typeof(Image));
        GameObject freeMask = Make("FreeMask", item.transform);
        MakeText("FreeText", freeMask.transform);
        freeMask.SetActive(false);
        // Hidden until OpenFreeUnlockButton(true) shows it.
        MakeButton("FreeButton", item.transform, "").gameObject.SetActive(false);
        GameObject extra = Make("Extra", item.transform);
        MakeText("Text", extra.transform);
        extra.SetActive(false);
        GameObject whatMask = Make("WhatMask", item.transform);
        // The WhatMask cover, which OpenWhatMask and CloseWhatMask toggle.
        MakeText("Text", whatMask.transform, "?");
        whatMask.SetActive(false);
        GameObject stars = Make("Stars", item.transform);
        // Three hidden stars; ChangeSupplyTankStar shows the first count of them.
        for (int i = 0; i < 3; i++)
            Make("Star", stars.transform, typeof(Image)).SetActive(false);
        Simulation.MakePrefab(item);
        return item.GetComponent<UIBottomPanelItem>();
    }

    /// <summary>
    /// Adds the given components, or none when components is empty, then parents the object under
    /// parent.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent);
        return go;
    }

    static Text MakeText(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// An Image and a Button on one object, with a Text child named labelName that holds label.
    /// </summary>
    static Button MakeButton(string name, Transform parent, string label, string labelName = "Text")
    {
        Button button = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        MakeText(labelName, button.transform, label);
        return button;
    }
}
