/*
 * Lets a placed object (field, stable, machine, store or garage) be dragged across the map and
 * dropped in a new spot. OnMouseDown times the press, OnMouseDrag decides when the drag begins,
 * Update moves the object with the pointer while moving is set and ends the drag on release, and
 * OnMouseUp accepts or rejects the drop. Trigger callbacks keep checkMove false while the object
 * overlaps a floor, field or background collider, and that makes OnMouseUp tween it back to its
 * anchor. An accepted drop is saved for its object kind, and the sprite sorting orders are
 * recomputed from the new height.
 */
using UnityEngine;
using DG.Tweening;
using Core.Model;
using Core.Services;

public class MoveController : Core.Model.Singleton<MoveController>
{
    FieldServices fieldServices;
    StableServices stableServices;
    MachineServices machineServices;
    /// <summary>
    /// Set in Start to the MoveController on the same GameObject, and the drag state below is read
    /// and written through it.
    /// </summary>
    MoveController moveController;
    /// <summary>
    /// moving is set while a drag is in progress; onMove, set outside this class, lets a short
    /// press start a drag.
    /// </summary>
    public bool moving;
    float mouseTime;
    Vector2 mousePos;
    bool checkTag;
    /// <summary>
    /// checkTag says the object overlaps a blocking collider; checkDoing remembers which animator
    /// trigger was last fired, so each trigger fires once per change rather than every frame.
    /// </summary>
    bool checkDoing;
    public bool onMove;
    /// <summary>
    /// True when a drop at the current spot would be accepted; the trigger callbacks clear and
    /// restore it.
    /// </summary>
    public bool checkMove;
    public bool checkFloor;

    /// <summary>
    /// releaseX, releaseY hold the position on release; anchorX, anchorY hold the last accepted
    /// position, which a rejected drop tweens back to.
    /// </summary>
    float releaseX, releaseY, anchorX, anchorY;
    public int x;
    /// <summary>
    /// _checkBonus adds x to every sorting order set in setOrderLayer; the check flags after it
    /// tell which object kind this is, which decides the children re-sorted and where the position
    /// is saved.
    /// </summary>
    public bool _checkBonus;
    public bool checkStable;
    public bool checkField;
    public bool checkMachine;
    public bool checkGoodStore;
    public bool checkCropStore;
    public bool checkGara;
    public GameObject popupMove;

    void Start()
    {
        // Sorting is set from the starting height, and the starting position becomes the first
        // anchor that rejected drops return to.
        setOrderLayer();
        anchorX = transform.position.x;
        anchorY = transform.position.y;
        checkMove = true;
        moveController = this.gameObject.GetComponent<MoveController>();
    }

