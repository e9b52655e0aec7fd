/*
 * Drives the home building on a 2D map and the popups that open from it. Update watches for
 * presses that are not over UI and passes them to CastRay. CastRay closes the menu and the info
 * panels and shows dialogLevel again, unless the press lands on an object tagged building or
 * popup. OnMouseDown and OnMouseUp on the home itself tell a tap from a drag by comparing screen
 * positions, play a click animation through delayAnim, and on a tap pan the camera to the home and
 * open the popupUI menu. The two public Btn methods switch from that menu to one of two panels,
 * whose texts LoadPopupInfor and LoadPopupNextLevel fill from LevelManager's numberLevel in
 * Vietnamese or English, as LanguageManager selects.
 */
using UnityEngine;
using Core.Model;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Expects a SpriteRenderer and an Animator on the same GameObject, and a collider so that Unity
/// sends it OnMouseDown and OnMouseUp.
/// </summary>
public class HomeManager : MonoBehaviour {

	/// <summary>
	/// Cached from the LanguageManager singleton in Start; only its checkLanguageVietNamese flag is
	/// read, to pick the language of the panel texts.
	/// </summary>
	private LanguageManager languageManager;
    /// <summary>
    /// Cached from the LevelManager singleton in Start; its numberLevel is the current level that
    /// both panels display and that chooses the title and the next-level items.
    /// </summary>
    private LevelManager levelManager;

	/// <summary>
	/// Camera object panned toward the home; every pan sets z to -10 and places x and y relative to
	/// the home's position.
	/// </summary>
	public GameObject cam;
	/// <summary>
	/// Shown whenever CastRay closes the popups and hidden while either info panel is open.
	/// </summary>
	public GameObject dialogLevel;
	/// <summary>
	/// Menu opened by a tap on the home; its Animator is enabled when it is shown and disabled
	/// whenever it is hidden, so the animation only runs while the menu is visible.
	/// </summary>
	public GameObject popupUI;
	/// <summary>
	/// Panel with the current level and title; CastRay collapses it to zero scale before
	/// deactivating it, so the DOScale to one in BtnInformations grows it from nothing.
	/// </summary>
	public GameObject popupInfor;
	/// <summary>
	/// Panel with the next level and its unlocks, closed and reopened the same way as popupInfor.
	/// </summary>
	public GameObject popupInforNextLevel;
	/// <summary>
	/// Only closed in this class, by the same zero-scale-then-deactivate sequence as the two info
	/// panels.
	/// </summary>
	public GameObject popupLevelUp;
	/// <summary>
	/// Index 1 is the sprite the home switches to on every release, so the array must hold at least
	/// two sprites.
	/// </summary>
	public Sprite[] listSpriteHome;

	/// <summary>
	/// Needs at least five entries: 0 heading, 1 level label, 2 level number, 3 title label, 4
	/// title text.
	/// </summary>
	public Text [] listTxtPopupInfor;
	/// <summary>
	/// Needs at least seven entries: 0 label, 1 next level number, 2 items heading, and 3 to 6 for
	/// up to four new items, one per line.
	/// </summary>
	public Text [] listTxtPopupInforNextLevel;

	/// <summary>
	/// Pointer position in screen pixels recorded at the press, compared with the release position
	/// to tell a tap from a drag.
	/// </summary>
	private Vector3 mousePos;
	
	/// <summary>
	/// True while delayAnim's click animation runs, so further releases in that window do not
	/// retrigger it.
	/// </summary>
	private bool checkAnim;

	void Start(){
	
		// The singletons are fetched here, so their instances must exist by this object's first
		// frame; both Load methods dereference these fields and would throw if called before Start
		// has run.
		languageManager = LanguageManager.Instance;
        levelManager = LevelManager.Instance;

	}

	void Update(){
		
		// Pointer id 0 is checked against the EventSystem so that presses on UI elements never
		// reach CastRay and never close the popups.
		if (!EventSystem.current.IsPointerOverGameObject(0)) {
			
			// GetMouseButtonDown is true only on the frame of the press, so CastRay runs once per
			// press rather than every frame the button is held.
			if (Input.GetMouseButtonDown (0)) {

				CastRay ();
			}
		}
	}

	/// <summary>
	/// Unity calls this only when a press starts on this object's collider.
	/// </summary>
	void OnMouseDown(){

		// Stored in screen pixels, the same space OnMouseUp reads, so the two positions can be
		// compared directly.
		mousePos = Input.mousePosition;
	
	}

