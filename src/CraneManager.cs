/*
 * Handles clicks on the crane. On a mouse release that is not over a UI element, it plays a click
 * animation. If the pointer also moved less than 15 pixels on both axes since the press, it plays
 * sound 5.
 */
using UnityEngine;
using System.Collections;
using Core.Model;
using Core.Util;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CraneManager : MonoBehaviour
{
    LanguageManager languageManager;
    public GameObject popupUI;
    public GameObject popupInfor;
    public GameObject popupStall;
    public GameObject DialogLevel;
    public GameObject effectText;
    private Vector3 mousePos;
    private bool checkAnim;
    // Use this for initialization
    void Start()
    {
        languageManager = Singleton<LanguageManager>.Instance;
    }

    void OnMouseDown()
    {
        // The press position is saved so that OnMouseUp can tell a tap from a drag.
        mousePos = Input.mousePosition;
        
    }
    void OnMouseUp()
    {
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(0))
        {
            
            // The animation runs on any qualifying release, even a drag; only the sound needs the
            // pointer to stay within 15 pixels.
            StartCoroutine(delayAnim());
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15f)
            {
                if (Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15f)
                {
                    Singleton<ControllerSound>.Instance.Sound1(5);
                }
            }
        }
    }
    IEnumerator delayAnim()
    {
        // checkAnim ignores new clicks until the 0.7 second animation ends, after which the scale
        // is reset to 1.
        if (!checkAnim)
        {
            checkAnim = true;
            gameObject.GetComponent<Animator>().SetTrigger("click");
            yield return new WaitForSeconds(0.7f);
            checkAnim = false;
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
