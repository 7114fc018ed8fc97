/*
 * Offers a second chance after death during a countdown, paid with "stars" or sometimes with a
 * video ad. OnEnable subscribes to the store callbacks, reads the star balance and starts
 * CountDown. The countdown ending, a cancelled or failed purchase, and a purchase that still
 * leaves too few stars all end in OnTimeElapsed, which resets the cost and hands control to the
 * GUI. A paid save debits effectiveCost and doubles the static CostMultiplier, so later saves cost
 * more until a timeout resets it. When stars fall short, the click buys stars instead, and
 * completing that purchase retries the save.
 */
using UnityEngine;
using System.Collections;

public class WindowSaveMe : MonoBehaviour
{
    public UILabel SecondsLabel = null;
    public UILabel DiamondCounterLabel = null;
    public UILabel DiamondsCost = null;
    public GameObject VideoButton;
    public UISprite Button;

    private Melmetra.GearJackBH.GameData savedData;

    private int ownedStars = 0;
    private int videoChance;
    private float countDown = 0.0f;
    private bool canShowVideo = false;

    private bool askToPurchase = false;

    /// <summary>
    /// Seconds shown on the countdown; doubled when the video button is offered.
    /// </summary>
    public float TimeOutSeconds = 3;

    /// <summary>
    /// Stars charged for the next save: CostMultiplier, less one with the t_cheap_parts talent. It
    /// is 1 at first and after every timeout.
    /// </summary>
    private int effectiveCost = 1;
    public static int CostMultiplier = 1;


    private void OnEnable()
    {
        Unibiller.onPurchaseComplete += OnStarsPurchased;
        Unibiller.onPurchaseCancelled += OnStarsPurchaseCancelled;
        Unibiller.onPurchaseFailed += OnStarsPurchaseFailed;

        UnityAds.setVideoCompletedDelegate(OnVideoWatched);

        RefreshOwnedStars();
        Button.collider.enabled = true;

        // The video is considered only when no stars are owned and the cost is still 1.
        // Random.Range(0, 100) returns 0 to 99, so the <= 50 test passes for 51 of the 100 values,
        // and both ad checks must then pass too.
        if (ownedStars == 0 && effectiveCost == 1)
        {
            if (UnityAds.canShow())
            {
                videoChance = Random.Range(0, 100);

                if (videoChance <= 50)
                {
                    if (UnityAds.canShowAds() && UnityAds.canShow())
                    {
                        canShowVideo = true;
                    }
                    else
                    {
                        canShowVideo = false;
                    }
                }
                else
                {
                    canShowVideo = false;
                }
            }
            else
            {
                canShowVideo = false;
            }

        }
        else
        {
            canShowVideo = false;
        }

        if (canShowVideo)
        {
            countDown = TimeOutSeconds * 2;
            Button.gameObject.SetActive(false);
            VideoButton.SetActive(true);
        }
        else
        {
            countDown = TimeOutSeconds;
            Button.gameObject.SetActive(true);
            VideoButton.SetActive(false);
        }

        // Started by name so that OnDisable and OnSaveMeClicked can stop it with the string form
        // of StopCoroutine.
        StartCoroutine("CountDown");
    }

    private void OnDisable()
    {
        Unibiller.onPurchaseComplete -= OnStarsPurchased;
        Unibiller.onPurchaseCancelled -= OnStarsPurchaseCancelled;
        Unibiller.onPurchaseFailed -= OnStarsPurchaseFailed;

        videoChance = 0;
        StopCoroutine("CountDown");
    }

    /// <summary>
    /// After a purchase the balance is read again. If it now covers the cost, the save runs through
    /// OnSaveMeClicked, and the collider is enabled first so its guard passes; otherwise the window
    /// times out.
    /// </summary>
    private void OnStarsPurchased(PurchasableItem item)
    {
        if (enabled)
        {
            Button.collider.enabled = true;
            RefreshOwnedStars();

            // Owning exactly the cost is enough, as in RefreshOwnedStars and RemoveStar.
            if (ownedStars >= effectiveCost)
            {
                OnSaveMeClicked();
            }
            else
            {
                OnTimeElapsed();
            }
        }
    }