	/// <summary>
	/// Unity calls this on release for a press that began on this object's collider, even if the
	/// pointer has since moved off it.
	/// </summary>
	void OnMouseUp(){

		// Releases over UI are ignored entirely: no sound, no animation and no menu.
		if (!EventSystem.current.IsPointerOverGameObject (0)) {
			
			// The sound and the click animation play on every release, whether it turns out to be
			// a tap or a drag.
			ControllerSound.Instance.Sound1 (5);
			// delayAnim returns at once if the previous click animation is still running.
			StartCoroutine (delayAnim ());
			// The sprite is set to listSpriteHome[1] on every release and never set back in this
			// class; the check only skips assigning the same sprite again.
			if (this.gameObject.GetComponent<SpriteRenderer> ().sprite != listSpriteHome [1]) {

				this.gameObject.GetComponent<SpriteRenderer> ().sprite = listSpriteHome [1];
			}
			// A release within 15 pixels of the press on both axes counts as a tap; for example, a
			// press at (100, 200) released at (110, 190) differs by 10 and 10 and opens the menu,
			// while a release at (120, 200) differs by 20 on x and is treated as a drag.
			if (Mathf.Abs (Input.mousePosition.x - mousePos.x) < 15) {

				if (Mathf.Abs (Input.mousePosition.y - mousePos.y) < 15) {

					// An already open menu is left alone, so a second tap neither re-pans the
					// camera nor restarts the animation.
					if (popupUI.activeSelf == false) {

						// Pans over 0.5 seconds to a point 1.8 units above the home's position,
						// with snapping off.
						cam.transform.DOMove (new Vector3 (this.gameObject.transform.position.x , this.gameObject.transform.position.y  + 1.8f, -10), 0.5f, false);
						popupUI.SetActive (true);
						// The Animator is enabled only after activation, so the menu's animation
						// starts as it becomes visible.
						popupUI.GetComponent<Animator> ().enabled = true;

					}
				}

			}
		}
	}

	/// <summary>
	/// Finds the 2D collider under the pointer and decides whether the press dismisses the home's
	/// popups.
	/// </summary>
	private void CastRay()
	{
		// Builds a ray from Camera.main through the pointer's screen position; the Vector3 origin
		// and direction are then converted to Vector2 for Physics2D, dropping z.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity); // layer mask can be used as my last parameter
		// A RaycastHit2D counts as true only when a collider was hit; a miss takes the else branch
		// below, which closes everything in the same way.
		if(hit)
		{
			
			// Presses on objects tagged building leave the popups as they are.
			if(hit.collider.gameObject.tag == "building")
			{

			}
			else
			{
				// Presses on objects tagged popup also leave the popups open, so interacting with
				// them does not dismiss them.
				if(hit.collider.gameObject.tag == "popup"){
				}
				else{
					// Closing order: the menu and its Animator first, then each panel, and finally
					// dialogLevel comes back.
					popupUI.SetActive(false);
					popupUI.GetComponent<Animator> ().enabled = false;
					// A zero-duration DOScale snaps the panel to scale zero, and its OnComplete
					// then deactivates it, leaving it collapsed for the next scale-up.
					popupInfor.transform.DOScale (new Vector3 (0, 0, 0), 0).OnComplete (() => {

						popupInfor.SetActive (false);

					});
					popupInforNextLevel.transform.DOScale (new Vector3 (0, 0, 0), 0).OnComplete (() => {

						popupInforNextLevel.SetActive (false);

					});
					popupLevelUp.transform.DOScale (new Vector3 (0, 0, 0), 0).OnComplete (() => {

						popupLevelUp.SetActive (false);

					});
					// dialogLevel is shown on every press that reaches this branch, even when no
					// popup was open.
					dialogLevel.SetActive(true);
				}
			}

		}
		else
		{
			// Miss branch: the same closing sequence as above, for presses on empty space where no
			// collider was hit.
			popupUI.SetActive(false);
			popupUI.GetComponent<Animator> ().enabled = false;
			popupInfor.transform.DOScale (new Vector3 (0, 0, 0), 0).OnComplete (() => {

				popupInfor.SetActive (false);

			});
			popupInforNextLevel.transform.DOScale (new Vector3 (0, 0, 0), 0).OnComplete (() => {

				popupInforNextLevel.SetActive (false);

			});
			popupLevelUp.transform.DOScale (new Vector3 (0, 0, 0), 0).OnComplete (() => {

				popupLevelUp.SetActive (false);

			});
			dialogLevel.SetActive(true);
		}
	}

	/// <summary>
	/// Writes the level number and a title, chosen in bands of ten levels, into listTxtPopupInfor;
	/// BtnInformations calls it before showing the panel.
	/// </summary>
	public void LoadPopupInfor(){
	
		// Concatenation with an empty string turns the int level into its text.
		listTxtPopupInfor [2].text = "" + levelManager.numberLevel;

		// Only two languages are handled: Vietnamese when the flag is set, English otherwise; both
		// branches write the same indices.
		if (languageManager.checkLanguageVietNamese) {
		
			listTxtPopupInfor [0].text = "Thông Tin";
			listTxtPopupInfor [1].text = "Cấp độ: ";
			listTxtPopupInfor [3].text = "Danh hiệu: ";
			// Title bands are below 10, 10 to 19, 20 to 29, 30 to 39, 40 to 49, and 50 or more;
			// for example, level 25 fails the first two tests and takes the third title, and zero
			// or negative levels fall into the first band.
			if (levelManager.numberLevel < 10) {

				listTxtPopupInfor [4].text = "Nông dân";

			} else if (levelManager.numberLevel < 20) {

				listTxtPopupInfor [4].text = "Phú Hộ";

			} else if (levelManager.numberLevel < 30) {

				listTxtPopupInfor [4].text = "Đại Phú Hộ";

			} else if (levelManager.numberLevel < 40) {

				listTxtPopupInfor [4].text = "Địa Chủ";

			} else if (levelManager.numberLevel < 50) {

				listTxtPopupInfor [4].text = "Đại Địa Chủ";

			} else if (levelManager.numberLevel >= 50) {

				listTxtPopupInfor [4].text = "Lãnh Chúa";

			}
		
		} else {

			listTxtPopupInfor [0].text = "Informations";
			listTxtPopupInfor [1].text = "Level: ";
			listTxtPopupInfor [3].text = "Title: ";
			// Same bands as the Vietnamese branch, with the English titles in the same order.
			if (levelManager.numberLevel < 10) {

				listTxtPopupInfor [4].text = "Farmer";

			} else if (levelManager.numberLevel < 20) {

				listTxtPopupInfor [4].text = "Rick";

			} else if (levelManager.numberLevel < 30) {

				listTxtPopupInfor [4].text = "Super Rick";

			} else if (levelManager.numberLevel < 40) {

				listTxtPopupInfor [4].text = "LandLord";

			} else if (levelManager.numberLevel < 50) {

				listTxtPopupInfor [4].text = "Super LandLord";

			} else if (levelManager.numberLevel >= 50) {

				listTxtPopupInfor [4].text = "King Farmer";

			}

		}
	
	}

