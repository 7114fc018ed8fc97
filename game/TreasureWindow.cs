/*
 * Runs a chest-opening screen paid with keys, and spends golden keys ("g_keys") before ordinary
 * ones. Awake fills two shuffle bags from the two reward lists, and a bag's Get result is used as
 * an index into its list. OnClick switches between OpenChest and CloseChest, guarded by the open
 * flag and by the other animation still playing. Opening spends one key, picks and rolls a reward,
 * applies and saves it, and shows it halfway through the animation. Closing hides it and either
 * waits for another tap or moves to the score panel when no keys remain; Cash turns the remaining
 * ordinary keys into gears.
 */
using UnityEngine;
using System.Collections;
using Melmetra.GearJackBH;

public class TreasureWindow : MonoBehaviour
{
    public RewardData Rewards;
    public RewardData GoldRewards;

    public Animation Chest;
    public GameObject TouchToOpen;
    public GameObject Treasure;
    public TweenScale TreasureTween;
    public UILabel TreasureQuantity;
    public UISprite TreasureIcon;

    public GameObject ChestLight;

    public UISprite KeySprite;
    public UILabel Keys;

    public GameObject UseButton;
    public GameObject CashButton;

    private ShuffleBag RewardsBag = new ShuffleBag();
    private ShuffleBag GoldRewardsBag = new ShuffleBag();

    private GameInventory inventory;

    /// <summary>
    /// Open is true from the start of OpenChest until CloseChest begins; r and value keep the last
    /// reward for PostText.
    /// </summary>
    private bool open = false;
    private Reward r;
    private int value;

    private void Awake()
    {
        // Both chest animations play 1.5 times faster than authored.
        Chest["Open"].speed *= 1.5f;
        Chest["Close"].speed *= 1.5f;

        for (int i = 0; i < Rewards.Rewards.Count; i++)
        {
            RewardsBag.Add(Rewards.Rewards[i]);
        }

        for (int i = 0; i < GoldRewards.Rewards.Count; i++)
        {
            GoldRewardsBag.Add(GoldRewards.Rewards[i]);
        }

        inventory = SaveSystem.Inventory;
    }

    /// <summary>
    /// Golden keys take priority in the display and hide the cash button, since Cash pays only for
    /// ordinary keys. With neither kind left, the labels stay as they were. The "x##" format writes
    /// a literal x, so 5 shows as "x5".
    /// </summary>
    private void UpdateKeys()
    {
        if (inventory.GetItem("g_keys") > 0)
        {
            CashButton.SetActive(false);
            Keys.text = inventory.GetItem("g_keys").ToString("x##");
            KeySprite.spriteName = "Icon-Golden-Key";
        }
        else if (inventory.GetItem("keys") > 0)
        {
            CashButton.SetActive(true);
            Keys.text = inventory.GetItem("keys").ToString("x##");
            KeySprite.spriteName = "Key";
        }
    }

    private void OnEnable()
    {
        TouchToOpen.SetActive(true);
        Treasure.SetActive(false);

        UpdateKeys();
        UseButton.SetActive(true);
    }

    public void OnClick()
    {
        if (!open)
        {
            // Opening needs a key of either kind and no Close animation playing; the return stops
            // the same tap from also closing.
            if (inventory.GetItem("keys") > 0 || inventory.GetItem("g_keys") > 0)
            {
                if (!Chest.IsPlaying("Close"))
                {
                    StartCoroutine(OpenChest());
                    return;
                }
            }
        }

        if (open)
        {
            if (!Chest.IsPlaying("Open"))
            {
                StartCoroutine(CloseChest());
            }
        }
    }