    private void OnStarsPurchaseCancelled(PurchasableItem item)
    {
        if (enabled)
        {
            OnTimeElapsed();
        }
    }

    private void OnStarsPurchaseFailed(PurchasableItem item)
    {
        if (enabled)
        {
            OnTimeElapsed();
        }
    }

    /// <summary>
    /// Only a video that was not skipped, watched while the game is in the Death state, records a
    /// save and switches to Saved.
    /// </summary>
    void OnVideoWatched(string reward, bool skipped)
    {
        if (enabled)
        {
            if (!skipped)
            {
                if (GameManager.Instance.CurrentState == GameState.Death)
                {
                    SaveSystem.Stats.Add("save_me", 1, Melmetra.GearJackBH.StatsType.Record);
                    GameManager.Instance.ChangeGameState(GameState.Saved);
                }
            }
        }
    }

    /// <summary>
    /// With countDown 3 the label shows 3, 2, 1 and 0, one second apart, and OnTimeElapsed runs
    /// after the last wait.
    /// </summary>
    private IEnumerator CountDown()
    {
        float counter = countDown;
        SecondsLabel.text = counter.ToString();

        while (counter > 0)
        {
            counter -= 1.0f;
            yield return new WaitForSeconds(1.0f);
            SecondsLabel.text = counter.ToString();
        }

        OnTimeElapsed();
    }

    /// <summary>
    /// Disabling the collider makes later clicks do nothing.
    /// </summary>
    private void OnTimeElapsed()
    {
        Button.collider.enabled = false;
        effectiveCost = 1;
        CostMultiplier = 1;
        GameManager.GUI.AfterSaveMe();
    }

    /// <summary>
    /// The multiplier doubles on each save and is capped at 12: 1, 2, 4, 8, 12. With the talent the
    /// charged costs are 1, 3, 7, 11.
    /// </summary>
    private void CalculateCostMultiplier()
    {
        CostMultiplier *= 2;

        if (CostMultiplier > 12)
        {
            CostMultiplier = 12;
        }

        effectiveCost = CostMultiplier;

        if (SaveSystem.Talents.OwnTalent("t_cheap_parts"))
        {
            effectiveCost--;
        }
    }

    private void RemoveStar()
    {
        // Debits only when the balance covers the cost; otherwise nothing is charged.
        if (ownedStars >= effectiveCost)
        {
            Unibiller.DebitBalance("stars", effectiveCost);
            RefreshOwnedStars();
        }
    }

    private void RefreshOwnedStars()
    {
        ownedStars = (int)Unibiller.GetCurrencyBalance("stars");
        DiamondsCost.text = "x" + effectiveCost.ToString();
        DiamondCounterLabel.text = ownedStars.ToString();

        // When short, the next click buys stars instead of saving, and the button is dimmed to 35%
        // opacity.
        if (ownedStars < effectiveCost)
        {
            askToPurchase = true;
            Button.alpha = 0.35f;
        }
        else
        {
            askToPurchase = false;
            Button.alpha = 1f;
        }
    }

    public void OnSaveMeClicked()
    {
        if (Button.collider.enabled)
        {
            if (askToPurchase)
            {
                Button.collider.enabled = false;
                StopCoroutine("CountDown");

                // The product to buy depends on the cost: one id up to 10 stars, another above
                // that.
                if (effectiveCost <= 10)
                {
                    Unibiller.initiatePurchase("com.lorritecgames.gearjackblackhole.stars10b", string.Empty);
                }
                else
                {
                    Unibiller.initiatePurchase("com.lorritecgames.gearjackblackhole.stars25b", string.Empty);
                }
            }
            else
            {
                // RemoveStar charges the current cost before CalculateCostMultiplier raises it for
                // the next save.
                SaveSystem.Stats.Add("save_me", 1, Melmetra.GearJackBH.StatsType.Record);
                Button.collider.enabled = false;

                RemoveStar();
                CalculateCostMultiplier();

                GameManager.Instance.ChangeGameState(GameState.Saved);
            }
        }
    }

    public void OnWatchVideoClicked()
    {
        ImpactManager.Show(string.Empty, true);
    }
}
