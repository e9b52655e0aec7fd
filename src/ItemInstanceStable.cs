/*
 * Makes an object follow the pointer with camera touch control off. On release it restores camera
 * control, clears the static camera-follow flag and destroys itself.
 */
using UnityEngine;
using BitBenderGames;

public class ItemInstanceStable : MonoBehaviour
{

    public int idType;
    public int idItem;

    // Update is called once per frame
    void Update()
    {
        Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = false;

        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        gameObject.transform.position = new Vector2(pos.x, pos.y);

        if (Input.GetMouseButtonUp(0))
        {
            Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = true;
            MobileTouchCamera.checkCamFollow = false;
            Destroy(gameObject);
        }
    }
}