    private IEnumerator OpenChest()
    {
        open = true;

        // The kind of key spent decides the reward list: a golden key draws from GoldRewards.
        if (inventory.GetItem("g_keys") > 0)
        {
            inventory.RemoveItem("g_keys", 1);
            r = GoldRewards.Rewards[GoldRewardsBag.Get(1f)];
        }
        else
        {
            inventory.RemoveItem("keys", 1);
            r = Rewards.Rewards[RewardsBag.Get(1f)];
        }

        TreasureIcon.spriteName = r.Icon;
        TreasureIcon.width = (int)(TreasureIcon.GetAtlasSprite().width * 0.6f);
        TreasureIcon.height = (int)(TreasureIcon.GetAtlasSprite().height * 0.6f);

        // The integer Random.Range excludes its maximum, so the +1 makes MaxValue possible: a 10
        // to 20 reward rolls 10 through 20.
        value = Random.Range(r.MinValue, r.MaxValue + 1);
        TreasureQuantity.text = value.ToString("x###");

        TreasureTween.PlayForward();
        TouchToOpen.SetActive(false);

        // The reward is applied and saved before the animation wait, so it is kept even if the
        // coroutine stops early.
        switch (r.Action)
        {
            case ActionType.ChangeGears:
                Unibiller.CreditBalance("gears", value);
                break;
            case ActionType.ChangeStars:
                Unibiller.CreditBalance("stars", value);
                break;
            case ActionType.ChangeKeys:
                inventory.AddItem("keys", value);
                break;
            case ActionType.ChangeScore:
                GameManager.Score.Score += value;
                break;
        }

        SaveSystem.SaveGame();

        // With no keys left, both buttons are hidden; with ordinary keys left, both are shown.
        // With only golden keys left they stay unchanged here, and UpdateKeys hides the cash
        // button later.
        if (inventory.GetItem("g_keys") == 0 && inventory.GetItem("keys") == 0)
        {
            UseButton.SetActive(false);
            CashButton.SetActive(false);
        }
        else if (inventory.GetItem("keys") > 0)
        {
            UseButton.SetActive(true);
            CashButton.SetActive(true);
        }

        GameManager.Audio.PlaySE(SoundEffect.ChestOpen, 1f);
        Chest.CrossFade("Open");

        yield return new WaitForSeconds(Chest["Open"].length / 2);

        Treasure.SetActive(true);

        UpdateKeys();

        // A gear reward below 25, the amount Cash pays per key, plays the fail sound instead of
        // the reward sound.
        if (r.Action == ActionType.ChangeGears && value < 25)
        {
            GameManager.Audio.PlaySE(SoundEffect.Fail, 1f);
        }
        else
        {
            GameManager.Audio.PlaySE(SoundEffect.Reward, 1f);
        }
    }

    private IEnumerator CloseChest()
    {
        TreasureTween.PlayReverse();

        GameManager.Audio.PlaySE(SoundEffect.Money, 1f);
        Chest.CrossFade("Close");
        // Open is cleared when closing starts; a tap during the close is still blocked by the
        // Close check in OnClick.
        open = false;

        yield return new WaitForSeconds(Chest["Close"].length / 2);

        Treasure.SetActive(false);

        GameManager.Audio.PlaySE(SoundEffect.ChestClose, 1f);

        // Leaves for the score panel once no key of either kind remains; otherwise it asks for
        // another tap.
        if (inventory.GetItem("g_keys") == 0 && inventory.GetItem("keys") == 0)
        {
            GameManager.GUI.HideTreasurePanel();
            GameManager.GUI.ShowScorePanel();
        }
        else
        {
            TouchToOpen.SetActive(true);
        }
    }

    public void Cash()
    {
        // Each ordinary key pays 25 gears, so 3 keys give 75; the count is then set to 0 and
        // golden keys are left as they are.
        Unibiller.CreditBalance("gears", inventory.GetItem("keys") * 25);
        inventory.SetItem("keys", 0);
        GameManager.Audio.PlaySE(SoundEffect.Money, 1f);

        UseButton.SetActive(false);
        CashButton.SetActive(false);

        if (open)
        {
            StartCoroutine(CloseChest());
        }
        else
        {
            GameManager.GUI.HideTreasurePanel();
            GameManager.GUI.ShowScorePanel();
        }
    }

    public void OnTwitterButtonClick()
    {
        GameManager.Social.PostOnTwitter(PostText());
    }

    public void OnFacebookButtonClick()
    {
        GameManager.Social.PostOnFacebook(PostText(), "http://piwotgames.example/games/2-Gear-Jack-Black-Hole");
    }

    /// <summary>
    /// Picks the text by chest state; the {item} and {value} placeholders are filled only while the
    /// chest is open, from the last reward.
    /// </summary>
    private string PostText()
    {
        string defaultText = open ? Localization.Get("social_chest_open") : Localization.Get("social_chest_closed");

        if (open)
        {
            defaultText = defaultText.Replace("{item}", r.Name);
            defaultText = defaultText.Replace("{value}", value.ToString());
        }

        return defaultText;
    }
}
