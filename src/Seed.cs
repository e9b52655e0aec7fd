/*
 * A dragged seed sprite that follows the pointer from its first frame with camera input off. On
 * release it turns camera input back on, resets its field's PopupCrop, activates FieldManager's
 * dialogLevel object and destroys itself.
 */
using UnityEngine;
using Core.Model;
using BitBenderGames;
using Core.Services;

public class Seed : MonoBehaviour
{
    FieldManager fieldManager;
    public int idItem;
    public int idField;

    void Start()
    {
        fieldManager = FieldManager.Instance;
        // idItem must be a valid index into listSpriteHarvest; PopupCrop sets it right after
        // Instantiate, before Start runs.
        transform.GetComponent<SpriteRenderer>().sprite = fieldManager.listSpriteHarvest[idItem];
    }

    void Update()
    {
        Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = false;
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        this.gameObject.transform.position = new Vector2(pos.x, pos.y);
        if (Input.GetMouseButtonUp(0))
        {
            Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = true;
            // GetComponentInParent<Transform> returns FieldManager's own transform, so idField is
            // a child index there, and the PopupCrop is reached through child 0 and then child 0
            // below it.
            fieldManager.GetComponentInParent<Transform>().GetChild(idField).GetChild(0).GetChild(0).GetComponent<PopupCrop>().checkInstance = false;
            Core.Model.Singleton<FieldManager>.Instance.dialogLevel.SetActive(true);
            MobileTouchCamera.checkCamFollow = false;
            if (TutorialManager.Instance.idStep == 3)
            {
                idField = 4;
            }
            Destroy(this.gameObject);
        }
    }
}
