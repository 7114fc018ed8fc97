/*
 * Base for timed power-ups. Refresh enables the power-up and sets an expiry BaseDuration seconds
 * ahead, and a Check that runs once per second from OnEnable disables it and deactivates the
 * object after expiry.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    #region Fields
    public float BaseDuration = 15.0f;
    public bool IsTrigger = true;
    public bool Improvable;
    public string Talent;
    
    private GameObject thisGo;
    private float duration;
    #endregion
    
    #region Unity Methods
    private void Start() 
    {
        thisGo = gameObject;
        
        if (Improvable)
        {
            // The talent value is added once at Start, so a 15 s base with a talent value of 5
            // lasts 20 s.
            BaseDuration += GameManager.DB.Talents[this.Talent].Value;
        }
    }
    #endregion
    
    #region Virtual Methods
    protected virtual void OnEnable() 
    {
        InvokeRepeating("Check", 0f, 1f);
    }
    
    protected virtual void OnTriggerEnter(Collider hit) 
    {
        
    }
    
    public virtual void Disable() 
    {
        IsEnabled = false;
        
        CancelInvoke("Check");
        
        thisGo.SetActive(false);
    }
    
    public virtual void Refresh() 
    {
        IsEnabled = true;
        // Calling Refresh again restarts the full duration instead of adding to the time left.
        duration = Time.time + BaseDuration;
    }
    
    protected virtual void Check() 
    {
        if (duration < Time.time)
        {
            Disable();
        }
    }
    #endregion
    
    #region Properties
    public bool IsEnabled { get; private set; }
    #endregion
}
