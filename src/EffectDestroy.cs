/*
 * Removes its own object after valueTimeDestroy seconds, two by default.
 */
using UnityEngine;

public class EffectDestroy : MonoBehaviour
{

    public float valueTimeDestroy = 2;

    private void Start()
    {
        //Destroy
        Destroy(this.gameObject, valueTimeDestroy);
    }

}
