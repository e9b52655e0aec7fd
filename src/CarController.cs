/*
 * Drives a car sprite through one timed round trip per RunCar call. The call starts the trip only
 * while idStatus is 0. The coroutine sets idStatus to 1 for the whole trip, so any other call made
 * during it is dropped. It tweens the car between the positions in listPosCar and swaps sprites in
 * blocks offset by idType. The idType value is loaded from PlayerPrefs, and entries idType, idType
 * + 3 and idType + 6 must all exist.
 */
using UnityEngine;
using System.Collections;
using Core.Model;
using DG.Tweening;
public class CarController : Singleton<CarController>
{
    private CoinManager coinManager;
    private Animator anim;
    public int idType;
    public int idStatus;
    public Transform[] listPosCar;
    public Sprite[] listSpriteCar;

    // Use this for initialization
    void Start()
    {
        coinManager = Singleton<CoinManager>.Instance;
        anim = gameObject.GetComponent<Animator>();
        idType = PlayerPrefs.GetInt("carcontrolleridType", 0);
        LoadDataCar();
    }

    public void LoadDataCar()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = listSpriteCar[idType];
    }

    public void RunCar(int idQuest)
    {
        if (idStatus == 0)
        {
            StartCoroutine(delayRun(idQuest));
        }
    }
    IEnumerator delayRun(int id)
    {
        idStatus = 1;
        // Sprite idType + 3 is shown while driving out, and idType + 6 while away.
        gameObject.GetComponent<SpriteRenderer>().sprite = listSpriteCar[idType + 3];
        anim.SetTrigger("go");
        anim.transform.DOMove(listPosCar[1].position, 15f, false);
        yield return new WaitForSeconds(15);
        gameObject.GetComponent<SpriteRenderer>().sprite = listSpriteCar[idType + 6];
        anim.SetTrigger("back");
        // The car waits 250 seconds before jumping to listPosCar[2], so the whole trip takes 15 +
        // 250 + 20 + 15 = 300 seconds.
        yield return new WaitForSeconds(250);
        gameObject.transform.position = listPosCar[2].position;
        anim.transform.DOMove(listPosCar[3].position, 20f,false);
        yield return new WaitForSeconds(20);
        anim.SetTrigger("go");
        anim.transform.DOMove(listPosCar[0].position, 15f, false);
        yield return new WaitForSeconds(15);
        gameObject.GetComponent<SpriteRenderer>().sprite = listSpriteCar[idType];
        anim.SetTrigger("idle");
        idStatus = 0;
    }
}
