/*
 * Rides the player along an animation after they enter this trigger: entry scores a stat, plays
 * sounds, hides Sprite, switches to the sliding state and parents the player to Anchor. Update
 * waits for the clip to end, then unparents the player and restores upright running; started links
 * the two.
 */
using Melmetra.GearJackBH;
using UnityEngine;

public class CartSliding : MonoBehaviour
{
    #region Variables


    public GameObject Sprite;
    public Animation Anim;
    public Transform Anchor;
    private bool started = false;
    private string animName;

    #endregion

    #region Unity Methods

    void Start()
    {
        // Caches the clip name so Update can check whether it still plays.
        animName = Anim.clip.name;
        Anim[animName].speed = 1f;
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.CompareTag("Player"))
        {
            SaveSystem.Stats.Add("m_cart", 1, StatsType.Score);
            PlayAudio();
            GameManager.Audio.PlaySE(SoundEffect.Trick, 0.3F);

            Sprite.SetActive(false);
            GameManager.Player.Machine.changeState<JKCartSlidingState>();
            GameManager.Player.CachedTransform.parent = Anchor;
            GameManager.Player.PlaceTo(Anchor.position);
            Anim.Play();
            started = true;
        }
    }

    void Update()
    {
        // started stops this firing before any entry or again after release.
        if (started && !Anim.IsPlaying(animName))
        {
            StopAudio();
            GameManager.Player.CachedTransform.parent = null;
            GameManager.Player.Machine.changeState<JKRunState>();
            GameManager.Player.CachedTransform.rotation = Quaternion.identity;
            started = false;
        }
    }

    public void StopAudio()
    {
        if (SaveSystem.Settings.AudioEnabled)
        {
            audio.Pause();
        }
    }

    public void PlayAudio()
    {
        if (SaveSystem.Settings.AudioEnabled)
        {
            audio.Play();
        }
    }


    #endregion
}