    void Update()
    {
        if (moveController.moving)
        {
            // Camera touch input is switched off so the pointer drags the object instead of
            // panning the map; it is switched back on at release.
            Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = false;
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            this.gameObject.transform.position = new Vector2(pos.x, pos.y);
            // Fires "floor" once on entering an overlap, and "idle" once on leaving it while also
            // restoring an opaque white color.
            if (checkTag && !checkDoing)
            {
                checkDoing = true;
                gameObject.transform.GetComponent<Animator>().SetTrigger("floor");
            }
            if(!checkTag && checkDoing)
            {
                checkDoing = false;
                gameObject.transform.GetComponent<Animator>().SetTrigger("idle");
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            // Releasing the button ends the drag here, and OnMouseUp decides whether the new spot
            // is kept.
            if (Input.GetMouseButtonUp(0))
            {
                moveController.moving = false;
                moveController.onMove = false;
                BitBenderGames.MobileTouchCamera.checkCamFollow = false;
                Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = true;
                popupMove.SetActive(false);
                gameObject.transform.GetComponent<Animator>().SetTrigger("idle");
            }
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        // An overlap with any of these tags blocks the drop for as long as it lasts.
        if (coll.gameObject.tag == "floor" || coll.gameObject.tag == "field" || coll.gameObject.tag == "background")
        {
            // checkFloor latches, so checkTag is set once per overlap until OnTriggerExit2D clears
            // both.
            if (!checkFloor)
            {
                checkFloor = true;
                checkTag = true;
            }
            checkMove = false;

        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "floor" || coll.gameObject.tag == "field" || coll.gameObject.tag == "background")
        {
            // Leaving a tagged collider lifts the block, so a drop can be accepted again.
            checkTag = false;
            checkFloor = false;
            checkMove = true;
        }
    }

    void OnMouseDown()
    {
        // The press time and screen position are kept so OnMouseDrag can measure how long and how
        // far the pointer has been held.
        mouseTime = Time.time;
        mousePos = Input.mousePosition;
    }

    void OnMouseDrag()
    {
        // With onMove set, a 0.1 s hold starts the drag. Otherwise a field needs a long press: at
        // least 0.3 s, the pointer still within 30 pixels of the press point on both axes, and its
        // world height within 0.5 of the object's. A 0.4 s hold that drifted 40 pixels sideways
        // starts no drag. Only this path turns on camera follow.
        if (Time.time - mouseTime >= 0.1f && moveController.onMove)
        {
            moveController.moving = true;
            popupMove.SetActive(true);
        }
        else if (Time.time - mouseTime >= 0.3f && checkField)
        {
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 30)
            {
                if (Mathf.Abs(Input.mousePosition.y - mousePos.y) < 30)
                {
                    if (Mathf.Abs(Camera.main.ScreenToWorldPoint(Input.mousePosition).y - gameObject.transform.position.y) < 0.5f)
                    {
                        popupMove.SetActive(true);
                        moveController.moving = true;
                        BitBenderGames.MobileTouchCamera.checkCamFollow = true;
                    }
                }
            }
        }
    }

    void OnMouseUp()
    {
        fieldServices = new FieldServices();
        stableServices = new StableServices();
        machineServices = new MachineServices();
        // The release position is compared with the anchor, and an object that did not move leaves
        // everything as it was.
        releaseX = gameObject.transform.position.x;
        releaseY = gameObject.transform.position.y;
        if (releaseX != anchorX || releaseY != anchorY)
        {
            // A drop on a blocked spot tweens back to the anchor in 0.1 s and sets checkMove true
            // again; otherwise the current spot becomes the new anchor and is saved.
            if (checkMove == false)
            {
                gameObject.transform.DOMove(new Vector3(anchorX, anchorY, 0), 0.1f);
                checkMove = true;
            }
            else if (checkMove == true)
            {
                anchorX = gameObject.transform.position.x;
                anchorY = gameObject.transform.position.y;
                // Store and garage positions go to PlayerPrefs under fixed keys. Fields, stables
                // and machines are saved through their services using the id on their controller
                // component, so that component must be on the same GameObject.
                if (checkGoodStore)
                {
                    PlayerPrefs.SetFloat("GoodStoreposX", anchorX);
                    PlayerPrefs.SetFloat("GoodStoreposY", anchorY);
                }
                if (checkCropStore)
                {
                    PlayerPrefs.SetFloat("CropStoreposX", anchorX);
                    PlayerPrefs.SetFloat("CropStoreposY", anchorY);
                }
                if (checkGara)
                {
                    PlayerPrefs.SetFloat("GaraposX", anchorX);
                    PlayerPrefs.SetFloat("GaraposY", anchorY);
                }
                if (checkField)
                {
                    fieldServices.SaveFieldPosition(gameObject.GetComponent<FieldController>().idField, this.anchorX, this.anchorY);
                }
                if (checkStable)
                {
                    stableServices.SaveStablePosition(gameObject.GetComponent<StableController>().idStable, true, this.anchorX, this.anchorY);
                }
                if (checkMachine)
                {
                    machineServices.SaveMachinePosition(gameObject.GetComponent<MachineController>().idMachine, true, this.anchorX, this.anchorY);
                }
                // Sorting is redone only after an accepted drop, because only then has the height
                // changed.
                setOrderLayer();
            }
        }
        else {
        }
    }

    /// <summary>
    /// Maps the height to a sorting order so that lower objects draw in front. The loop steps y
    /// from -12 to 12 by 0.1 while order counts down from 400, and the step whose band (y - 0.1, y)
    /// holds posY sets the order. For posY = 0.05 the band matches near y = 0.1, the 121st step
    /// after -12, so order is about 400 - 121 = 279. A height outside that span matches no band and
    /// leaves the orders as they were.
    /// </summary>
    public void setOrderLayer()
    {
        float posY = transform.position.y;
        int order = 400;
        for (float y = -12; y <= 12; y += 0.1f)
        {
            if (posY > y - 0.1f && posY < y)
            {
                if (_checkBonus)
                {
                    gameObject.GetComponent<SpriteRenderer>().sortingOrder = (order + x);
                    // Child sprites are found by index in the hierarchy, so reordering the
                    // children changes what draws on top. For a stable, child 0 sits 3 above the
                    // base, children 5 to 9 sit 2 above, and each of their first children sits 1
                    // above.
                    if (checkStable)
                    {
                        gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 3;
                        gameObject.transform.GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 2;
                        gameObject.transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 2;
                        gameObject.transform.GetChild(7).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 2;
                        gameObject.transform.GetChild(8).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 2;
                        gameObject.transform.GetChild(9).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 2;
                        gameObject.transform.GetChild(5).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 1;
                        gameObject.transform.GetChild(6).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 1;
                        gameObject.transform.GetChild(7).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 1;
                        gameObject.transform.GetChild(8).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 1;
                        gameObject.transform.GetChild(9).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 1;
                    }
                    // A field lifts child 1 by 5, a machine lifts child 5 by 1 and a garage lifts
                    // child 1 by 1, all relative to the shifted base.
                    if (checkField)
                    {
                        gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 5;
                    }
                    if (checkMachine)
                    {
                        gameObject.transform.GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 1;
                    }
                    if (checkGara)
                    {
                        gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = (order + x) + 1;
                    }
                }
                else
                {
                    // Same layout as the branch above, without the x offset.
                    gameObject.GetComponent<SpriteRenderer>().sortingOrder = order;
                    if (checkStable)
                    {
                        gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order + 3;
                        gameObject.transform.GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = order + 2;
                        gameObject.transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = order + 2;
                        gameObject.transform.GetChild(7).GetComponent<SpriteRenderer>().sortingOrder = order + 2;
                        gameObject.transform.GetChild(8).GetComponent<SpriteRenderer>().sortingOrder = order + 2;
                        gameObject.transform.GetChild(9).GetComponent<SpriteRenderer>().sortingOrder = order + 2;
                        gameObject.transform.GetChild(5).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                        gameObject.transform.GetChild(6).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                        gameObject.transform.GetChild(7).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                        gameObject.transform.GetChild(8).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                        gameObject.transform.GetChild(9).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                    }
                    if (checkField)
                    {
                        gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = order + 5;
                    }
                    if (checkMachine)
                    {
                        gameObject.transform.GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                    }
                    if (checkGara)
                    {
                        gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                    }
                }
            }
            // order drops on every step, matched or not, so it stays tied to the step index.
            order--;
        }
    }
}