	/// <summary>
	/// Fills the next-level panel with the level after the current one and up to four things it
	/// unlocks, using one hard-coded case per level from 2 to 50 in each language;
	/// BtnInformationsNextLevel calls it before showing the panel.
	/// </summary>
	public void LoadPopupNextLevel(){

		if (languageManager.checkLanguageVietNamese) {
		
			listTxtPopupInforNextLevel [0].text = "Cấp độ tiếp: ";
			// Shows numberLevel plus one; at level 9 this displays 10, and the switch below takes
			// case 10.
			listTxtPopupInforNextLevel [1].text = "" + (levelManager.numberLevel + 1);
			listTxtPopupInforNextLevel [2].text = "Vật phẩm mới:";

			// Every case writes all four item lines and sets unused ones to empty, so text from a
			// previously shown level does not linger on the reused Text objects.
			switch (levelManager.numberLevel + 1) {

			case 2:			
				listTxtPopupInforNextLevel [3].text = "+ Chuồng gà";
				listTxtPopupInforNextLevel [4].text = "+ Gà mái mơ";
				listTxtPopupInforNextLevel [5].text = "+ Nhà Máy Xay";
				listTxtPopupInforNextLevel [6].text = "+ Cây Đỗ";
				break;
			case 3:
				listTxtPopupInforNextLevel [3].text = "+ Cây Mía";
				listTxtPopupInforNextLevel [4].text = "+ Nhà Máy Bột";
				listTxtPopupInforNextLevel [5].text = "+ Đường";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 4:
				listTxtPopupInforNextLevel [3].text = "+ Hoa Cúc";
				listTxtPopupInforNextLevel [4].text = "+ Bột Mì";
				listTxtPopupInforNextLevel [5].text = "+ Chợ";
				listTxtPopupInforNextLevel [6].text = "+ Bán Hoa Quả";
				break;
			case 5:
				listTxtPopupInforNextLevel [3].text = "+ Cây Táo";
				listTxtPopupInforNextLevel [4].text = "+ Chuồng Bò";
				listTxtPopupInforNextLevel [5].text = "+ Bò Sữa";
				listTxtPopupInforNextLevel [6].text = "+ Thức ăn Bò";
				break;
			case 6:
				listTxtPopupInforNextLevel [3].text = "+ Cà Chua";
				listTxtPopupInforNextLevel [4].text = "+ Nhà Máy Sữa";
				listTxtPopupInforNextLevel [5].text = "+ Sữa Hộp";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 7:
				listTxtPopupInforNextLevel [3].text = "+ Hoa Đào";
				listTxtPopupInforNextLevel [4].text = "+ Đơn vận chuyển 1";
				listTxtPopupInforNextLevel [5].text = "+ Bảng Đơn";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 8:
				listTxtPopupInforNextLevel [3].text = "+ Cây Đào";
				listTxtPopupInforNextLevel [4].text = "+ Đơn vận chuyển 2";
				listTxtPopupInforNextLevel [5].text = "+ Hoa Trang Trí 1";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 9:
				listTxtPopupInforNextLevel [3].text = "+ Dưa Hấu";
				listTxtPopupInforNextLevel [4].text = "+ Sữa Chua";
				listTxtPopupInforNextLevel [5].text = "+ Chợ: Bán Hoa";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 10:
				listTxtPopupInforNextLevel [3].text = "+ Cây Cam";
				listTxtPopupInforNextLevel [4].text = "+ Chuồng Cừu";
				listTxtPopupInforNextLevel [5].text = "+ Thức Ăn Cừu";
				listTxtPopupInforNextLevel [6].text = "+ Danh Hiệu Mới";
				break;
			case 11:
				listTxtPopupInforNextLevel [3].text = "+ Hoa Hồng";
				listTxtPopupInforNextLevel [4].text = "+ Bánh Mì";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 12:
				listTxtPopupInforNextLevel [3].text = "+ Củ Cải";
				listTxtPopupInforNextLevel [4].text = "+ Đơn vận chuyển 3";
				listTxtPopupInforNextLevel [5].text = "+ Hoa Trang Trí 2";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 13:
				listTxtPopupInforNextLevel [3].text = "+ Cây Lê";
				listTxtPopupInforNextLevel [4].text = "+ Kẹo Sữa";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 14:
				listTxtPopupInforNextLevel [3].text = "+ Dâu Tây";
				listTxtPopupInforNextLevel [4].text = "+ Bánh Hoa Quả";
				listTxtPopupInforNextLevel [5].text = "+ Đơn vận chuyển 4";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 15:
				listTxtPopupInforNextLevel [3].text = "+ Cây Ca cao";
				listTxtPopupInforNextLevel [4].text = "+ Chuồng Heo";
				listTxtPopupInforNextLevel [5].text = "+ Thức Ăn Heo";
				listTxtPopupInforNextLevel [6].text = "+ Chợ: Vật nuôi";
				break;
			case 16:
				listTxtPopupInforNextLevel [3].text = "+ Hoa Lan";
				listTxtPopupInforNextLevel [4].text = "+ Xúc Xích";
				listTxtPopupInforNextLevel [5].text = "+ Hoa Trang Trí 3";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 17:
				listTxtPopupInforNextLevel [3].text = "+ Cây Dừa";
				listTxtPopupInforNextLevel [4].text = "+ Kẹo Dẻo";
				listTxtPopupInforNextLevel [5].text = "+ Đơn vận chuyển 5";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 18:
				listTxtPopupInforNextLevel [3].text = "+ Cây Chè";
				listTxtPopupInforNextLevel [4].text = "+ Bột Matcha";
				listTxtPopupInforNextLevel [5].text = "+ Gara";
				listTxtPopupInforNextLevel [6].text = "+ Xe Ô tô Xanh";
				break;
			case 19:
				listTxtPopupInforNextLevel [3].text = "+ Cây Sơ-ri";
				listTxtPopupInforNextLevel [4].text = "+ Nước ép Dưa Hấu";
				listTxtPopupInforNextLevel [5].text = "+ Hoa Trang Trí 4";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 20:
				listTxtPopupInforNextLevel [3].text = "+ Ao Cá Hề";
				listTxtPopupInforNextLevel [4].text = "+ Thức ăn Cá";
				listTxtPopupInforNextLevel [5].text = "+ Danh Hiệu Mới";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 21:
				listTxtPopupInforNextLevel [3].text = "+ Dưa Chuột";
				listTxtPopupInforNextLevel [4].text = "+ Nước Ép Dưa Chuột";
				listTxtPopupInforNextLevel [5].text = "+ Đơn vận chuyển 6";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 22:
				listTxtPopupInforNextLevel [3].text = "+ Hoa Ly";
				listTxtPopupInforNextLevel [4].text = "+ Kem Matcha";
				listTxtPopupInforNextLevel [5].text = "+ Đơn vận chuyển 7";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 23:
				listTxtPopupInforNextLevel [3].text = "+ Cây Đu Đủ";
				listTxtPopupInforNextLevel [4].text = "+ Bánh pizza";
				listTxtPopupInforNextLevel [5].text = "+ Hoa Trang Trí 5";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 24:
				listTxtPopupInforNextLevel [3].text = "+ Cây Nho";
				listTxtPopupInforNextLevel [4].text = "+ Nước Ép Nho";
				listTxtPopupInforNextLevel [5].text = "+ Đơn vận chuyển 8";
				listTxtPopupInforNextLevel [6].text = "+ Chợ: Bán Bánh Kẹo";
				break;
			case 25:
				listTxtPopupInforNextLevel [3].text = "+ Hoa Rơn";
				listTxtPopupInforNextLevel [4].text = "+ Ao Cá Koi";
				listTxtPopupInforNextLevel [5].text = "+ Bột Sôcôla";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 26:
				listTxtPopupInforNextLevel [3].text = "+ Cây Điều";
				listTxtPopupInforNextLevel [4].text = "+ Nhà Máy Đồ Hộp";
				listTxtPopupInforNextLevel [5].text = "+ Hộp Chè";
				listTxtPopupInforNextLevel [6].text = "+ Hộp Điều";
				break;
			case 27:
				listTxtPopupInforNextLevel [3].text = "+ Cây Lạc";
				listTxtPopupInforNextLevel [4].text = "+ Nước Ép Táo";
				listTxtPopupInforNextLevel [5].text = "+ Đơn vận chuyển 9";
				listTxtPopupInforNextLevel [6].text = "+ Hoa Trang Trí 6";
				break;
			case 28:
				listTxtPopupInforNextLevel [3].text = "+ Hoa Tú Cầu";
				listTxtPopupInforNextLevel [4].text = "+ Nhà máy đông lạnh";
				listTxtPopupInforNextLevel [5].text = "+ Gara: Xe đỏ";
				listTxtPopupInforNextLevel [6].text = "+ Thịt Heo Đông lạnh";
				break;
			case 29:
				listTxtPopupInforNextLevel [3].text = "+ Cây Tiêu";
				listTxtPopupInforNextLevel [4].text = "+ Hộp Tiêu";
				listTxtPopupInforNextLevel [5].text = "+ Đơn vận chuyển 10";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 30:
				listTxtPopupInforNextLevel [3].text = "+ Chuồng Vịt";
				listTxtPopupInforNextLevel [4].text = "+ Thức ăn Vịt";
				listTxtPopupInforNextLevel [5].text = "+ Bánh Trứng";
				listTxtPopupInforNextLevel [6].text = "+ Danh Hiệu Mới";
				break;
			case 31:
				listTxtPopupInforNextLevel [3].text = "+ Cây Thanh Long";
				listTxtPopupInforNextLevel [4].text = "+ Nhà Máy Sấy";
				listTxtPopupInforNextLevel [5].text = "+ Đủ Đủ Sấy";
				listTxtPopupInforNextLevel [6].text = "+ Thanh Long Sấy";
				break;
			case 32:
				listTxtPopupInforNextLevel [3].text = "+ Hoa Hướng Dương";
				listTxtPopupInforNextLevel [4].text = "+ Kẹo Que";
				listTxtPopupInforNextLevel [5].text = "+ Chợ: Bán Đồ Uống";
				listTxtPopupInforNextLevel [6].text = "+ Ghế Gỗ 1000 năm";
				break;
			case 33:
				listTxtPopupInforNextLevel [3].text = "+ Cây Ô-liu";
				listTxtPopupInforNextLevel [4].text = "+ Nhà máy Dầu Ăn";
				listTxtPopupInforNextLevel [5].text = "+ Dầu Lạc";
				listTxtPopupInforNextLevel [6].text = "+ Dầu Ô-liu";
				break;
			case 34:
				listTxtPopupInforNextLevel [3].text = "+ Nước ép Hoa Quả";
				listTxtPopupInforNextLevel [4].text = "+ Đơn vận chuyển 12";
				listTxtPopupInforNextLevel [5].text = "+ Bàn Gỗ Cổ";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 35:
				listTxtPopupInforNextLevel [3].text = "+ Chuồng Thỏ";
				listTxtPopupInforNextLevel [4].text = "+ Thỏ con";
				listTxtPopupInforNextLevel [5].text = "+ Thức ăn Thỏ";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 36:
				listTxtPopupInforNextLevel [3].text = "+ Cây Mít";
				listTxtPopupInforNextLevel [4].text = "+ Mít Sấy";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 37:
				listTxtPopupInforNextLevel [3].text = "+ Cây Ớt";
				listTxtPopupInforNextLevel [4].text = "+ Thịt cá đông lạnh";
				listTxtPopupInforNextLevel [5].text = "+ Đơn vận chuyển 13";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 38:
				listTxtPopupInforNextLevel [3].text = "+ Mở Cảng Biển";
				listTxtPopupInforNextLevel [4].text = "+ Shop Biển: Tàu hàng";
				listTxtPopupInforNextLevel [5].text = "+ Nhiệm vụ Biển 1";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 39:
				listTxtPopupInforNextLevel [3].text = "+ Cây Ổi";
				listTxtPopupInforNextLevel [4].text = "+ Ổi Sấy";
				listTxtPopupInforNextLevel [5].text = "+ Chợ: Bán Đồ Hộp";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 40:
				listTxtPopupInforNextLevel [3].text = "+ Danh Hiệu Mới";
				listTxtPopupInforNextLevel [4].text = "+ Chuồng Cừu";
				listTxtPopupInforNextLevel [5].text = "+ Cừu Con";
				listTxtPopupInforNextLevel [6].text = "+ Thức ăn cho Cừu";
				break;
			case 41:
				listTxtPopupInforNextLevel [3].text = "+ Kẹo Sôcôla";
				listTxtPopupInforNextLevel [4].text = "+ Đơn vận chuyển 14";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 42:
				listTxtPopupInforNextLevel [3].text = "+ Cây Cà Phê";
				listTxtPopupInforNextLevel [4].text = "+ Thịt thỏ đông lạnh";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 43:
				listTxtPopupInforNextLevel [3].text = "+ Kem Sôcôla";
				listTxtPopupInforNextLevel [4].text = "+ Bonsai 1";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 44:
				listTxtPopupInforNextLevel [3].text = "+ Nước ép Matcha";
				listTxtPopupInforNextLevel [4].text = "+ Đơn vận chuyển 15";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 45:
				listTxtPopupInforNextLevel [3].text = "+ Cây Quýt";
				listTxtPopupInforNextLevel [4].text = "+ Shop Biển: Tàu Bé";
				listTxtPopupInforNextLevel [5].text = "+ Nhiệm Vụ Biển 2";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 46:
				listTxtPopupInforNextLevel [3].text = "+ Bánh Ga-tô";
				listTxtPopupInforNextLevel [4].text = "";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 47:
				listTxtPopupInforNextLevel [3].text = "+ Nước Ép Socola";
				listTxtPopupInforNextLevel [4].text = "+ Bonsai 2";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 48:
				listTxtPopupInforNextLevel [3].text = "+ Cây Sầu Riêng";
				listTxtPopupInforNextLevel [4].text = "+ Shop Biển: Tàu Hàng";
				listTxtPopupInforNextLevel [5].text = "+ Nhiệm Vụ Biển 3";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 49:
				listTxtPopupInforNextLevel [3].text = "+ Nhà Máy Bia";
				listTxtPopupInforNextLevel [4].text = "+ Bia 888";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 50:
				listTxtPopupInforNextLevel [3].text = "+ Danh Hiệu Mới";
				listTxtPopupInforNextLevel [4].text = "+ Tượng Tiên Cá";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;

			// A next level outside 2 to 50, such as 51 for a player at 50 or 1 for a player at 0,
			// shows an ellipsis and clears the other three lines.
			default:
				listTxtPopupInforNextLevel [3].text = "...";
				listTxtPopupInforNextLevel [4].text = "";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";			
				break;
			}		
		} else {

			// The English branch has the same layout and case numbers as the Vietnamese one, so a
			// change to a level's unlocks has to be made in both switches.
			listTxtPopupInforNextLevel [0].text = "Next Level: ";
			listTxtPopupInforNextLevel [1].text = "" + (levelManager.numberLevel + 1);
			listTxtPopupInforNextLevel [2].text = "New Item:";

			// Keyed, like the Vietnamese switch, on the level the player will reach next.
			switch (levelManager.numberLevel + 1) {

			case 2:			
				listTxtPopupInforNextLevel [3].text = "+ Hencoop";
				listTxtPopupInforNextLevel [4].text = "+ Chicken";
				listTxtPopupInforNextLevel [5].text = "+ Rice Mill";
				listTxtPopupInforNextLevel [6].text = "+ Bean";
				break;
			case 3:
				listTxtPopupInforNextLevel [3].text = "+ Cane";
				listTxtPopupInforNextLevel [4].text = "+ Flour Machine";
				listTxtPopupInforNextLevel [5].text = "+ Sugar";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 4:
				listTxtPopupInforNextLevel [3].text = "+ Daisy";
				listTxtPopupInforNextLevel [4].text = "+ Flour";
				listTxtPopupInforNextLevel [5].text = "+ Market";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 5:
				listTxtPopupInforNextLevel [3].text = "+ Apple";
				listTxtPopupInforNextLevel [4].text = "+ Cowshed";
				listTxtPopupInforNextLevel [5].text = "+ Cow";
				listTxtPopupInforNextLevel [6].text = "+ Cow Food";
				break;
			case 6:
				listTxtPopupInforNextLevel [3].text = "+ Tomato";
				listTxtPopupInforNextLevel [4].text = "+ Milk Machine";
				listTxtPopupInforNextLevel [5].text = "+ Milk Bottle";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 7:
				listTxtPopupInforNextLevel [3].text = "+ Blossom peach";
				listTxtPopupInforNextLevel [4].text = "+ Order 1";
				listTxtPopupInforNextLevel [5].text = "+ Note Broad";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 8:
				listTxtPopupInforNextLevel [3].text = "+ Peach";
				listTxtPopupInforNextLevel [4].text = "+ Order 2";
				listTxtPopupInforNextLevel [5].text = "+ Flower 1";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 9:
				listTxtPopupInforNextLevel [3].text = "+ Watermelon";
				listTxtPopupInforNextLevel [4].text = "+ Yagurt";
				listTxtPopupInforNextLevel [5].text = "+ Market: Sell Flower";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			// Cases 10, 20, 30, 40 and 50 each list a New Title line, the levels at which
			// LoadPopupInfor's title band changes.
			case 10:
				listTxtPopupInforNextLevel [3].text = "+ Orange";
				listTxtPopupInforNextLevel [4].text = "+ Sheepyard";
				listTxtPopupInforNextLevel [5].text = "+ Sheep Food";
				listTxtPopupInforNextLevel [6].text = "+ New Title";
				break;
			case 11:
				listTxtPopupInforNextLevel [3].text = "+ Rose";
				listTxtPopupInforNextLevel [4].text = "+ Bread";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 12:
				listTxtPopupInforNextLevel [3].text = "+ Radish";
				listTxtPopupInforNextLevel [4].text = "+ Order 3";
				listTxtPopupInforNextLevel [5].text = "+ Flower 2";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 13:
				listTxtPopupInforNextLevel [3].text = "+ Pear";
				listTxtPopupInforNextLevel [4].text = "+ Milk Candy";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 14:
				listTxtPopupInforNextLevel [3].text = "+ Strawberry";
				listTxtPopupInforNextLevel [4].text = "+ Fruit Cake";
				listTxtPopupInforNextLevel [5].text = "+ Order 4";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 15:
				listTxtPopupInforNextLevel [3].text = "+ Cocoa";
				listTxtPopupInforNextLevel [4].text = "+ Pigsty";
				listTxtPopupInforNextLevel [5].text = "+ Pig Food";
				listTxtPopupInforNextLevel [6].text = "+ Market: Stable";
				break;
			case 16:
				listTxtPopupInforNextLevel [3].text = "+ Orchid";
				listTxtPopupInforNextLevel [4].text = "+ Sausage";
				listTxtPopupInforNextLevel [5].text = "+ Flower 3";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 17:
				listTxtPopupInforNextLevel [3].text = "+ Cococut";
				listTxtPopupInforNextLevel [4].text = "+ Mashmallow";
				listTxtPopupInforNextLevel [5].text = "+ Order 5";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 18:
				listTxtPopupInforNextLevel [3].text = "+ Tea";
				listTxtPopupInforNextLevel [4].text = "+ Matcha Flour";
				listTxtPopupInforNextLevel [5].text = "+ Gara";
				listTxtPopupInforNextLevel [6].text = "+ Blue Car";
				break;
			case 19:
				listTxtPopupInforNextLevel [3].text = "+ Sori";
				listTxtPopupInforNextLevel [4].text = "+ Watermelon Juice";
				listTxtPopupInforNextLevel [5].text = "+ Flower 4";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 20:
				listTxtPopupInforNextLevel [3].text = "+ Pound 1";
				listTxtPopupInforNextLevel [4].text = "+ Fish Food";
				listTxtPopupInforNextLevel [5].text = "+ Clown Fish";
				listTxtPopupInforNextLevel [6].text = "+ New Title";
				break;
			case 21:
				listTxtPopupInforNextLevel [3].text = "+ Cucumber";
				listTxtPopupInforNextLevel [4].text = "+ Cucumber Juice";
				listTxtPopupInforNextLevel [5].text = "+ Order 6";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 22:
				listTxtPopupInforNextLevel [3].text = "+ Lily Flower";
				listTxtPopupInforNextLevel [4].text = "+ Matcha Cream";
				listTxtPopupInforNextLevel [5].text = "+ Order 7";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 23:
				listTxtPopupInforNextLevel [3].text = "+ Papaya";
				listTxtPopupInforNextLevel [4].text = "+ Pizza cake";
				listTxtPopupInforNextLevel [5].text = "+ Flower 5";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 24:
				listTxtPopupInforNextLevel [3].text = "+ Grape";
				listTxtPopupInforNextLevel [4].text = "+ Grape Juice";
				listTxtPopupInforNextLevel [5].text = "+ Order 8";
				listTxtPopupInforNextLevel [6].text = "+ Market: Sell Candy";
				break;
			case 25:
				listTxtPopupInforNextLevel [3].text = "+ Ron Flower";
				listTxtPopupInforNextLevel [4].text = "+ Pound 2";
				listTxtPopupInforNextLevel [5].text = "+ Koi Fish";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 26:
				listTxtPopupInforNextLevel [3].text = "+ Cashew";
				listTxtPopupInforNextLevel [4].text = "+ Cannery";
				listTxtPopupInforNextLevel [5].text = "+ Tex Box";
				listTxtPopupInforNextLevel [6].text = "+ Cashew Box";
				break;
			case 27:
				listTxtPopupInforNextLevel [3].text = "+ Peanut";
				listTxtPopupInforNextLevel [4].text = "+ Pear Juice";
				listTxtPopupInforNextLevel [5].text = "+ Order 9";
				listTxtPopupInforNextLevel [6].text = "+ Flower 6";
				break;
			case 28:
				listTxtPopupInforNextLevel [3].text = "+ Hydrangea";
				listTxtPopupInforNextLevel [4].text = "+ Freeze Machine";
				listTxtPopupInforNextLevel [5].text = "+ Gara: Red Car";
				listTxtPopupInforNextLevel [6].text = "+ Frozen Pork";
				break;
			case 29:
				listTxtPopupInforNextLevel [3].text = "+ Pepper";
				listTxtPopupInforNextLevel [4].text = "+ Pepper Box";
				listTxtPopupInforNextLevel [5].text = "+ Order 10";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 30:
				listTxtPopupInforNextLevel [3].text = "+ Duckcoop";
				listTxtPopupInforNextLevel [4].text = "+ Duck Food";
				listTxtPopupInforNextLevel [5].text = "+ Eggs Cake";
				listTxtPopupInforNextLevel [6].text = "+ New Title";
				break;
			case 31:
				listTxtPopupInforNextLevel [3].text = "+ Pitaya";
				listTxtPopupInforNextLevel [4].text = "+ Dry Machine";
				listTxtPopupInforNextLevel [5].text = "+ Dry Papaya";
				listTxtPopupInforNextLevel [6].text = "+ Dry Pitaya";
				break;
			case 32:
				listTxtPopupInforNextLevel [3].text = "+ Sun Flower";
				listTxtPopupInforNextLevel [4].text = "+ Lollipop";
				listTxtPopupInforNextLevel [5].text = "+ Market: Drink";
				listTxtPopupInforNextLevel [6].text = "+ Old Chair";
				break;
			case 33:
				listTxtPopupInforNextLevel [3].text = "+ Olive";
				listTxtPopupInforNextLevel [4].text = "+ Oil Machine";
				listTxtPopupInforNextLevel [5].text = "+ Peanut Oil";
				listTxtPopupInforNextLevel [6].text = "+ Olive Oil";
				break;
			case 34:
				listTxtPopupInforNextLevel [3].text = "+ Fruit Juice";
				listTxtPopupInforNextLevel [4].text = "+ Order 12";
				listTxtPopupInforNextLevel [5].text = "+ Old Table";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 35:
				listTxtPopupInforNextLevel [3].text = "+ Rabbit Cage";
				listTxtPopupInforNextLevel [4].text = "+ Rabbit";
				listTxtPopupInforNextLevel [5].text = "+ Rabbit Food";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 36:
				listTxtPopupInforNextLevel [3].text = "+ Jack Fruit";
				listTxtPopupInforNextLevel [4].text = "+ Dry Jack";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 37:
				listTxtPopupInforNextLevel [3].text = "+ Chilli";
				listTxtPopupInforNextLevel [4].text = "+ Frozen Fish";
				listTxtPopupInforNextLevel [5].text = "+ Order 13";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 38:
				listTxtPopupInforNextLevel [3].text = "+ Seaport";
				listTxtPopupInforNextLevel [4].text = "+ Ship Shop: Ship 1";
				listTxtPopupInforNextLevel [5].text = "+ Sea Question 1";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 39:
				listTxtPopupInforNextLevel [3].text = "+ Guava";
				listTxtPopupInforNextLevel [4].text = "+ Dry Guava";
				listTxtPopupInforNextLevel [5].text = "+ Market: Cannery";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 40:
				listTxtPopupInforNextLevel [3].text = "+ New Title";
				listTxtPopupInforNextLevel [4].text = "+ Goatyard";
				listTxtPopupInforNextLevel [5].text = "+ Goat";
				listTxtPopupInforNextLevel [6].text = "+ Goat Food";
				break;
			case 41:
				listTxtPopupInforNextLevel [3].text = "+ Socola Candy";
				listTxtPopupInforNextLevel [4].text = "+ Order 14";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 42:
				listTxtPopupInforNextLevel [3].text = "+ Coffe";
				listTxtPopupInforNextLevel [4].text = "+ Frozen Rabbit";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 43:
				listTxtPopupInforNextLevel [3].text = "+ Socola Cream";
				listTxtPopupInforNextLevel [4].text = "+ Bonsai 1";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 44:
				listTxtPopupInforNextLevel [3].text = "+ Matcha Juice";
				listTxtPopupInforNextLevel [4].text = "+ Order 15";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 45:
				listTxtPopupInforNextLevel [3].text = "+ Tangerine";
				listTxtPopupInforNextLevel [4].text = "+ Ship Shop: Ship 2";
				listTxtPopupInforNextLevel [5].text = "+ Sea Quest 2";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 46:
				listTxtPopupInforNextLevel [3].text = "+ Gato Cake";
				listTxtPopupInforNextLevel [4].text = "";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 47:
				listTxtPopupInforNextLevel [3].text = "+ Socola Juice";
				listTxtPopupInforNextLevel [4].text = "+ Bonsai 2";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 48:
				listTxtPopupInforNextLevel [3].text = "+ Durian";
				listTxtPopupInforNextLevel [4].text = "+ Ship Shop: Ship 3";
				listTxtPopupInforNextLevel [5].text = "+ Sea question 3";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 49:
				listTxtPopupInforNextLevel [3].text = "+ Beer Machine";
				listTxtPopupInforNextLevel [4].text = "+ Beer";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;
			case 50:
				listTxtPopupInforNextLevel [3].text = "+ New Title";
				listTxtPopupInforNextLevel [4].text = "+ Fairy tail";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";
				break;

			// Same fallback as the Vietnamese default: an ellipsis for any level without its own
			// case.
			default:
				listTxtPopupInforNextLevel [3].text = "...";
				listTxtPopupInforNextLevel [4].text = "";
				listTxtPopupInforNextLevel [5].text = "";
				listTxtPopupInforNextLevel [6].text = "";			
				break;
			}		

		}
	
	}

