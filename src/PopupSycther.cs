/*
 * When dragged, spawns one Sycther object that follows the pointer, gives it this popup's field
 * id, then hides the popup. checkInstance blocks a second spawn until that Sycther resets it on
 * release.
 */
using UnityEngine;
using BitBenderGames;
using Core.Model;

public class PopupSycther : Core.Model.Singleton<PopupSycther>
{
    FieldManager fieldManager;
    public GameObject itemSycther;
    public int idField;
    public bool checkInstance;
    float mouseTimer;

    void Start()
    {
        fieldManager = FieldManager.Instance;
        // The prefab is taken from FieldManager, which must be set up before Start runs.
        itemSycther = fieldManager.objSycther;
    }

    void OnMouseDown()
    {
        mouseTimer = Time.time;
    }

    public void DragX()
    {
        if (!checkInstance)
        {
            MobileTouchCamera.checkCamFollow = true;
            checkInstance = true;
            // Spawned 10 units right of the popup; Sycther moves it onto the pointer on its first
            // Update.
            GameObject obj = Instantiate(itemSycther, new Vector2(this.gameObject.transform.position.x + 10, this.gameObject.transform.position.y), Quaternion.identity);
            obj.GetComponent<Sycther>().idField = idField;
            gameObject.SetActive(false);
        }
    }
}
