/*
 * Pulls the object toward a point half a unit above the player each frame; the added Rigidbody is
 * kinematic, so position edits move it, not physics.
 */
using UnityEngine;

public class Attract : MonoBehaviour 
{
    #region Fields
    private Transform cTransform;
    private Rigidbody r;
    private Vector3 offset = new Vector3(0f, 0.5f, 0f);
    private float speed = 4.0f;
    #endregion
    
    #region Unity Methods
    private void Start()
    {
        cTransform = transform; 
        r = gameObject.AddComponent<Rigidbody>();
        r.isKinematic = true; 
    }
    
    private void Update() 
    {
        Vector3 sDir = (GameManager.Player.CachedTransform.position + offset) - cTransform.position;
        speed += 14f * Time.deltaTime;
        // Each frame covers a fraction of the remaining gap: at speed 4 and 0.02 s, it closes 8%.
        cTransform.position += sDir * speed * Time.deltaTime;
    }
    #endregion
}
