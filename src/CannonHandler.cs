/*
 * Spawns one Cannon per Settings entry when Start runs and parents it under that entry's
 * placeholder. It then aims every cannon at a point, or rotates one random cannon and fires it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CannonHandler : MonoBehaviour
{
    [Serializable]
    public class Settings
    {
        public Cannon CannonPrefab;
        public GameObject CannonPlaceholder;
    }
    /// <summary>
    /// Filled in Start. ShotTo and RotateCannonsTo need Start to have run first.
    /// </summary>
    private List<Cannon> cannonInstances;

    public List<Settings> Cannons = new List<Settings>();

    public void ShotTo(Vector3 target)
    {
        Cannon shooter = cannonInstances.Random();
        // Fire is passed as the completion callback, so the shot follows the rotation at speed 20.
        TransitionHelper.SmoothRotate(shooter, target, new TransitionConfig(20f, null), () => shooter.Fire());
    }

    public void RotateCannonsTo(Vector3 target)
    {
        foreach (Cannon cannon in cannonInstances)
        {
            TransitionHelper.SmoothRotate(cannon, target, new TransitionConfig(20f, null), null);
        }
    }

    public void HideCannons()
    {
        foreach (Settings settings in Cannons)
        {
            // Deactivating a placeholder also hides the cannon parented under it.
            settings.CannonPlaceholder.SetActive(false);
        }
    }

    void Start()
    {
        cannonInstances = new List<Cannon>();
        foreach (Settings settings in Cannons)
        {
            Cannon instance = Instantiate(settings.CannonPrefab, Vector3.zero, Quaternion.identity);
            // worldPositionStays is false, so the zero spawn position becomes a local offset and
            // the cannon sits on the placeholder's origin.
            instance.transform.SetParent(settings.CannonPlaceholder.transform, false);
            cannonInstances.Add(instance);
        }
    }
}
