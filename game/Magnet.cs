/*
 * While IsTrigger is set, moves touched objects on layer 16 to layer 10 and attaches Attract, so
 * each object gets Attract only once.
 */
using UnityEngine;

public class Magnet : PowerUp 
{
    protected override void OnTriggerEnter(Collider hit) 
    {
        if (IsTrigger)
        {
            GameObject go = hit.gameObject;
            if (go.layer == 16)
            {
                go.layer = 10;
                go.AddComponent<Attract>();
            }
        }
    }
}
