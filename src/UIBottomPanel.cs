/*
 * Builds one scrolling row of bottom-bar items and handles their clicks, with `_ID` choosing the
 * row: boosters (0), rocket balls (1), big balls (2), shop (3) or a one-item settings row (4).
 * Awake resolves the scroll view and caches `UserData` and the lock sprites. Start then calls
 * `NewModeInitItem`, which instantiates `GetTypeCount()` copies of `m_BottomItem` and fills each
 * one from `UserData`, `GameResInfo` and the sprite and name helpers. It also wires each button to
 * that row's click handler with the item index. The click handlers change `UserData` (gold as
 * value/index pairs through `MathfExpand`, `gameGold`, timers, unlock flags) and then call
 * `NewUpdateBallItemInfo` or `NewUpdateBigBallItemInfo`, which restyle every item from that data.
 * Several instances of this class reach each other through `GameMain.uiMain` (`GetBallPanel`,
 * `GetBigBallPanel`, `GetBoostersPanel`), so a click on one row can refresh another.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance exists per row, and the serialized `_ID` decides which item count, builder branch,
/// click handler and refresh path it uses. Most methods index `m_ItemList` with the same item index
/// that was captured when the button listener was added.
/// </summary>
public class UIBottomPanel : MonoBehaviour
{
    //Perfab加载路径
    public const string FIND_PANELCONTENT_ROUTE_NAME = "Scroll View/Viewport/Content";
    /// <summary>
    /// Prefix for the optional per-item big ball effect prefabs: the item index is appended, so
    /// item 3 loads "Prefabs/UIBigBallEffect/UIBigBallEffect_3" through Resources.
    /// </summary>
    public const string RES_UIBIGBALLEFFECT_PATH = "Prefabs/UIBigBallEffect/UIBigBallEffect_";
    /// <summary>Item宽度</summary>
    private float _ItemWidth = 340;

    /// <summary>面板ID</summary>
    [Header("Basic Attributes")]
    public int _ID;
    /// <summary>ScrollRect容器</summary>
    public RectTransform _Content;
    /// <summary>ScrollView的组件</summary>
    public ScrollRect _ScrollRect;

    /// <summary>TextColor</summary>
    [Header("ColorValue")]
    public Color m_YellowColor;
    /// <summary>
    /// Tint for disabled button images and texts. The supply tank lock look reads this field from
    /// the ball row through `GetBallPanel()` rather than from the current instance.
    /// </summary>
    public Color m_ButtonDisColor;

    /// <summary> 底部选项</summary>
    [Header("Perfab")]
    public UIBottomPanelItem m_BottomItem;
    /// <summary>底部选项头部</summary>
    public UIPartitionItem _PartitionItem;
    /// <summary>商店带1特效</summary>
    public GameObject m_ShopEffect;
    /// <summary>升级图片</summary>
    public Sprite _LevelUpImage;
    /// <summary>已升级的锁图片</summary>
    private Sprite _LockImage;
    /// <summary>已升级的解锁图片</summary>
    private Sprite _UnLockImage;

    //存档引用
    private UserData userdata;

    /// <summary>底部选项列表</summary>
    [Header("ItemList")]
    public List<UIPartitionItem> _PartitionItemList = new List<UIPartitionItem>();
    /// <summary>Booster头部</summary>
    public UIBottomPanelItem m_Income;
    /// <summary>AutoATK头部</summary>
    public UIBottomPanelItem m_AutoATKItem;
    /// <summary>SupplyTank头部</summary>
    public UIBottomPanelItem m_SupplyTankItem;
    /// <summary>Power头部</summary>
    public UIBottomPanelItem m_PowerItem;
    /// <summary>免费钻石头部</summary>
    public UIBottomPanelItem m_FreeGameGoldItem;
    /// <summary>底部选项列表</summary>
    public List<UIBottomPanelItem> m_ItemList = new List<UIBottomPanelItem>();

    /// <summary>分区Item的新的位置</summary>
    private int[] m_PartitionItemNewIndex = { 0, 2, 6 };


    /// <summary>
    /// 获取Booster当前序号内容
    /// </summary>
    /// <param name="index"></param>
    private Sprite GetBoostersSprite(int index)
    {
        // Maps a booster item index to a sprite name. 0 uses RocketBall_0 from the ball sheet, 1
        // uses Boosters_4, 2 uses Boosters_0, 3 to 5 use index plus one (4 gives Boosters_5), and
        // 6 and above use index minus six (7 gives Boosters_1).
        if (index == 0)
        {
            return GameController.instance.GetBall_Prestige_Sprite("RocketBall_0");
        }
        if (index == 1)
        {
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("Boosters_4");
        }
        else if (index == 2)
        {
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("Boosters_0");
        }
        else if (index > 2 && index < 6)
        {
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("Boosters_" + (index + 1));
        }
        else return GameController.instance.GetBoosters_Shop_Setting_Sprite("Boosters_" + (index - 6));
    }
    /// <summary>
    /// 获取球当前序号图片
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite GetBallSprite(int index)
    {
        // Slot 0 of the ball row is the supply tank and takes its icon from the booster/shop
        // sheet. Balls from slot 1 use RocketBall_<index>, so slot 3 gives RocketBall_3.
        if (index == 0)
        {
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("huojiantubiao2");
        }
        return GameController.instance.GetBall_Prestige_Sprite("RocketBall_" + index);
    }
    /// <summary>
    /// 获取大球Image
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private Sprite GetBigBallSprite(int index)
    {
        return GameController.instance.GetBall_Prestige_Sprite("BigRocket_" + index);
    }
    /// <summary>
    /// 获取商店Sprite
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private Sprite GetShopSprite(int index)
    {
        // Shop item 0 is the free video item and loads its icon directly through Resources. Items
        // 1 and 2 both resolve to Shop_2, and higher items to Shop_<index>.
        if (index == 0)
        {
            return Resources.Load<Sprite>("Textures/Packer/VideoImage");
        }
        if (index == 1)
        {
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("Shop_2");
        }
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("Shop_" + index);
    }
    /// <summary>
    /// 获取设置Sprite
    /// </summary>
    /// <param name="index">序号</param>
    private Sprite GetSettingSprite(int index)
    {
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("Setting_" + index);
    }
    /// <summary>
    /// 获取Audio图片
    /// </summary>
    /// <param name="on">是否开启声音</param>
    /// <returns></returns>
    private Sprite GetAudioSprite(bool on)
    {
        // Called with the new value of `userdata.audio`, both when the settings item is built and
        // after each toggle, so the icon always follows the stored flag.
        if (on)
        {
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("Setting_1");
        }
        else return GameController.instance.GetBoosters_Shop_Setting_Sprite("CloseAudio");
    }
    /// <summary>
    /// 获取语言图片
    /// </summary>
    /// <param name="index">语言序号</param>
    /// <returns></returns>
    private Sprite GetLanguageSprite(int index)
    {
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("LanguageImage_" + (1));
    }
    /// <summary>
    /// 获取关闭声音时的图片
    /// </summary>
    /// <returns></returns>
    private Sprite GetCloseAudioSprite()
    {
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("CloseAudio");
    }
    /// <summary>
    /// 获取Booster当前序号名称
    /// </summary>
    /// <param name="index"></param>
    private string GetBoostersName(int index)
    {
        // Booster names: indexes 0 to 2 use fixed language keys; 3 to 5 join `ShopInfo[index +
        // 4].content` with the `MultipleText` key; 6 to 9 all read `FastCash`. Larger indexes
        // return the literal "Null".
        if (index < 3)
        {
            if (index == 0)
                return GameMain.instance.GetGameLanguageText("AutoATK");
            else if (index == 1)
                return GameMain.instance.GetGameLanguageText("Power");
            else if (index == 2)
                return GameMain.instance.GetGameLanguageText("FastCash");
            else if (index == 3)
                return GameMain.instance.GetGameLanguageText("Diamonds");
        }
        else if (index > 2 && index < 6)
        {
            // The +4 offset here matches `BoostersOnClick` and the price set in `NewModeInitItem`,
            // so item 3 shows, charges and grants from the same entry, `ShopInfo[7]`.
            return GameResInfo.instance.ShopInfo[index + 4].content + " " + GameMain.instance.GetGameLanguageText("MultipleText");
        }
        else if (index > 5 && index < 10)
        {

            return GameMain.instance.GetGameLanguageText("FastCash");
        }
        return "Null";
    }
    /// <summary>
    /// 获取Ball当前序号名称
    /// </summary>
    /// <param name="index"></param>
    private string GetBallName(int index)
    {
        // Slot 0 is the supply tank, not a ball, so it gets a language text; every other slot is
        // named by `GameMain.GetBallName`.
        if (index == 0)
        {
            return GameMain.instance.GetGameLanguageText("Supplytank");
        }
        return GameMain.instance.GetBallName(index);
    }
    /// <summary>
    /// 获取大球Name
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private string GetBigBallName(int index)
    {
        return GameMain.instance.GetBigBallName(index);
    }
    /// <summary>
    /// 获取商店Item名字
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private string GetShopItemName(int index)
    {
        // Item 0 shows a fixed caption. Paid item n shows half of `ShopInfo[n - 1].multiple`, so
        // item 1 reads `ShopInfo[0]`, and a multiple of 20 would show 10.
        if (index == 0)
        {
            return "本日剩余次数";
        }
        return (GameResInfo.instance.ShopInfo[index - 1].multiple / 2).ToString();
    }
    /// <summary>
    /// 获取设置当前序号名称
    /// </summary>
    /// <param name="index"></param>
    private string GetSettingItemName(int index)
    {
        // Settings names exist for indexes 0 to 2; any other index returns the literal text
        // "Null".
        switch (index)
        {
            case 0:
                return GameMain.instance.GetGameLanguageText("Language");
            case 1:
                return GameMain.instance.GetGameLanguageText("Mute");
            case 2:
                return GameMain.instance.GetGameLanguageText("Privacy");
        }
        return "Null";
    }
    /// <summary>
    /// 获取面板名字
    /// </summary>
    /// <param name="index"></param>
    private string GetPartitionText(int index)
    {
        switch (index)
        {
            case 0:
                return GameMain.instance.GetGameLanguageText("Gain");
            case 1:
                return GameMain.instance.GetGameLanguageText("Multipliers");
            case 2:
                return GameMain.instance.GetGameLanguageText("Timewarps");
        }
        return "Null";
    }

    /// <summary>
    /// Unity runs Awake before the first OnEnable and before Start. Setting `userdata` and the
    /// sprites here is what lets OnEnable and `NewModeInitItem` read them; moving this to Start
    /// would leave `userdata` null on the first OnEnable.
    /// </summary>
    private void Awake()
    {
        // References assigned in the Inspector are kept; the hierarchy lookup runs only when a
        // field is left empty.
        if (_ScrollRect == null)
        {
            _ScrollRect = transform.Find("Scroll View").GetComponent<ScrollRect>();
        }
        if (_Content == null)
        {
            _Content = transform.Find(FIND_PANELCONTENT_ROUTE_NAME).GetComponent<RectTransform>();
        }
        userdata = UserData.instance;
        // Overwrites any `_LevelUpImage` set in the Inspector with the sprite loaded through
        // `GameController`.
        _LevelUpImage = GameController.instance.GetBall_Prestige_Sprite("LevelUpImage");
        _LockImage = GameController.instance.GetBall_Prestige_Sprite("LockImage");
        _UnLockImage = GameController.instance.GetBall_Prestige_Sprite("UnLockImage");

    }
    /// <summary>
    /// Items are built once, here. On the first activation OnEnable has already run with an empty
    /// `m_ItemList`, so its refresh loops did nothing on that call.
    /// </summary>
    private void Start()
    {
        NewModeInitItem();
    }

    private void OnEnable()
    {
        // Ball row: refresh all ball items, then recenter the content in two cases. The first is
        // when the supply tank is unlocked (level 20 or any prestige) but has no reward index. The
        // second is when a reward index exists and its time is below 1. Example: level 25, no
        // prestige, reward index 0 recenters; in other states the scroll position is kept.
        if (_ID == 1)
        {
            NewUpdateBallItemInfo();
            if (userdata.level >= 20 || userdata.GetPrestigeCount() > 0)
            {
                if (userdata.m_SupplyTankRewardIndex < 1)
                {
                    ReSetContentPos();
                }
            }
            if (userdata.m_SupplyTankRewardIndex > 0)
            {
                if (userdata.m_SupplyTankRewardTime < 1)
                {
                    ReSetContentPos();
                }
            }
        }
        else if (_ID == 2)
        {
            // Big ball row restyles every item on each enable; the other rows do nothing here.
            NewUpdateBigBallItemInfo();
        }
    }

    /// <summary>
    /// 新框架
    /// </summary>
    private void NewModeInitItem()
    {
        // Items are created in index order and appended to `m_ItemList`, so `m_ItemList[i]` is
        // always item i. Every later access by index relies on this.
        for (int i = 0; i < GetTypeCount(); i++)
        {
            UIBottomPanelItem item = Instantiate(m_BottomItem, _Content.transform);

            // The item sets up its own components from the row ID and index before any of its
            // fields are written below.
            item.StartItemComponent(_ID, i);///初始化Components

            m_ItemList.Add(item);
            // Fonts come from `GameMain.uiMain.ChangeFont()`; `UpdateGameLanguage` assigns them
            // again after a language change.
            item._ItemNameText.font = GameMain.uiMain.ChangeFont();
            item._FreeButton_Text.font = GameMain.uiMain.ChangeFont();
            item.m_ItemBut_Text.font = GameMain.uiMain.ChangeFont();
            // Each case ends with `continue`, so control goes straight to the next index; the code
            // after the loop runs once, after all items exist.
            switch (_ID)
            {
                //Booster界面
                case 0:
                    item._ItemImage.sprite = GetBoostersSprite(i);
                    item._ItemNameText.text = GetBoostersName(i);
                    item._ItemDamageText.font = GameMain.uiMain.ChangeFont();
                    // Booster items 0 to 2 are rewarded by video ads and get the red button style.
                    // Items 3 and above are bought with `gameGold` at prices from `ShopInfo[i +
                    // 4]`.
                    if (i < 3)
                    {
                        item.ChangeInRedButton();
                        if (i == 0)
                        {
                            item.m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText("Boost");
                            // The label follows a boost that is already running when the row is
                            // built; a further ad adds `GainInfo[0].value` to `AutoATKTime` in
                            // `BoostersOnClick`.
                            if (userdata.AutoATKTime > 0)
                            {
                                item.m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText("Extend");
                            }
                            item.ChangeInRedButton();
                            // `GainInfo[0]` belongs to auto attack and `GainInfo[3]` to the power
                            // boost. `BoostersOnClick` adds the value from these same entries, so
                            // caption and granted time share one source.
                            item._ItemDamageText.text = GameResInfo.instance.GainInfo[0].buttext;
                            item._ItemLevelText.text = GameMain.instance.GetGameLanguageText("Standby");
                            // The auto attack, power, income, supply tank and free-count items are
                            // also kept in public fields, so those slots can be reached without
                            // indexing `m_ItemList`.
                            m_AutoATKItem = item;
                        }
                        else if (i == 1)
                        {
                            item._ItemDamageText.text = GameResInfo.instance.GainInfo[3].buttext;
                            item.m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText("Boost");
                            if (userdata.PowerDoubleTime > 0)
                            {
                                item.m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText("Extend");
                            }
                            m_PowerItem = item;
                        }
                        else if (i == 2)
                        {
                            item._ItemDamageText.text = "2h";

                            item._ItemDamageText.gameObject.SetActive(true);
                            // While `m_InComeDelay` is above zero, the button shows the remaining
                            // delay through `FloatInHMS` and is greyed and disabled. Example: 1800
                            // shows a formatted 1800 and blocks clicks. At zero it reads Boost and
                            // is enabled only if a video ad is ready.
                            item.m_ItemBut_Text.text = (userdata.m_InComeDelay > 0) ? GameMain.instance.FloatInHMS(userdata.m_InComeDelay) : GameMain.instance.GetGameLanguageText("Boost");
                            item.m_ItemBut_Text.color = (userdata.m_InComeDelay > 0) ? m_ButtonDisColor : item.m_TextColor;
                            item.m_ItemBut_ADSImage.color = (userdata.m_InComeDelay > 0) ? m_ButtonDisColor : item.m_TextColor;
                            item.m_ItemButton.interactable = (userdata.m_InComeDelay > 0) ? false : UnityADSClass.m_Instance.m_HasVideoADS;
                            m_Income = item;
                        }
                        else if (i == 3)
                        {
                            item._ItemDamageText.gameObject.SetActive(true);
                            item._ItemDamageText.text = "10";
                            Instantiate(m_ShopEffect, item._ItemImage.transform);
                            item.m_ItemBut_LevelUpImage.color = (userdata.currentfreeCount <= 0) ? UnityEngine.Color.gray : item.m_TextColor;
                            item.m_ItemBut_LevelUpImage.sprite = (userdata.currentfreeCount <= 0) ? GameMain.uiMain.m_FreerChangeImage : GameMain.uiMain.m_FreeDStartImage;
                            item.m_ItemBut_LevelUpImage.rectTransform.sizeDelta = (userdata.currentfreeCount <= 0) ? new Vector2(80, 80) : new Vector2(65, 80);
                            item.m_ItemBut_LevelUpImage.rectTransform.anchoredPosition = new Vector2(-95, ((userdata.currentfreeCount <= 0) ? 5 : 0));
                            item.m_ItemBut_Text.text = (userdata.currentfreeCount <= 0) ? GameMain.instance.FloatInHMS(userdata.freeRefreshTime) : userdata.currentfreeCount + "/" + userdata.freeCount;
                            m_FreeGameGoldItem = item;
                        }
                        // For indexes 0 and 1 this leaves the button enabled only when a video ad
                        // is available. Index 2 keeps the delay-based value set just above.
                        if (i != 2)
                        item.m_ItemButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS;

                    }
                    else
                    {
                        // Paid booster item i uses `ShopInfo[i + 4]`, so items 3 to 8 read entries
                        // 7 to 12; `ShopInfo` must therefore hold at least 13 entries for this
                        // row.
                        item.m_ItemBut_Text.text = GameResInfo.instance.ShopInfo[i + 4].price.ToString();

                        // Items 3 to 5 are permanent multipliers and say so. Items 6 to 8 show the
                        // shop entry's own content text.
                        if (i > 2 && i < 6)
                        {
                            item._ItemDamageText.text = GameMain.instance.GetGameLanguageText("Permanent");
                        }
                        else
                            item._ItemDamageText.text = GameResInfo.instance.ShopInfo[i + 4].content;
                    }
                    // Passing `i` through a method parameter gives each listener its own copy of
                    // the index. A lambda that captured the `for` variable directly would see its
                    // final value on every button.
                    ADDBoostersOnClick(item, i);
                    continue;
                //火箭球
                case 1:
                    // Ball row slot 0 is the supply tank; slots from 1 are purchasable rocket
                    // balls.
                    item._ItemImage.sprite = GetBallSprite(i);
                    item._ItemNameText.text = GetBallName(i);
                    //如果是供应坦克
                    if (i == 0)
                    {
                        // The supply tank uses the red button style and gets the same shop effect
                        // instance as the paid shop items.
                        item.ChangeInRedButton();
                        Instantiate(m_ShopEffect, item._ItemImage.transform);
                        //如果等级小于20级
                        if (userdata.level < 20 && userdata.GetPrestigeCount() < 1)
                        {
                            item.m_ItemBut_LevelUpImage.gameObject.SetActive(true);
                            item.m_ItemBut_LevelUpImage.color = GameMain.uiMain.GetBallPanel().m_ButtonDisColor;
                            item.m_ItemBut_LevelUpImage.sprite = _LockImage;
                            item.m_ItemBut_Text.text = "Lv 20";
                            item.m_ItemBut_Text.color = GameMain.uiMain.GetBallPanel().m_ButtonDisColor;
                            item.m_ItemButton.interactable = false;
                        }
                        else
                        {
                            item.m_ItemBut_LevelUpImage.gameObject.SetActive(false);
                            // With the level-up image hidden, the text is moved to x = 0 and keeps
                            // its current y, so it sits centred on the button.
                            item.m_ItemBut_Text.rectTransform.anchoredPosition = new Vector2(0, item.m_ItemBut_Text.rectTransform.anchoredPosition.y);
                            // Button text: with no reward index it reads CHECK. With a reward
                            // index and more than 1 time left it also reads CHECK, otherwise
                            // Collect. Example: index 2, time 0.5 gives Collect.
                            item.m_ItemBut_Text.text = (userdata.m_SupplyTankRewardIndex != 0) ? ((userdata.m_SupplyTankRewardTime > 1) ? GameMain.instance.GetGameLanguageText("CHECK") : GameMain.instance.GetGameLanguageText("Collect")) : GameMain.instance.GetGameLanguageText("CHECK");
                            item.m_ItemBut_Text.color = item.m_TextColor;
                        }
                        // Status line: Standby with no reward index, the remaining time through
                        // `FloatInHMS` while the time is above 1, and Arrived once it runs down.
                        item._ItemLevelText.text = (userdata.m_SupplyTankRewardIndex != 0) ? ((userdata.m_SupplyTankRewardTime > 1) ? GameMain.instance.FloatInHMS(userdata.m_SupplyTankRewardTime) : GameMain.instance.GetGameLanguageText("Arrived")) : GameMain.instance.GetGameLanguageText("Standby");
                        item.ChangeSupplyTankStar(userdata.m_SupplyTankRewardIndex);
                        item._ItemLevelText.font = GameMain.uiMain.ChangeFont();
                        m_SupplyTankItem = item;
                    }
                    else
                    {
                        // Level, discounted cost and damage are all value/index pairs from
                        // `UserData`; `GetCompanyStr` turns each pair into display text.
                        item._ItemLevelText.text = "Level" + userdata.currentBallLevel[i];
                        item.m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.BallDiscountCost(i), userdata.BallDiscountCostIndex(i));
                        item._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBallDamage[i], userdata.currentBallDamageIndex[i]);
                        // Ball 1 at level 1 shows the free mask. Its text is TapHere while the
                        // ball is not yet bought and TouchToUpgrade after.
                        if (i == 1)
                        {
                            if (userdata.currentBallLevel[i] == 1)
                            {
                                item._FreeMask.SetActive(true);
                                item._FreeText.text = GameMain.instance.GetGameLanguageText(userdata.unlockBall[i] ? "TapHere" : "TouchToUpgrade");
                            }
                        }
                        // `unlockBall[i]` true marks a ball not yet bought; `BallOnClick` spawns
                        // the ball and sets the flag to false. Unbought balls other than ball 1
                        // get `OpenWhatMask`, which the refresh closes once the ball before them
                        // is owned.
                        if (userdata.unlockBall[i])
                        {
                            if (i != 1)
                                item.OpenWhatMask();
                        }
                        else
                        {
                            // Owned balls show their level text and use the item's start colour
                            // for damage.
                            item._ItemLevelText.gameObject.SetActive(true);
                            item._ItemDamageText.color = item._StartColor;
                        }
                    }
                    ADDBallOnClick(item, i);
                    continue;
                //大球界面
                case 2:
                    item._ItemImage.sprite = GetBigBallSprite(i);
                    item._ItemNameText.text = GetBigBallName(i);
                    // The effect prefab is optional per index; items without a matching resource
                    // get no effect and `m_BigBallEffect` stays unset.
                    if (Resources.Load<GameObject>(RES_UIBIGBALLEFFECT_PATH + i) != null)
                    {
                        item.m_BigBallEffect = Instantiate(Resources.Load<GameObject>(RES_UIBIGBALLEFFECT_PATH + i), item._ItemImage.transform);
                    }
                    item._ItemLevelText.text = "Level" + userdata.currentBigBallLevel[i];
                    item._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallDamage[i], userdata.currentBigBallDamageIndex[i]);
                    // `unlockBigBall[i]` true means the big ball is gated by
                    // `BigBallBodyData[i].needlevel`. Example: needlevel 50 at player level 30
                    // shows "Lv50" in the disabled colour with the button off; at 50 or above it
                    // turns yellow and clicking opens the prestige tips in `BigBallOnClick`. Item
                    // 0 is never masked.
                    if (userdata.unlockBigBall[i])
                    {
                        if (i != 0)
                            item.OpenWhatMask();
                        if (userdata.level < GameResInfo.instance.BigBallBodyData[i].needlevel)
                        {
                            item.m_ItemButton.interactable = false;
                        }

                        item.m_ItemBut_Text.text = "Lv" + GameResInfo.instance.BigBallBodyData[i].needlevel;
                        item.m_ItemBut_LevelUpImage.sprite = _LockImage;
                        item.m_ItemBut_LevelUpImage.color = (userdata.level >= GameResInfo.instance.BigBallBodyData[i].needlevel) ? m_YellowColor : m_ButtonDisColor;
                        item.m_ItemBut_Text.color = (userdata.level >= GameResInfo.instance.BigBallBodyData[i].needlevel) ? m_YellowColor : m_ButtonDisColor;

                    }
                    else
                    {
                        // Available big balls show their discounted upgrade cost with the level-up
                        // sprite, in yellow and the item text colour.
                        item.m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.BigBallDiscountCost(i), userdata.BigBallDiscountCostIndex(i));
                        item.m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
                        item.m_ItemBut_LevelUpImage.color = m_YellowColor;
                        item.m_ItemBut_Text.color = item.m_TextColor;
                        item._ItemDamageText.color = item._StartColor;
                        item._ItemLevelText.gameObject.SetActive(true);
                    }
                    ADDBigBallOnClick(item, i);
                    continue;
                //商店
                case 3:
                    // Shop item 0 is the free video item; items 1 to 7 are paid packs described by
                    // `ShopInfo[i - 1]`.
                    item._ItemImage.sprite = GetShopSprite(i);
                    item._ItemNameText.text = GetShopItemName(i);
                    item.m_ExtraText.font = GameMain.uiMain.ChangeFont();
                    // Paid packs get the shop effect and an extra label showing half of the
                    // entry's multiple, the same figure `GetShopItemName` uses as the item name.
                    if (i > 0)
                    {
                        Instantiate(m_ShopEffect, item._ItemImage.transform);
                        item.m_Extra.SetActive(true);
                        item.m_ExtraText.text = GameMain.instance.GetGameLanguageText("EXtra") + " " + (GameResInfo.instance.ShopInfo[i - 1].multiple / 2);
                    }
                    // The free item uses the same grey/normal styling as the booster free-count
                    // code: with no count left it gets `m_FreerChangeImage` at 80×80 and y offset
                    // 5; otherwise `m_FreeDStartImage` at 65×80 and offset 0.
                    if (i < 1)
                    {
                        item._ItemDamageText.gameObject.SetActive(true);
                        item.m_ItemBut_LevelUpImage.color = (userdata.currentfreeCount <= 0) ? UnityEngine.Color.gray : item.m_TextColor;
                        item.m_ItemBut_LevelUpImage.sprite = (userdata.currentfreeCount <= 0) ? GameMain.uiMain.m_FreerChangeImage : GameMain.uiMain.m_FreeDStartImage;
                        item.m_ItemBut_LevelUpImage.rectTransform.sizeDelta = (userdata.currentfreeCount <= 0) ? new Vector2(80, 80) : new Vector2(65, 80);
                        item.m_ItemBut_LevelUpImage.rectTransform.anchoredPosition = new Vector2(-95, ((userdata.currentfreeCount <= 0) ? 5 : 0));
                        item._ItemDamageText.text = userdata.currentfreeCount + "";
                        item.m_ItemBut_Text.text = "观看";
                        m_FreeGameGoldItem = item;
                    }
                    else
                    {
                        // Paid packs show the entry's ready-made price text rather than a
                        // formatted number.
                        item.m_ItemBut_Text.text = GameResInfo.instance.ShopInfo[i - 1].pricetext;
                    }
                    ADDShopOnClick(item, i);
                    continue;
                // The settings row builds a single audio toggle: the name is always Mute, and the
                // icon and button text follow `userdata.audio`.
                case 4:
                    item._ItemImage.sprite = GetSettingSprite(i);
                    item._ItemNameText.text = GameMain.instance.GetGameLanguageText("Mute");
                    item._ItemImage.sprite = GetAudioSprite(userdata.audio);
                    item.m_ItemBut_Text.text = GameMain.instance.GetSwtichAuidoText(userdata.audio);
                    ADDSettingOnClick(item, i);
                    continue;
            }
        }
        // Only the ball row stays active after building; the other rows are deactivated here, and
        // their OnEnable refreshes them when they are shown.
        if (_ID == 1)
        {
            NewUpdateBallItemInfo();
            // Finds the highest ball index whose flag is false, i.e. the last owned ball; the item
            // after it becomes the free-unlock candidate. Example: flags false, false, false,
            // true… give index 2 and item 3. If no flag is false, index 0 selects item 1; if the
            // last ball is owned, nothing is assigned.
            int UnLockIndex = 0;
            for (int i = 0; i < userdata.unlockBall.Count; i++)
            {
                if (userdata.unlockBall[i] == false)
                {
                    UnLockIndex = i;
                }
            }
            if (UnLockIndex + 1 < userdata.unlockBall.Count)
            {
                GameMain.uiMain.m_FreeUnlockBallItem = m_ItemList[UnLockIndex + 1];
            }
        }
        else gameObject.SetActive(false);
        // Called after all items exist, because the offset is computed from the item count.
        ReSetContentPos();//把Content设置到中间
    }
    /// <summary>
    /// 设置Content的位置
    /// </summary>
    public void ReSetContentPos()
    {
        // Offset = (item count − visible width / `_ItemWidth`) / 2 × `_ItemWidth`. Example: 26
        // items and a body 1020 wide give (26 − 3) / 2 × 340 = 3910; 9 items give 1020.
        float value = (GetTypeCount() - (GameMain.uiMain._BottomPanelBody.rect.width / _ItemWidth)) / 2f * _ItemWidth;
        _Content.anchoredPosition = new Vector2(value, _Content.anchoredPosition.y);
    }

    #region Boosters界面
    /// <summary>
    /// 给Boosters界面的Item添加点击事件
    /// </summary>
    /// <param name="currentitem"></param>
    /// <param name="index"></param>
    private void ADDBoostersOnClick(UIBottomPanelItem currentitem, int index)
    {
        // Runs the row's click logic first, then plays the shared button sound.
        currentitem.m_ItemButton.onClick.AddListener(() =>
        {
            BoostersOnClick(index);
            GameMain.instance.PlayButtonAudio();

        });
    }
    /// <summary>
    /// Boosters点击
    /// </summary>
    /// <param name="index"></param>
    private void BoostersOnClick(int index)
    {
        // Booster clicks split three ways: 0 to 2 play a rewarded video, 3 to 5 buy a permanent
        // multiplier with `gameGold`, and 6 and above buy a fast-cash pack.
        if (index < 3)
        {
            if (index == 0)
            {
                // One design event is logged when the ad is requested; a second, tagged with the
                // player's level interval, is logged inside the reward callback.
                GameController.instance.GADesignEvent("click_buff_click_behave", -1);
                // The first and third callbacks passed to `NewShowVideoADS` carry the same reward
                // code, so either of those paths grants it; the middle argument is null. Each
                // reward callback ends by clearing `m_ADSPlaying`.
                UnityADSClass.m_Instance.NewShowVideoADS(() =>
                {
                    // Time is added to any remaining `AutoATKTime` rather than replacing it, so
                    // extending stacks the durations.
                    userdata.AutoATKTime += GameResInfo.instance.GainInfo[0].value;
                    GameMain.worldRoot.AutoTap(true);
                    GameController.instance.GADesignEvent("click_buff_click : " + GameMain.instance.GetLevelInterval(userdata.level), -1);
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                }, null, () =>
                {
                    userdata.AutoATKTime += GameResInfo.instance.GainInfo[0].value;
                    GameMain.worldRoot.AutoTap(true);
                    GameController.instance.GADesignEvent("click_buff_click : " + GameMain.instance.GetLevelInterval(userdata.level), -1);
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                });
            }
            else if (index == 1)
            {
                GameController.instance.GADesignEvent("click_buff_reward_behave", -1);
                UnityADSClass.m_Instance.NewShowVideoADS(() =>
                {
                    userdata.PowerDoubleTime += GameResInfo.instance.GainInfo[3].value;
                    // Power sets `temporaryMultiple` to 2 on top of extending `PowerDoubleTime`,
                    // then refreshes the multiplier panel so the change shows at once.
                    userdata.temporaryMultiple = 2;
                    GameMain.uiMain.UpdateMultiplePanel();
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                    GameController.instance.GADesignEvent("click_buff_reward : " + GameMain.instance.GetLevelInterval(userdata.level), -1);
                }, null, () =>
                {
                    userdata.PowerDoubleTime += GameResInfo.instance.GainInfo[3].value;
                    userdata.temporaryMultiple = 2;
                    GameMain.uiMain.UpdateMultiplePanel();
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                    GameController.instance.GADesignEvent("click_buff_reward : " + GameMain.instance.GetLevelInterval(userdata.level), -1);
                });
            }
            else if (index == 2)
            {
                GameController.instance.GADesignEvent("click_fastcash_behave", -1);
                UnityADSClass.m_Instance.NewShowVideoADS(() =>
                {
                    GameController.instance.GADesignEvent("click_fastcash : ADSType-2", -1);
                    // `m_InComeDelay` is set to 30 × 60 = 1800; `NewModeInitItem` formats this
                    // value with `FloatInHMS` and uses it to keep the button disabled.
                    userdata.m_InComeDelay = 30 * 60;
                    GameMain.worldRoot.StartGoldEffectOBJ(50, Vector2.zero, GameMain.uiMain._AssetsImage.transform.position, true, false);
                    // The reward is total ball damage × 2 × 7200 before normalising with
                    // `totalDamageIndex`. Example: damage 5 gives 72000.
                    float tempDamange = GameMain.worldRoot.StatisticsBallDamage() * 2 * 7200;
                    // AsForFloat carries as many tiers as needed and leaves the tier in
                    // MathfForIndex.
                    tempDamange = MathfExpand.AsForFloat(tempDamange, GameMain.worldRoot.totalDamageIndex);
                    int tempIndex = MathfExpand.MathfForIndex;

                    // Read the same way as the affordability checks in `BallOnClick`: when the
                    // pair (2, 2) covers the computed reward, the reward is raised to (2, 2),
                    // which acts as a minimum payout.
                    if (MathfExpand.Compare(2, 2, tempDamange, tempIndex))
                    {
                        tempDamange = 2;
                        tempIndex = 2;
                    }
                    // The animation receives the old gold pair before ADD changes it, so it runs
                    // from the previous balance to the previous balance plus the reward.
                    GameMain.uiMain.LerpChangeGold(userdata.gold, userdata.goldIndex, tempDamange, tempIndex, 3);
                    userdata.gold = MathfExpand.ADD(userdata.gold, userdata.goldIndex, tempDamange, tempIndex);
                    // `ADD` returns the value part and leaves the index in `MathfExpand.ADDIndex`,
                    // so the index must be read straight after the call.
                    userdata.goldIndex = MathfExpand.ADDIndex;
                    // More gold changes which upgrades are affordable, so the ball row, the big
                    // ball row and the top panel are all restyled.
                    GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
                    GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
                    GameMain.uiMain.UpdateTopPanelInfo();
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                }, null, () =>
                {
                    GameController.instance.GADesignEvent("click_fastcash : ADSType-2", -1);
                    userdata.m_InComeDelay = 30 * 60;
                    GameMain.worldRoot.StartGoldEffectOBJ(50, Vector2.zero, GameMain.uiMain._AssetsImage.transform.position, true, false);
                    float temp = GameMain.worldRoot.StatisticsBallDamage() * 2 * 7200;
                    temp = MathfExpand.AsForFloat(temp, GameMain.worldRoot.totalDamageIndex);
                    int tempIndex = MathfExpand.MathfForIndex;
                    GameMain.uiMain.LerpChangeGold(userdata.gold, userdata.goldIndex, temp, tempIndex, 3);
                    userdata.gold = MathfExpand.ADD(userdata.gold, userdata.goldIndex, temp, tempIndex);
                    userdata.goldIndex = MathfExpand.ADDIndex;
                    GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
                    GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
                    GameMain.uiMain.UpdateTopPanelInfo();
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                });
            }
            else if (index == 3)//免费钻石
            {
                GameController.instance.GADesignEvent("click_free_diamond_behave", -1);
                UnityADSClass.m_Instance.NewShowVideoADS(() =>
                {
                    // The lerp data is saved before `gameGold` is raised, so its start and end are
                    // the old amount and the old amount plus 10.
                    GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + 10, 10);
                    GameMain.uiMain._CollectMask.OpenPanel(2);
                    UserData.instance.currentfreeCount -= 1;
                    // Each free claim uses one count and resets `freeRefreshTime` to 3600 × 12 =
                    // 43200.
                    UserData.instance.freeRefreshTime = 3600 * 12;
                    UserData.instance.gameGold = UserData.instance.gameGold + 10;
                    if (UserData.instance.currentfreeCount > 0)
                    {
                        GameMain.uiMain.GetBoostersPanel().FreeDiamondOpen();
                    }
                    else
                    {
                        GameMain.uiMain.GetBoostersPanel().FreeDiamondClose();
                    }
                    // The free item stays clickable only while claims remain and a video ad is
                    // ready; with no claims left it is disabled whatever the ad state.
                    GameMain.uiMain.GetBoostersPanel().m_FreeGameGoldItem.m_ItemButton.interactable = UserData.instance.currentfreeCount > 0 ? UnityADSClass.m_Instance.m_HasVideoADS : false;
                    GameController.instance.GADesignEvent("click_free_diamond : " + GameMain.instance.GetLevelInterval(UserData.instance.level), -1);
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                }, null, () =>
                {
                    GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + 10, 10);
                    GameMain.uiMain._CollectMask.OpenPanel(2);
                    UserData.instance.currentfreeCount -= 1;
                    UserData.instance.freeRefreshTime = 3600 * 12;
                    UserData.instance.gameGold = UserData.instance.gameGold + 10;
                    if (UserData.instance.currentfreeCount > 0)
                    {
                        GameMain.uiMain.GetBoostersPanel().FreeDiamondOpen();
                    }
                    else
                    {
                        GameMain.uiMain.GetBoostersPanel().FreeDiamondClose();
                    }
                    GameMain.uiMain.GetBoostersPanel().m_FreeGameGoldItem.m_ItemButton.interactable = UserData.instance.currentfreeCount > 0 ? UnityADSClass.m_Instance.m_HasVideoADS : false;
                    GameController.instance.GADesignEvent("click_free_diamond : " + GameMain.instance.GetLevelInterval(UserData.instance.level), -1);
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                });
            }
        }
        else if (index > 2 && index < 6)
        {
            // Multipliers need `gameGold` of at least the entry price. On purchase the price is
            // taken, the entry's multiple is added to `currentMultiple` and the save is written at
            // once.
            if (userdata.gameGold >= GameResInfo.instance.ShopInfo[index + 4].price)
            {
                ///升级
                userdata.gameGold -= GameResInfo.instance.ShopInfo[index + 4].price;
                userdata.currentMultiple += GameResInfo.instance.ShopInfo[index + 4].multiple;
                userdata.SaveAsync();
                GameController.instance.GADesignEvent("buy_ATKx" + GameResInfo.instance.ShopInfo[index + 4].multiple + ":" + userdata.currentMultiple, -1);
            }
            // Both panels are refreshed whether or not the purchase happened, so a failed click
            // still redraws the current values.
            GameMain.uiMain.UpdateGameGold();
            GameMain.uiMain.UpdateMultiplePanel();
        }
        else
        {
            if (userdata.gameGold >= GameResInfo.instance.ShopInfo[index + 4].price)
            {
                // Fast-cash packs are refused while total ball damage is zero, since the payout
                // scales with it; no `gameGold` is taken in that case.
                if (GameMain.worldRoot.StatisticsBallDamage() > 0)
                {
                    userdata.gameGold -= GameResInfo.instance.ShopInfo[index + 4].price;
                    // Packs 6, 7 and 8 map to `m_ShopIndex` 1, 2 and 3.
                    GameMain.uiMain._CollectMask.m_ShopIndex = index - 5;
                    // Payout = damage × 2 × the entry's multiple. Example: damage 5 and multiple
                    // 100 give 1000 before normalising.
                    float temp = GameMain.worldRoot.StatisticsBallDamage() * 2 * (GameResInfo.instance.ShopInfo[index + 4].multiple);
                    temp = MathfExpand.AsForFloat(temp, GameMain.worldRoot.totalDamageIndex);
                    // The normalised index is written back to `worldRoot.totalDamageIndex` and
                    // then read from there into `m_ShopGoldIndex`.
                    GameMain.worldRoot.totalDamageIndex = MathfExpand.MathfForIndex;
                    GameMain.uiMain._CollectMask.m_ShopGold = temp;
                    GameMain.uiMain._CollectMask.m_ShopGoldIndex = GameMain.worldRoot.totalDamageIndex;
                    // Gold is not added here; the amount is handed to `_CollectMask` through
                    // `m_ShopGold` and `m_ShopGoldIndex`, and the mask is opened.
                    GameMain.uiMain.SwitchCollectMask(true, true);

                    GameController.instance.GADesignEvent("buy_fastcash" + GameResInfo.instance.ShopInfo[index + 4].content, -1);
                }
            }
            GameMain.uiMain.UpdateGameGold();
        }

    }
    #endregion

    /// <summary>
    /// 获取Item类型总个数
    /// </summary>
    /// <returns></returns>
    private int GetTypeCount()
    {
        // Item counts per row. These bound `NewModeInitItem`, `GetNextIndex` and
        // `UpdateGameLanguage`, so the matching `UserData` and `GameResInfo` arrays must hold at
        // least this many entries.
        switch (_ID)
        {
            //Booster界面
            case 0:
                return 9;
            //火箭球
            case 1:
                return 26;
            //大球界面
            case 2:
                return 5;
            //商店
            case 3:
                return 8;
            case 4:
                return 1;
        }
        return 0;
    }

    #region 火箭球

    /// <summary>
    /// 獲取下一個序號
    /// </summary>
    /// <param name="currentindex"></param>
    public int GetNextIndex(int currentindex)
    {
        // Returns the next index, clamped to the last item: in the 26-item ball row, 24 gives 25
        // and 25 gives 25.
        return (currentindex + 1) < GetTypeCount() ? currentindex + 1 : GetTypeCount() - 1;
    }

    /// <summary>
    /// 检查供应坦克是否解锁
    /// </summary>
    public void ChekSupplyUnLock()
    {
        // Undoes the level-20 lock look set in `NewModeInitItem`: hides the lock image, centres
        // the text, picks CHECK or Collect and re-enables the button.
        m_SupplyTankItem.m_ItemBut_LevelUpImage.gameObject.SetActive(false);
        m_SupplyTankItem.m_ItemBut_Text.rectTransform.anchoredPosition = new Vector2(0, m_SupplyTankItem.m_ItemBut_Text.rectTransform.anchoredPosition.y);
        m_SupplyTankItem.m_ItemBut_Text.text = (userdata.m_SupplyTankRewardIndex != 0) ? ((userdata.m_SupplyTankRewardTime > 1) ? GameMain.instance.GetGameLanguageText("CHECK") : GameMain.instance.GetGameLanguageText("Collect")) : GameMain.instance.GetGameLanguageText("CHECK");
        m_SupplyTankItem.m_ItemBut_Text.color = m_SupplyTankItem.m_TextColor;
        m_SupplyTankItem.m_ItemButton.interactable = true;

    }
    /// <summary>
    /// 给Ball界面的Item添加点击事件
    /// </summary>
    /// <param name="currentitem"></param>
    /// <param name="index"></param>
    private void ADDBallOnClick(UIBottomPanelItem currentitem, int index)
    {
        currentitem.m_ItemButton.onClick.AddListener(() =>
        {
            BallOnClick(index);
            GameMain.instance.PlayButtonAudio();
        });
    }
    /// <summary>
    /// Ball点击
    /// </summary>
    /// <param name="index"></param>
    public void BallOnClick(int index)
    {
        //供应管辖
        if (index == 0)
        {
            // The supply tank opens its own panel and returns at once, skipping purchase, the
            // free-offer check and the refresh.
            GameMain.uiMain.m_UISupplyTank.Open();
            return;
        }
        // A purchase happens only when the gold pair covers the discounted cost pair; the cost is
        // computed again from `UserData` on every call.
        if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.BallDiscountCost(index), userdata.BallDiscountCostIndex(index)))
        {
            userdata.gold = MathfExpand.SUB(userdata.gold, userdata.goldIndex, userdata.BallDiscountCost(index), userdata.BallDiscountCostIndex(index));
            userdata.gold = MathfExpand.CheckNum(userdata.gold, userdata.goldIndex);
            // `goldIndex` is taken from `MathfSUBIndex`, which `SUB` leaves behind, so it must be
            // read after the subtraction and before any other `MathfExpand` subtraction.
            userdata.goldIndex = MathfExpand.MathfSUBIndex;
            // A flag of true means the ball is bought for the first time: a `BallBody` is spawned,
            // its base stats are copied into `UserData`, and the item switches to level-up
            // styling.
            if (userdata.unlockBall[index])
            {
                // The new body starts at the world origin under `_BallList`, takes speed, damage
                // and cost from `BallBodyData[index]`, and replaces the entry at the same index in
                // `_CurrentBallList`.
                BallBody temp = Instantiate(GameMain.instance._BallBody, Vector3.zero, Quaternion.identity);
                temp.transform.parent = GameMain.worldRoot._BallList.transform;
                temp._Sprite.sprite = GetBallSprite(index);
                temp._BallID = index;

                temp._Force = GameResInfo.instance.BallBodyData[index].speed;
                temp._Damage = GameResInfo.instance.BallBodyData[index].damage;
                temp._DamageIndex = GameResInfo.instance.BallBodyData[index].damageindex;
                temp._Cost = GameResInfo.instance.BallBodyData[index].cost;
                temp._CostIndex = GameResInfo.instance.BallBodyData[index].costindex;
                temp.UpdateBallInfo();
                GameMain.worldRoot._CurrentBallList[index] = temp;
                userdata.currentBallDamage[index] = temp._Damage;
                userdata.currentBallDamageIndex[index] = temp._DamageIndex;
                userdata.currentBallCost[index] = temp._Cost;
                userdata.currentBallCostIndex[index] = temp._CostIndex;
                // Clearing the flag marks the ball as owned; from here on, clicks on this item
                // take the level-up branch.
                userdata.unlockBall[index] = false;
                m_ItemList[index].m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
                m_ItemList[index].m_ItemBut_LevelUpImage.color = m_YellowColor;
                m_ItemList[index].m_ItemBut_Text.color = Color.white;
                m_ItemList[index]._ItemLevelText.gameObject.SetActive(true);
                m_ItemList[index]._ItemLevelText.text = "Level" + userdata.currentBallLevel[index];
                m_ItemList[index]._ItemDamageText.color = m_ItemList[index]._StartColor;
                m_ItemList[index]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBallDamage[index], userdata.currentBallDamageIndex[index]);
                m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.BallDiscountCost(index), userdata.BallDiscountCostIndex(index));
                // After a prestige, scans all owned balls from index 1; the last one found wins,
                // so the free-unlock candidate ends as the item after the highest owned ball, or
                // null when that ball is the last.
                if (userdata.GetPrestigeCount() > 0)
                {
                    for (int i = 1; i < userdata.unlockBall.Count; i++)
                    {
                        if (userdata.unlockBall[i] == false)
                        {
                            if (i + 1 < userdata.unlockBall.Count)
                            {
                                GameMain.uiMain.m_FreeUnlockBallItem = m_ItemList[i + 1];
                            }
                            else
                            {
                                GameMain.uiMain.m_FreeUnlockBallItem = null;
                            }
                        }
                    }
                }
                if (index == 1)
                {
                    if (userdata.currentBallLevel[index] == 1)
                    {
                        m_ItemList[index]._FreeText.text = GameMain.instance.GetGameLanguageText("TouchToUpgrade");
                    }
                }
                // The save is written after a first purchase.
                userdata.SaveAsync();
            }
            else
            {
                // Owned balls level up instead; the world root applies the level and the texts are
                // refreshed from `UserData`.
                NewBallItemLevelUp(index);
            }
        }

        // Offers a free "+5 levels" button when the ball is owned, the next level is no longer
        // affordable and `BallADSFreeLevelUp` allows it. The check runs even if this click bought
        // nothing. Only one ball item holds the offer: the previous `m_BallFreeItem` is cleared
        // before this one is stored.
        if (index != 0 && !MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.BallDiscountCost(index), userdata.BallDiscountCostIndex(index)) && !userdata.unlockBall[index] && GameMain.instance.BallADSFreeLevelUp())
        {
            m_ItemList[index]._FreeButton.gameObject.SetActive(true);
            m_ItemList[index]._FreeButton_Text.text = "  Lv +5";
            m_ItemList[index]._IsFree = true;
            GameMain.instance.m_BallADSFreeLevelUp = false;
            GameMain.instance.m_OneMinAction.Start();
            if (GameMain.uiMain.m_BallFreeItem != null)
            {
                GameMain.uiMain.m_BallFreeItem._IsFree = false;
                GameMain.uiMain.m_BallFreeItem._FreeButton.gameObject.SetActive(false);
            }
            GameMain.uiMain.m_BallFreeItem = m_ItemList[index];
            GameController.instance.GADesignEvent("adlvup_appear", -1);
        }
        // Every click ends with a full restyle, since the new gold balance changes affordability
        // for all balls.
        NewUpdateBallItemInfo();
        GameMain.uiMain.UpdateTopPanelInfo();
    }

    /// <summary>
    /// 等级提升
    /// </summary>
    /// <param name="index"></param>
    public void NewBallItemLevelUp(int index)
    {
        // `BallLevelUp` updates the level, damage and cost in `UserData`; the texts below read
        // those values after it returns.
        GameMain.worldRoot.BallLevelUp(index);
        m_ItemList[index]._ItemLevelText.text = "Level" + userdata.currentBallLevel[index];
        m_ItemList[index]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBallDamage[index], userdata.currentBallDamageIndex[index]);
        m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.BallDiscountCost(index), userdata.BallDiscountCostIndex(index));
        // Ball 1 keeps its free mask only while at level 1; any higher level hides it.
        if (index == 1)
        {
            if (userdata.currentBallLevel[index] == 1)
            {
                m_ItemList[index]._FreeMask.SetActive(true);
                m_ItemList[index]._FreeText.text = GameMain.instance.GetGameLanguageText("TouchToUpgrade");
            }
            else m_ItemList[index]._FreeMask.SetActive(false);
        }
    }
    /// <summary>
    /// 更新火箭球的UI信息
    /// </summary>
    public void NewUpdateBallItemInfo()
    {

        // Starts at 1 to skip the supply tank, which keeps the styling set in `NewModeInitItem`
        // and `ChekSupplyUnLock`.
        for (int i = 1; i < m_ItemList.Count; i++)
        {
            if (i == 1)
            {
                m_ItemList[i]._FreeText.text = GameMain.instance.GetGameLanguageText(userdata.unlockBall[i] ? "TapHere" : "TouchToUpgrade");
                m_ItemList[i]._FreeText.font = GameMain.uiMain.ChangeFont();
            }

            if (!userdata.unlockBall[i])
            {
                // An owned ball reveals the item after it. `GetNextIndex` clamps, so the last ball
                // closes its own mask.
                m_ItemList[GetNextIndex(i)].CloseWhatMask();
            }
            // Affordable items use the red style while not yet bought (with the unlock sprite) and
            // the green style once owned (with the level-up sprite); both are enabled.
            if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.BallDiscountCost(i), userdata.BallDiscountCostIndex(i)))
            {
                if (userdata.unlockBall[i])
                {
                    m_ItemList[i].ChangeInRedButton();
                }
                else
                {
                    m_ItemList[i].ChangeInGreenButton();
                }
                // `interactable` is written only when it differs from the wanted value.
                if (m_ItemList[i].m_ItemButton.interactable == false)
                {
                    m_ItemList[i].m_ItemButton.interactable = true;
                }
                m_ItemList[i].m_ItemBut_LevelUpImage.sprite = userdata.unlockBall[i] ? _UnLockImage : _LevelUpImage;
                m_ItemList[i].m_ItemBut_LevelUpImage.color = m_YellowColor;
                m_ItemList[i].m_ItemBut_Text.color = m_ItemList[i].m_TextColor;
            }
            else
            {
                if (m_ItemList[i].m_ItemButton.interactable == true)
                {
                    m_ItemList[i].m_ItemButton.interactable = false;
                }
                // Unaffordable items are disabled and greyed: owned balls keep the level-up
                // sprite, unbought ones show the lock.
                m_ItemList[i].m_ItemBut_LevelUpImage.sprite = !userdata.unlockBall[i] ? _LevelUpImage : _LockImage;
                m_ItemList[i].m_ItemBut_LevelUpImage.color = m_ButtonDisColor;
                m_ItemList[i].m_ItemBut_Text.color = m_ButtonDisColor;
            }
            // Level text is visible only for owned balls, and unbought balls take the level text
            // colour for their damage line.
            m_ItemList[i]._ItemLevelText.gameObject.SetActive(!userdata.unlockBall[i]);
            m_ItemList[i]._ItemDamageText.color = userdata.unlockBall[i] ? m_ItemList[i]._ItemLevelText.color : m_ItemList[i]._StartColor;
            m_ItemList[i]._ItemLevelText.text = "Level" + userdata.currentBallLevel[i];
            m_ItemList[i]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBallDamage[i], userdata.currentBallDamageIndex[i]);
            m_ItemList[i].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.BallDiscountCost(i), userdata.BallDiscountCostIndex(i));
        }
    }
    #endregion

    #region 大球界面
    /// <summary>
    /// 给大球界面的Item添加点击事件
    /// </summary>
    /// <param name="currentitem"></param>
    /// <param name="index"></param>
    private void ADDBigBallOnClick(UIBottomPanelItem currentitem, int index)
    {
        currentitem.m_ItemButton.onClick.AddListener(() =>
        {
            BigBallOnClick(index);
            GameMain.instance.PlayButtonAudio();
        });
    }
    /// <summary>
    /// 大球界面的Item点击事件
    /// </summary>
    /// <param name="index"></param>
    private void BigBallOnClick(int index)
    {
        // A gated big ball whose level requirement is met opens the prestige tips panel for this
        // index instead of being bought.
        if (userdata.level >= GameResInfo.instance.BigBallBodyData[index].needlevel && userdata.unlockBigBall[index])
        {

            GameMain.uiMain._PerstigeTipsPanel.m_Index = index;
            GameMain.uiMain.SwitchPerstigeTipsPanel(true);
            // The shared tips hint is closed on the first opening only; `m_PrestigeTipsIndex`
            // counts the openings, and the red dot is hidden every time.
            if (userdata.m_PrestigeTipsIndex == 0)
            {
                GameMain.uiMain.m_Tips.CloseTips();
            }
            userdata.m_PrestigeTipsIndex += 1;
            GameMain.uiMain.m_PrestigeTipsRed.SetActive(false);
        }

        // Available big balls are levelled with gold in the same way as balls, using the big ball
        // discount cost pair.
        if (!userdata.unlockBigBall[index])
        {
            if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.BigBallDiscountCost(index), userdata.BigBallDiscountCostIndex(index)))
            {
                userdata.gold = MathfExpand.SUB(userdata.gold, userdata.goldIndex, userdata.BigBallDiscountCost(index), userdata.BigBallDiscountCostIndex(index));
                userdata.gold = MathfExpand.CheckNum(userdata.gold, userdata.goldIndex);
                userdata.goldIndex = MathfExpand.MathfSUBIndex;
                NewBigBallItemLevelUp(index);
            }
            // Same single free-offer rule as the ball row, but tracked in `m_BigBallFreeItem` and
            // worth +1 level.
            if (!MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.BigBallDiscountCost(index), userdata.BigBallDiscountCostIndex(index)) && !userdata.unlockBigBall[index] && GameMain.instance.BallADSFreeLevelUp())
            {
                m_ItemList[index]._FreeButton.gameObject.SetActive(true);
                m_ItemList[index]._FreeButton_Text.text = "  Lv +1";
                m_ItemList[index]._IsFree = true;
                GameMain.instance.m_BallADSFreeLevelUp = false;
                GameMain.instance.m_OneMinAction.Start();
                if (GameMain.uiMain.m_BigBallFreeItem != null)
                {
                    GameMain.uiMain.m_BigBallFreeItem._IsFree = false;
                    GameMain.uiMain.m_BigBallFreeItem._FreeButton.gameObject.SetActive(false);
                }
                GameMain.uiMain.m_BigBallFreeItem = m_ItemList[index];
                GameController.instance.GADesignEvent("adlvup_appear", -1);
            }
        }

        // Restyles all big balls, the top panel and the prestige tips state after every click.
        NewUpdateBigBallItemInfo();
        GameMain.uiMain.UpdateTopPanelInfo();
        GameMain.uiMain.CheckmPrestigeTips();
    }
    /// <summary>
    /// 大球等级升级
    /// </summary>
    /// <param name="index"></param>
    public void NewBigBallItemLevelUp(int index)
    {
        // `BigBallLevelUp` changes `UserData` first; the texts are then filled from the updated
        // level, damage and discount cost.
        GameMain.worldRoot.BigBallLevelUp(index);
        m_ItemList[index]._ItemLevelText.text = "Level" + userdata.currentBigBallLevel[index];
        m_ItemList[index]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallDamage[index], userdata.currentBigBallDamageIndex[index]);
        m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.BigBallDiscountCost(index), userdata.BigBallDiscountCostIndex(index));
    }

    /// <summary>
    /// 更新大球的UI信息
    /// </summary>
    public void NewUpdateBigBallItemInfo()
    {
        // Starts at 0 because the big ball row has no supply tank slot.
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (!userdata.unlockBigBall[i])
            {
                // An available big ball reveals the item after it and uses the green level-up
                // style.
                m_ItemList[GetNextIndex(i)].CloseWhatMask();
                m_ItemList[i].ChangeInGreenButton();
                m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
                // The cost pair comes first here, so true means the cost covers the gold, and the
                // button is disabled.
                if (MathfExpand.Compare(userdata.BigBallDiscountCost(i), userdata.BigBallDiscountCostIndex(i), userdata.gold, userdata.goldIndex))
                {
                    m_ItemList[i].m_ItemButton.interactable = false;
                    m_ItemList[i].m_ItemBut_LevelUpImage.color = m_ButtonDisColor;
                    m_ItemList[i].m_ItemBut_Text.color = m_ButtonDisColor;
                }
                else
                {
                    m_ItemList[i].m_ItemButton.interactable = true;
                    m_ItemList[i].m_ItemBut_LevelUpImage.color = m_YellowColor;
                    m_ItemList[i].m_ItemBut_Text.color = Color.white;
                }
            }
            else
            {
                // Gated big balls turn red and clickable with the unlock sprite once the player
                // level reaches `needlevel`; below it they show the lock and stay disabled.
                if (userdata.level >= GameResInfo.instance.BigBallBodyData[i].needlevel)
                {
                    m_ItemList[i].ChangeInRedButton();
                    m_ItemList[i].m_ItemButton.interactable = true;
                    m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _UnLockImage;
                    m_ItemList[i].m_ItemBut_LevelUpImage.color = m_YellowColor;
                    m_ItemList[i].m_ItemBut_Text.color = Color.white;
                }
                else
                {
                    m_ItemList[i].m_ItemButton.interactable = false;
                    m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _LockImage;
                    m_ItemList[i].m_ItemBut_LevelUpImage.color = m_ButtonDisColor;
                    m_ItemList[i].m_ItemBut_Text.color = m_ButtonDisColor;
                }

            }
        }

    }
    #endregion

    #region 商店界面

    /// <summary>
    /// 给商店界面的Item添加点击事件
    /// </summary>
    /// <param name="currentitem"></param>
    /// <param name="index"></param>
    private void ADDShopOnClick(UIBottomPanelItem currentitem, int index)
    {
        // The item itself is passed along with its index, so the handler can update this button
        // directly.
        currentitem.m_ItemButton.onClick.AddListener(() =>
        {
            ShopOnClick(currentitem, index);
            GameMain.instance.PlayButtonAudio();
        });
    }
    /// <summary>
    /// 商店界面的Item点击事件
    /// </summary>
    /// <param name="item"></param>
    /// <param name="index"></param>
    private void ShopOnClick(UIBottomPanelItem item, int index)
    {
        // Only the free item reacts; clicks on paid packs do nothing in this handler.
        if (index < 1)//免费钻石
        {
            // A claim needs at least one free count left; the reward then follows the same path as
            // the booster free-count code.
            if (index == 0 && userdata.currentfreeCount > 0)
            {
                GameController.instance.GADesignEvent("click_free_diamond_behave", -1);
                UnityADSClass.m_Instance.NewShowVideoADS(() =>
                {
                    GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + 10, 10);
                    GameMain.uiMain._CollectMask.OpenPanel(2);
                    UserData.instance.currentfreeCount -= 1;
                    UserData.instance.freeRefreshTime = 3600 * 12;
                    UserData.instance.gameGold = UserData.instance.gameGold + 10;
                    if (UserData.instance.currentfreeCount > 0)
                    {
                        GameMain.uiMain.GetBoostersPanel().FreeDiamondOpen();
                    }
                    else
                    {
                        GameMain.uiMain.GetBoostersPanel().FreeDiamondClose();
                    }
                    // Updates the clicked shop item, not the booster row's free-count item.
                    item.m_ItemButton.interactable = UserData.instance.currentfreeCount > 0 ? UnityADSClass.m_Instance.m_HasVideoADS : false;
                    GameController.instance.GADesignEvent("click_free_diamond : " + GameMain.instance.GetLevelInterval(UserData.instance.level), -1);
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                }, null, () =>
                {
                    GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + 10, 10);
                    GameMain.uiMain._CollectMask.OpenPanel(2);
                    UserData.instance.currentfreeCount -= 1;
                    UserData.instance.freeRefreshTime = 3600 * 12;
                    UserData.instance.gameGold = UserData.instance.gameGold + 10;
                    if (UserData.instance.currentfreeCount > 0)
                    {
                        GameMain.uiMain.GetBoostersPanel().FreeDiamondOpen();
                    }
                    else
                    {
                        GameMain.uiMain.GetBoostersPanel().FreeDiamondClose();
                    }
                    item.m_ItemButton.interactable = UserData.instance.currentfreeCount > 0 ? UnityADSClass.m_Instance.m_HasVideoADS : false;
                    GameController.instance.GADesignEvent("click_free_diamond : " + GameMain.instance.GetLevelInterval(UserData.instance.level), -1);
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                });
            }
        }
    }
    #endregion

    #region 设置界面
    /// <summary>
    /// 给Settings界面的Item添加点击事件
    /// </summary>
    /// <param name="currentitem"></param>
    /// <param name="index"></param>
    private void ADDSettingOnClick(UIBottomPanelItem currentitem, int index)
    {
        // The settings item is wired like the other rows: the toggle runs first, then the button
        // sound.
        currentitem.m_ItemButton.onClick.AddListener(() =>
        {
            SettingOnClick(index);
            GameMain.instance.PlayButtonAudio();
        });
    }
    /// <summary>
    /// 设置界面的Item点击
    /// </summary>
    /// <param name="index"></param>
    private void SettingOnClick(int index)
    {
        // The index picks which item's text and icon to update; the flag itself is toggled
        // regardless of the index.
        userdata.audio = !userdata.audio;
        m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetSwtichAuidoText(userdata.audio);
        m_ItemList[index]._ItemImage.sprite = GetAudioSprite(userdata.audio);
        if (!userdata.audio)
        {
            // Background music stops when sound is turned off and plays again when it is turned
            // on; `audioSourceBGM` is not touched elsewhere in this class.
            GameController.instance.audioSourceBGM.Stop();
        }
        else
        {
            GameController.instance.audioSourceBGM.Play();
        }
    }
    #endregion

    /// <summary>
    /// 免费钻石
    /// </summary>
    public void FreeDiamondOpen()
    {
    }

    /// <summary>
    /// 免费钻石
    /// </summary>
    public void FreeDiamondClose()
    {
    }

    /// <summary>
    /// 语言设置界面
    /// </summary>
    /// <param name="change"></param>
    private void DropdownValueChanged(Dropdown change, UIBottomPanelItem changeItem)
    {
        userdata.currentGameLanguage = change.value;
        GameMain.instance._CurrentGameLanguage = (GameLanguage)change.value;
        changeItem._ItemImage.sprite = GetLanguageSprite(change.value);
        GameMain.uiMain.UpdateGameLanguage();
    }

    /// <summary>
    /// 更新游戏语言
    /// </summary>
    public void UpdateGameLanguage()
    {
        // Needs `m_ItemList` to be filled, i.e. Start has run; the loop count comes from
        // `GetTypeCount`, not from the list.
        for (int i = 0; i < GetTypeCount(); i++)
        {
            // Fonts are reassigned on every item, including `m_ExtraText`, so every item prefab
            // must have that text assigned.
            m_ItemList[i]._ItemNameText.font = GameMain.uiMain.ChangeFont();
            m_ItemList[i].m_ItemBut_Text.font = GameMain.uiMain.ChangeFont();
            m_ItemList[i]._ItemDamageText.font = GameMain.uiMain.ChangeFont();
            m_ItemList[i].m_ExtraText.font = GameMain.uiMain.ChangeFont();
            switch (_ID)
            {
                //Booster界面
                case 0:

                    // Booster names and the Permanent caption are translated again. Item 2's text
                    // is left as set, since its cooldown display is handled outside this method.
                    m_ItemList[i]._ItemNameText.text = GetBoostersName(i);
                    if (i < 3)
                    {
                        // Auto attack and power boost switch to Extend while they run; GameMain shows
                        // the fast-cash cooldown again on the next frame.
                        m_ItemList[i].m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText((i == 0 ? userdata.AutoATKTime : i == 1 ? userdata.PowerDoubleTime : 0) > 0 ? "Extend" : "Boost");
                    }
                    if (i > 2 && i < 6)
                    {
                        m_ItemList[i]._ItemDamageText.text = GameMain.instance.GetGameLanguageText("Permanent");
                    }
                    continue;
                //火箭球
                case 1:
                    // The supply tank's status text has its own font, so it is updated separately
                    // from the name.
                    if (i == 0)
                    {
                        m_ItemList[i]._ItemLevelText.font = GameMain.uiMain.ChangeFont();
                    }
                    m_ItemList[i]._ItemNameText.text = GetBallName(i);
                    continue;
                //大球界面
                case 2:
                    m_ItemList[i]._ItemNameText.text = GetBigBallName(i);
                    continue;
                //商店
                case 3:
                    // Shop names and extra labels are rebuilt from `ShopInfo` with the same
                    // halving used when they were created.
                    m_ItemList[i]._ItemNameText.text = GetShopItemName(i);
                    if (i > 0)
                    {
                        m_ItemList[i].m_ExtraText.text = GameMain.instance.GetGameLanguageText("EXtra") + " " + (GameResInfo.instance.ShopInfo[i - 1].multiple / 2);
                    }
                    continue;
                case 4:
                    //语言
                    if (i == 0)
                    {
                        m_ItemList[i]._ItemNameText.text = GameMain.instance.GetGameLanguageText("Language");
                    }
                    //音乐
                    else if (i == 1)
                    {
                        m_ItemList[i]._ItemNameText.text = GameMain.instance.GetGameLanguageText("Mute");
                        m_ItemList[i].m_ItemBut_Text.text = GameMain.instance.GetSwtichAuidoText(userdata.audio);
                    }
                    //隐私协议
                    else if (i == 2)
                    {
                        m_ItemList[i]._ItemNameText.text = GameMain.instance.GetGameLanguageText("Privacy");
                        m_ItemList[i].m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText("Check");
                    }
                    continue;
            }
        }
    }

    /// <summary>
    /// 专精大球
    /// </summary>
    public void UpdatePrestigeItemComponent(int index)
    {
        // Restyles one big ball as upgradable after prestige, using the stored
        // `currentBigBallCost` pair rather than the discounted cost, for both the affordability
        // check and the price text.
        m_ItemList[index].m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
        if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index]))
        {
            m_ItemList[index].m_ItemBut_LevelUpImage.color = m_YellowColor;
            m_ItemList[index].m_ItemBut_Text.color = Color.white;
        }
        else
        {
            m_ItemList[index].m_ItemBut_LevelUpImage.color = m_ButtonDisColor;
            m_ItemList[index].m_ItemBut_Text.color = m_ButtonDisColor;
        }
        // Level text becomes visible, and damage returns to the item's start colour, matching an
        // available big ball.
        m_ItemList[index]._ItemLevelText.gameObject.SetActive(true);

        m_ItemList[index]._ItemLevelText.text = "Level" + userdata.currentBigBallLevel[index];
        m_ItemList[index]._ItemDamageText.color = m_ItemList[index]._StartColor;
        m_ItemList[index]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallDamage[index], userdata.currentBigBallDamageIndex[index]);
        m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index]);

    }
    /// <summary>
    /// 新游戏
    /// </summary>
    public void CreateNewGame()
    {
        // `UserData` is reset first, then the world, so the UI code below reads the new game's
        // values.
        userdata.CreateNewGame();
        GameMain.worldRoot.CreateNewGame();
        // Any pending free-unlock, free ball level-up or free big ball level-up offer is hidden
        // and its reference cleared, so no offer carries over into the new game.
        if (GameMain.uiMain.m_FreeUnlockBallItem != null)
        {
            GameMain.uiMain.m_FreeUnlockBallItem.OpenFreeUnlockButton(false);
            GameMain.uiMain.m_FreeUnlockBallItem = null;
        }
        if (GameMain.uiMain.m_BallFreeItem != null)
        {
            GameMain.uiMain.m_BallFreeItem._IsFree = false;
            GameMain.uiMain.m_BallFreeItem._FreeButton.gameObject.SetActive(false);
            GameMain.uiMain.m_BallFreeItem._FreeMask.SetActive(false);
        }
        GameMain.uiMain.m_BallFreeItem = null;
        if (GameMain.uiMain.m_BigBallFreeItem != null)
        {
            GameMain.uiMain.m_BigBallFreeItem._IsFree = false;
            GameMain.uiMain.m_BigBallFreeItem._FreeButton.gameObject.SetActive(false);
            GameMain.uiMain.m_BigBallFreeItem._FreeMask.SetActive(false);
        }
        GameMain.uiMain.m_BigBallFreeItem = null;
        GameMain.uiMain.UpdateTopPanelInfo();

        // The ball row is refreshed before ball 1's free mask is forced on with the literal "Tap
        // Here", so the refresh cannot override that text; the big ball row is refreshed last.
        GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
        GameMain.uiMain.GetBallPanel().m_ItemList[1]._FreeMask.SetActive(true);
        GameMain.uiMain.GetBallPanel().m_ItemList[1]._FreeText.text = "Tap Here";
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
    }
}
