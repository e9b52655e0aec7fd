/*
 * Plays a "hide" animation on its object, then deactivates the object three seconds later.
 */
using Core.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.Services;

public class ShadowManager : Core.Model.Singleton<ShadowManager>
{
    bool checkAnim;
    
    public void HideShadow()
    {
        StartCoroutine(delayHide());
    }

    IEnumerator delayHide()
    {
        // checkAnim makes calls that arrive while a hide is running do nothing, so the trigger
        // fires once per hide.
        if (!checkAnim)
        {   
            checkAnim = true;
            this.gameObject.GetComponent<Animator>().SetTrigger("hide");           
            yield return new WaitForSeconds(3);
            gameObject.SetActive(false);
            checkAnim = false;
        }
    }
}