	/// <summary>
	/// Switches from the menu to the info panel: fills the texts, hides dialogLevel, grows the
	/// panel to full scale over 0.5 seconds, and pans the camera over 0.2 seconds to 2 units above
	/// the home.
	/// </summary>
	public void BtnInformations(){

		
		ControllerSound.Instance.Sound1 (1);
		// Filled before activation so the panel appears with the current level, not values left
		// from an earlier opening.
		LoadPopupInfor ();
		dialogLevel.SetActive(false);
		popupInfor.SetActive (true);
		popupInfor.transform.DOScale (new Vector3 (1, 1, 1), 0.5f);
		cam.transform.DOMove (new Vector3 (this.gameObject.transform.position.x , this.gameObject.transform.position.y +2, -10), 0.2f, false);
		// The menu is closed with its Animator disabled, matching how CastRay closes it, so only
		// the panel remains on screen.
		popupUI.SetActive(false);
		popupUI.GetComponent<Animator> ().enabled = false;

	
	}

	/// <summary>
	/// Same sequence as BtnInformations for the next-level panel; neither method closes the other's
	/// panel, so both stay open if both are called before a press closes them.
	/// </summary>
	public void BtnInformationsNextLevel(){


		ControllerSound.Instance.Sound1 (1);
		LoadPopupNextLevel ();
		dialogLevel.SetActive(false);
		popupInforNextLevel.SetActive (true);
		popupInforNextLevel.transform.DOScale (new Vector3 (1, 1, 1), 0.5f);
		cam.transform.DOMove (new Vector3 (this.gameObject.transform.position.x , this.gameObject.transform.position.y +2, -10), 0.2f, false);
		popupUI.SetActive(false);
		popupUI.GetComponent<Animator> ().enabled = false;


	}

	/// <summary>
	/// Plays the click animation at most once per 0.7 seconds: the flag blocks overlapping runs,
	/// the trigger starts the Animator, and after the wait the flag clears and the scale is reset.
	/// </summary>
	IEnumerator delayAnim(){

		if (checkAnim == false) {

			checkAnim = true;
			// Requires an Animator on this object with a trigger parameter named click.
			this.gameObject.GetComponent<Animator> ().SetTrigger ("click");
			yield return new WaitForSeconds (0.7f);
			checkAnim = false;
			// Forces the home back to unit scale once the wait ends, whatever scale the animation
			// left.
			this.gameObject.transform.localScale = new Vector3 (1, 1, 1);
		
		}
	}
}
