/*
 * Destroys the 2D colliders on this object and on its children, including inactive ones, when a
 * mob is killed.
 */
using UnityEngine;

public class DisableColliders : MonoBehaviour 
{
    public void HandleMobKill()
    {
        Collider2D[] childrenColliders = GetComponentsInChildren<Collider2D>(true);
        Collider2D[] colliders = GetComponents<Collider2D>();

        foreach (Collider2D collider in childrenColliders)
        {
            Destroy(collider);
        }
        foreach (Collider2D collider in colliders)
        {
            Destroy(collider);
        }
    }
}
