/*
 * Tracks the player's level and experience, keeps them in PlayerPrefs, and runs the level-up
 * sequence with its rewards and popup. Awake reads the three saved numbers, and Start collects the
 * other singleton managers and draws the level and experience labels. AddExp is the usual entry
 * point: it adds experience, calls UpdateLevel when the threshold is met, then redraws the labels
 * and saves. UpdateLevel raises the level and resets the counters. It then plays a sound, spawns
 * an effect under the camera, fills and opens the popup, calls MyAdvertisement and grants the
 * BonusLevelUp rewards, and the popup and the rewards both read the new numberLevel.
 */
using Core.Model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from Singleton&lt;LevelManager&gt;, so other code reaches it through
/// LevelManager.Instance, which Start also uses to fill its own levelManager field.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
	#region manager

	/// <summary>
	/// These references are filled in Start. AddExp (through UpdateLevel and BonusLevelUp),
	/// TestLevel and ShowPopupLevelUp all use them, so they need Start to have run first.
	/// </summary>
	private CoinManager coinManager;
    private CropStoreManager cropStoreManager;
    private ControllerSound controllerSound;
	private LanguageManager languageManager;
	/// <summary>
	/// Holds LevelManager.Instance, and ShowPopupLevelUp reads numberLevel through this field
	/// instead of directly.
	/// </summary>
	private LevelManager levelManager;

	#endregion

	#region level		

	/// <summary>
	/// Current level. It starts at 1 when nothing is saved, and only UpdateLevel raises it, by one
	/// step per call. LoadLevel overwrites any value the Inspector gives these public fields.
	/// </summary>
	public int numberLevel;
    /// <summary>
    /// Experience gathered toward the next level, set back to 0 on each level-up.
    /// </summary>
    public int numberExp;
    /// <summary>
    /// Experience needed for the next level. It is 9 before the first level-up, which is the load
    /// default, and level*50 afterwards, so level 2 needs 100 and level 3 needs 150.
    /// </summary>
    public int numberExpUp;

	#endregion

	#region decoration

	/// <summary>
	/// Camera object; the level-up effect is placed relative to its position and parented to it.
	/// </summary>
	public GameObject cam;

	/// <summary>
	/// Prefab that UpdateLevel instantiates once per level-up.
	/// </summary>
	public GameObject effectLevelUp;
	/// <summary>
	/// Activated and scaled in by ShowPopupLevelUp; no method in this class deactivates it.
	/// </summary>
	public GameObject popupLevelUp;
	/// <summary>
	/// Its Image component receives the title sprite for the selected language.
	/// </summary>
	public GameObject imgTxtNameLevelUp;

	/// <summary>
	/// Shows the level with a leading zero below 10; LoadText writes it.
	/// </summary>
	public Text txtNumberLevel;
    /// <summary>
    /// Shows the counter as "(exp/threshold)", written by LoadText.
    /// </summary>
    public Text txtNumberExp;
    /// <summary>
    /// Popup labels: index 0 takes the level number, index 1 the heading and indices 2 to 5 the
    /// unlocked items, so the array needs at least six entries.
    /// </summary>
    public Text[] listTxtPopupLevelUp;
	/// <summary>
	/// Title sprites: index 0 is used for English and index 1 for Vietnamese, so the array needs at
	/// least two entries.
	/// </summary>
	public Sprite[] listSpriteTextNameLevelUp;

	#endregion

	#region function Start

	/// <summary>
	/// Loading in Awake puts the saved values in place before this component's Start draws them,
	/// and before other components' Start methods can read the public level fields.
	/// </summary>
	private void Awake()
	{
		// Replaces any Inspector values of numberLevel, numberExp and numberExpUp with the saved
		// ones or the defaults.
		LoadLevel();
	}

	/// <summary>
	/// Start runs after Awake, so LoadText here draws the values that LoadLevel has already loaded.
	/// </summary>
	private void Start()
	{
		//	get manager
		coinManager = CoinManager.Instance;
		cropStoreManager = CropStoreManager.Instance;
		controllerSound = ControllerSound.Instance;
		languageManager = LanguageManager.Instance;
		levelManager = LevelManager.Instance;

		// Without this call the labels keep whatever text the scene gave them until the first
		// AddExp.
		LoadText();
	}

	#endregion

	#region function main

	/// <summary>
	/// Grants 1000 experience and adds 100000 through AddCoin with index 0, the index BonusLevelUp
	/// uses for coins. AddExp checks the threshold only once, so this gives a single level-up, and
	/// the rest of the 1000 is dropped.
	/// </summary>
	public void TestLevel(){
		AddExp(1000);
		coinManager.AddCoin(0,100000);
	}

	/// <summary>
	/// Adds experience and levels up at most once per call, because the threshold is checked with
	/// if and not a loop. For example, at level 2 with 90/100, AddExp(250) makes 340 and triggers
	/// UpdateLevel, and the counter becomes 0/150 with the remaining 240 dropped. A negative value
	/// lowers numberExp with no lower bound.
	/// </summary>
	public void AddExp(int value)
    {
		numberExp += value;

		// The >= means reaching the threshold exactly counts: at level 1 with 0/9, AddExp(9) gives
		// level 2.
		if (numberExp >= numberExpUp)
		{
			UpdateLevel();
		}

		// The redraw and save come after the possible level-up so both show the new level and the
		// reset counter. UpdateLevel does not save by itself, so the save here also stores the
		// changes it made.
		LoadText();
		SaveLevel();

	}

	/// <summary>
	/// This method is public, so it can also run without AddExp. In that case the new level is
	/// neither written to PlayerPrefs nor shown in the labels until the next AddExp.
	/// </summary>
	public void UpdateLevel()
	{
		// Incremented first because ShowPopupLevelUp and BonusLevelUp both read the new level.
		numberLevel++;
		// Experience above the threshold is not carried over to the new level.
		numberExp = 0;
		// Uses the new level, so going from 4 to 5 sets the threshold to 250.
		numberExpUp = numberLevel * 50;

		controllerSound.Sound2(2);

		// Spawned at the camera's x, 5 units below its y, at z 0 and with no rotation.
		GameObject eff = Instantiate(effectLevelUp, new Vector3(cam.transform.position.x, cam.transform.position.y - 5, 0), Quaternion.identity);
		// SetParent keeps the world position by default, so the effect starts where it was spawned
		// and then moves with the camera.
		eff.transform.SetParent(cam.transform);

		// The popup is filled before the rewards are granted, and both use the same numberLevel.
		ShowPopupLevelUp();

		MyAdvertisement.ShowFullNormal();
		// The rewards come last, after the level, the counters and the popup are updated, so the
		// coin amounts come from the new level.
		BonusLevelUp();
	}

	/// <summary>
	/// Grants rewards for the level just reached. Coins equal 50*level+50 and diamonds equal
	/// 5*level+5; for level 2 that is 150 coins and 15 diamonds. The values go through
	/// CoinManager.AddCoin, which shows and saves them.
	/// </summary>
	private void BonusLevelUp(){

		coinManager.AddCoin(0, numberLevel * 50 + 50);
		coinManager.AddCoin(1, numberLevel * 5 + 5);

		// Each case calls AddStoreCrop(i, 2) for every index below a bound, and most cases also
		// call AddStoreCrop with one more index and 10. Up to level 19 the bound and that extra
		// index both equal the level, so level 7 gives 2 to each of indices 0 to 6 and 10 to index
		// 7. From level 20 the bound falls behind the level and stops growing at 37.
		switch (numberLevel) {

			// Levels 2, 5, 10, 15, 20, 25, 30, 35 and 40 also call AddStoreGoods with 10, and the
			// goods index goes from 0 up to 8 in that order.
			case 2: 
				for (int i = 0; i < 2; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(2, 10);
				// GoodsStoreManager is read through its Instance at each call, unlike
				// cropStoreManager, which is cached in Start.
				GoodsStoreManager.Instance.AddStoreGoods(0,10);
				break;

			case 3: 
				for (int i = 0; i < 3; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(3, 10);
				break;
			case 4: 
				for (int i = 0; i < 4; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(4, 10);
				break;
			case 5: 
				for (int i = 0; i < 5; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(5, 10);
				GoodsStoreManager.Instance.AddStoreGoods(1,10);
				break;

			case 6: 
				for (int i = 0; i < 6; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(6, 10);
				break;

			case 7: 
				for (int i = 0; i < 7; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(7, 10);
				break;

			case 8: 
				for (int i = 0; i < 8; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(8, 10);
				break;

			case 9: 
				for (int i = 0; i < 9; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(9, 10);
				break;

			case 10: 
				for (int i = 0; i < 10; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(10, 10);
				GoodsStoreManager.Instance.AddStoreGoods(2,10);
				break;

			case 11: 
				for (int i = 0; i < 11; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(11, 10);
				break;

			case 12: 
				for (int i = 0; i < 12; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(12, 10);
				break;

			case 13: 
				for (int i = 0; i < 13; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(13, 10);
				break;

			case 14: 
				for (int i = 0; i < 14; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(14, 10);
				break;

			case 15: 
				for (int i = 0; i < 15; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(15, 10);
				GoodsStoreManager.Instance.AddStoreGoods(3,10);
				break;

			case 16: 
				for (int i = 0; i < 16; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(16, 10);
				break;

			case 17: 
				for (int i = 0; i < 17; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(17, 10);
				break;

			case 18: 
				for (int i = 0; i < 18; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(18, 10);
				break;

			case 19: 
				for (int i = 0; i < 19; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(19, 10);
				break;

			// Level 20 gives 2 to each of indices 0 to 19 and makes no 10-unit crop call; index 20
			// gets its 10 at level 21.
			case 20: 
				for (int i = 0; i < 20; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				GoodsStoreManager.Instance.AddStoreGoods(4,10);
				break;

			case 21: 
				for (int i = 0; i < 20; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(20, 10);
				break;

			case 22: 
				for (int i = 0; i < 21; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(21, 10);
				break;

			case 23: 
				for (int i = 0; i < 22; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(22, 10);
				break;

			case 24: 
				for (int i = 0; i < 23; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(23, 10);
				break;

			case 25: 
				for (int i = 0; i < 24; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(24, 10);
				GoodsStoreManager.Instance.AddStoreGoods(5,10);
				break;

			case 26: 
				for (int i = 0; i < 25; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(25, 10);
				break;

			case 27: 
				for (int i = 0; i < 26; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(26, 10);
				break;

			case 28: 
				for (int i = 0; i < 27; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(27, 10);
				break;

			case 29: 
				for (int i = 0; i < 28; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(28, 10);
				break;

			// Level 30 keeps level 29's bound of 28. Like levels 20, 34, 35 and 40, it makes no
			// 10-unit crop call.
			case 30: 
				for (int i = 0; i < 28; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				GoodsStoreManager.Instance.AddStoreGoods(6,10);
				break;

			case 31: 
				for (int i = 0; i < 29; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(29, 10);
				break;

			case 32: 
				for (int i = 0; i < 30; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(30, 10);
				break;

			case 33: 
				for (int i = 0; i < 31; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(31, 10);
				break;
			// Levels 33, 34 and 35 share a bound of 31, and only 33 adds a 10-unit call.
			case 34: 
				for (int i = 0; i < 31; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				break;

			case 35: 
				for (int i = 0; i < 31; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				GoodsStoreManager.Instance.AddStoreGoods(7,10);
				break;

			case 36: 
				for (int i = 0; i < 32; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(32, 10);
				break;

			case 37: 
				for (int i = 0; i < 33; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(33, 10);
				break;

			// Level 38 repeats level 37's calls, with bound 33 and 10 to index 33. Levels 39 to 41
			// all use a bound of 34, and levels 42 to 44 all give 10 to index 35.
			case 38: 
				for (int i = 0; i < 33; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(33, 10);
				break;

			case 39: 
				for (int i = 0; i < 34; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(34, 10);
				break;

			case 40: 
				for (int i = 0; i < 34; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				GoodsStoreManager.Instance.AddStoreGoods(8,10);
				break;

			case 41: 
				for (int i = 0; i < 34; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(34, 10);
				break;

			case 42: 
				for (int i = 0; i < 35; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(35, 10);
				break;

			case 43: 
				for (int i = 0; i < 35; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(35, 10);
				break;

			case 44: 
				for (int i = 0; i < 35; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(35, 10);
				break;
			case 45: 
				for (int i = 0; i < 36; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(36, 10);
				break;

			// There is no case for 46, so level 46 takes the default branch. Level 47 repeats
			// level 45's calls, with bound 36 and 10 to index 36.
			case 47: 
				for (int i = 0; i < 36; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(36, 10);
				break;
			case 48: 
				for (int i = 0; i < 37; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				cropStoreManager.AddStoreCrop(37, 10);
				break;
			// Reached by any level without a case, such as 46 or any level above 48. It gives 2 to
			// each of indices 0 to 36, with no goods and no 10-unit call.
			default:
				for (int i = 0; i < 37; i++) {
					cropStoreManager.AddStoreCrop(i, 2);
				}
				break;
		}

	}

	#endregion 

	#region function local

	/// <summary>
	/// Levels below 10 get a leading zero, so level 7 shows "07" and level 12 shows "12".
	/// </summary>
	private void LoadText()
	{
		if (numberLevel < 10)
			txtNumberLevel.text = "0" + numberLevel;
		else
			txtNumberLevel.text = "" + numberLevel;

		// Shows the raw counter and threshold, so right after reaching level 2 it reads "(0/100)".
		txtNumberExp.text = "(" + numberExp + "/" + numberExpUp + ")";
	}

	#endregion

	#region function save and load

	/// <summary>
	/// Writes the three values under fixed keys that LoadLevel reads back. If a key is renamed in
	/// one method and not the other, the next launch falls back to that value's default.
	/// </summary>
	private void SaveLevel(){

		PlayerPrefs.SetInt("LevelManagernumberExp",numberExp);
		PlayerPrefs.SetInt("LevelManagernumberExpUp",numberExpUp);
		PlayerPrefs.SetInt("LevelManagernumberLevel",numberLevel);

	}
	/// <summary>
	/// When a key is missing, the values fall back to level 1, experience 0 and threshold 9. A new
	/// player's first level-up therefore needs only 9 experience, while later ones follow level*50.
	/// </summary>
	private void LoadLevel(){

		numberExp = PlayerPrefs.GetInt("LevelManagernumberExp",0);
		numberExpUp = PlayerPrefs.GetInt("LevelManagernumberExpUp",9);
		numberLevel = PlayerPrefs.GetInt("LevelManagernumberLevel",1);

	}

	#endregion

	#region function popup

	/// <summary>
	/// Fills and opens the popup for the level just reached. It must run after numberLevel is
	/// incremented and after Start has set languageManager and levelManager.
	/// </summary>
	private void ShowPopupLevelUp(){

		popupLevelUp.SetActive(true);

		// Tweens the scale to 0.9 over half a second with OutBack easing, which overshoots
		// slightly before settling. The tween starts from whatever scale the transform already
		// has.
		popupLevelUp.transform.DOScale(new Vector3(0.9f,0.9f,0.9f), 0.5f).SetEase(Ease.OutBack);

		// Slot 0 takes the bare level number, without the leading zero that LoadText adds.
		listTxtPopupLevelUp[0].text = "" + this.levelManager.numberLevel;

		// Any value other than true selects the English branch below.
		if (this.languageManager.checkLanguageVietNamese == true) {

			// Index 1 is the Vietnamese title sprite; the English branch uses index 0.
			imgTxtNameLevelUp.GetComponent<Image>().sprite = listSpriteTextNameLevelUp[1];

			// Heading for the item list; slots 2 to 5 are then set for each level.
			listTxtPopupLevelUp[1].text = "Vật phẩm mới:";

			// Each case writes all four slots from 2 to 5 and clears unused ones with an empty
			// string, so items from an earlier level-up's popup do not stay visible. The cases
			// cover levels 2 to 50.
			switch (this.levelManager.numberLevel) {
				case 2:
					
					this.listTxtPopupLevelUp[2].text = "+ Chuồng gà";
					this.listTxtPopupLevelUp[3].text = "+ Gà mái mơ";
					this.listTxtPopupLevelUp[4].text = "+ Nhà Máy Xay";
					this.listTxtPopupLevelUp[5].text = "+ Cây Đỗ";

					break;
				case 3:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Mía";
					this.listTxtPopupLevelUp[3].text = "+ Nhà Máy Bột";
					this.listTxtPopupLevelUp[4].text = "+ Đường";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 4:
					
					this.listTxtPopupLevelUp[2].text = "+ Hoa Cúc";
					this.listTxtPopupLevelUp[3].text = "+ Bột Mì";
					this.listTxtPopupLevelUp[4].text = "+ Chợ";
					this.listTxtPopupLevelUp[5].text = "+ Bán Hoa Quả";
							
					break;
				case 5:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Táo";
					this.listTxtPopupLevelUp[3].text = "+ Chuồng Bò";
					this.listTxtPopupLevelUp[4].text = "+ Bò Sữa";
					this.listTxtPopupLevelUp[5].text = "+ Thức ăn Bò";
							
					break;
				case 6:
					
					this.listTxtPopupLevelUp[2].text = "+ Cà Chua";
					this.listTxtPopupLevelUp[3].text = "+ Nhà Máy Sữa";
					this.listTxtPopupLevelUp[4].text = "+ Sữa Hộp";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 7:
					
					this.listTxtPopupLevelUp[2].text = "+ Hoa Đào";
					this.listTxtPopupLevelUp[3].text = "+ Đơn vận chuyển 1";
					this.listTxtPopupLevelUp[4].text = "+ Bảng Đơn";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 8:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Đào";
					this.listTxtPopupLevelUp[3].text = "+ Đơn vận chuyển 2";
					this.listTxtPopupLevelUp[4].text = "+ Hoa Trang Trí 1";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 9:
					
					this.listTxtPopupLevelUp[2].text = "+ Dưa Hấu";
					this.listTxtPopupLevelUp[3].text = "+ Sữa Chua";
					this.listTxtPopupLevelUp[4].text = "+ Chợ: Bán Hoa";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 10:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Cam";
					this.listTxtPopupLevelUp[3].text = "+ Chuồng Cừu";
					this.listTxtPopupLevelUp[4].text = "+ Thức Ăn Cừu";
					this.listTxtPopupLevelUp[5].text = "+ Danh Hiệu Mới";					
							
					break;
				case 11:
					
					this.listTxtPopupLevelUp[2].text = "+ Hoa Hồng";
					this.listTxtPopupLevelUp[3].text = "+ Bánh Mì";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 12:
					
					this.listTxtPopupLevelUp[2].text = "+ Củ Cải";
					this.listTxtPopupLevelUp[3].text = "+ Đơn vận chuyển 3";
					this.listTxtPopupLevelUp[4].text = "+ Hoa Trang Trí 2";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 13:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Lê";
					this.listTxtPopupLevelUp[3].text = "+ Kẹo Sữa";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 14:
					
					this.listTxtPopupLevelUp[2].text = "+ Dâu Tây";
					this.listTxtPopupLevelUp[3].text = "+ Bánh Hoa Quả";
					this.listTxtPopupLevelUp[4].text = "+ Đơn vận chuyển 4";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 15:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Ca cao";
					this.listTxtPopupLevelUp[3].text = "+ Chuồng Heo";
					this.listTxtPopupLevelUp[4].text = "+ Thức Ăn Heo";
					this.listTxtPopupLevelUp[5].text = "+ Chợ: Vật nuôi";					
							
					break;
				case 16:
					
					this.listTxtPopupLevelUp[2].text = "+ Hoa Lan";
					this.listTxtPopupLevelUp[3].text = "+ Xúc Xích";
					this.listTxtPopupLevelUp[4].text = "+ Hoa Trang Trí 3";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 17:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Dừa";
					this.listTxtPopupLevelUp[3].text = "+ Kẹo Dẻo";
					this.listTxtPopupLevelUp[4].text = "+ Đơn vận chuyển 5";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 18:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Chè";
					this.listTxtPopupLevelUp[3].text = "+ Bột Matcha";
					this.listTxtPopupLevelUp[4].text = "+ Gara";
					this.listTxtPopupLevelUp[5].text = "+ Xe Ô tô Xanh";					
							
					break;
				case 19:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Sơ-ri";
					this.listTxtPopupLevelUp[3].text = "+ Nước ép Dưa Hấu";
					this.listTxtPopupLevelUp[4].text = "+ Hoa Trang Trí 4";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 20:
					
					this.listTxtPopupLevelUp[2].text = "+ Ao Cá Hề";
					this.listTxtPopupLevelUp[3].text = "+ Thức ăn Cá";
					this.listTxtPopupLevelUp[4].text = "+ Danh Hiệu Mới";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 21:
					
					this.listTxtPopupLevelUp[2].text = "+ Dưa Chuột";
					this.listTxtPopupLevelUp[3].text = "+ Nước Ép Dưa Chuột";
					this.listTxtPopupLevelUp[4].text = "+ Đơn vận chuyển 6";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 22:
					
					this.listTxtPopupLevelUp[2].text = "+ Hoa Ly";
					this.listTxtPopupLevelUp[3].text = "+ Kem Matcha";
					this.listTxtPopupLevelUp[4].text = "+ Đơn vận chuyển 7";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 23:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Đu Đủ";
					this.listTxtPopupLevelUp[3].text = "+ Bánh pizza";
					this.listTxtPopupLevelUp[4].text = "+ Hoa Trang Trí 5";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 24:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Nho";
					this.listTxtPopupLevelUp[3].text = "+ Nước Ép Nho";
					this.listTxtPopupLevelUp[4].text = "+ Đơn vận chuyển 8";
					this.listTxtPopupLevelUp[5].text = "+ Chợ: Bán Bánh Kẹo";					
							
					break;
				case 25:
					
					this.listTxtPopupLevelUp[2].text = "+ Hoa Rơn";
					this.listTxtPopupLevelUp[3].text = "+ Ao Cá Koi";
					this.listTxtPopupLevelUp[4].text = "+ Bột Sôcôla";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 26:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Điều";
					this.listTxtPopupLevelUp[3].text = "+ Nhà Máy Đồ Hộp";
					this.listTxtPopupLevelUp[4].text = "+ Hộp Chè";
					this.listTxtPopupLevelUp[5].text = "+ Hộp Điều";
							
					break;
				case 27:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Lạc";
					this.listTxtPopupLevelUp[3].text = "+ Nước Ép Táo";
					this.listTxtPopupLevelUp[4].text = "+ Đơn vận chuyển 9";
					this.listTxtPopupLevelUp[5].text = "+ Hoa Trang Trí 6";					
							
					break;
				case 28:
					
					this.listTxtPopupLevelUp[2].text = "+ Hoa Tú Cầu";
					this.listTxtPopupLevelUp[3].text = "+ Nhà máy đông lạnh";
					this.listTxtPopupLevelUp[4].text = "+ Gara: Xe đỏ";
					this.listTxtPopupLevelUp[5].text = "+ Thịt Heo Đông lạnh";
							
					break;
				case 29:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Tiêu";
					this.listTxtPopupLevelUp[3].text = "+ Hộp Tiêu";
					this.listTxtPopupLevelUp[4].text = "+ Đơn vận chuyển 10";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 30:
					
					this.listTxtPopupLevelUp[2].text = "+ Chuồng Vịt";
					this.listTxtPopupLevelUp[3].text = "+ Thức ăn Vịt";
					this.listTxtPopupLevelUp[4].text = "+ Bánh Trứng";
					this.listTxtPopupLevelUp[5].text = "+ Danh Hiệu Mới";					
							
					break;
				case 31:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Thanh Long";
					this.listTxtPopupLevelUp[3].text = "+ Nhà Máy Sấy";
					this.listTxtPopupLevelUp[4].text = "+ Đủ Đủ Sấy";
					this.listTxtPopupLevelUp[5].text = "+ Thanh Long Sấy";
							
					break;
				case 32:
					
					this.listTxtPopupLevelUp[2].text = "+ Hoa Hướng Dương";
					this.listTxtPopupLevelUp[3].text = "+ Kẹo Que";
					this.listTxtPopupLevelUp[4].text = "+ Chợ: Bán Đồ Uống";
					this.listTxtPopupLevelUp[5].text = "+ Ghế Gỗ 1000 năm";
							
					break;
				case 33:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Ô-liu";
					this.listTxtPopupLevelUp[3].text = "+ Nhà máy Dầu Ăn";
					this.listTxtPopupLevelUp[4].text = "+ Dầu Lạc";
					this.listTxtPopupLevelUp[5].text = "+ Dầu Ô-liu";
							
					break;
				case 34:
					
					this.listTxtPopupLevelUp[2].text = "+ Nước ép Hoa Quả";
					this.listTxtPopupLevelUp[3].text = "+ Đơn vận chuyển 12";
					this.listTxtPopupLevelUp[4].text = "+ Bàn Gỗ Cổ";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 35:
					
					this.listTxtPopupLevelUp[2].text = "+ Chuồng Thỏ";
					this.listTxtPopupLevelUp[3].text = "+ Thỏ con";
					this.listTxtPopupLevelUp[4].text = "+ Thức ăn Thỏ";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 36:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Mít";
					this.listTxtPopupLevelUp[3].text = "+ Mít Sấy";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 37:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Ớt";
					this.listTxtPopupLevelUp[3].text = "+ Thịt cá đông lạnh";
					this.listTxtPopupLevelUp[4].text = "+ Đơn vận chuyển 13";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 38:
					
					this.listTxtPopupLevelUp[2].text = "+ Mở Cảng Biển";
					this.listTxtPopupLevelUp[3].text = "+ Shop Biển: Tàu hàng";
					this.listTxtPopupLevelUp[4].text = "+ Nhiệm vụ Biển 1";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 39:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Ổi";
					this.listTxtPopupLevelUp[3].text = "+ Ổi Sấy";
					this.listTxtPopupLevelUp[4].text = "+ Chợ: Bán Đồ Hộp";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 40:
					
					this.listTxtPopupLevelUp[2].text = "+ Danh Hiệu Mới";
					this.listTxtPopupLevelUp[3].text = "+ Chuồng Cừu";
					this.listTxtPopupLevelUp[4].text = "+ Cừu Con";
					this.listTxtPopupLevelUp[5].text = "+ Thức ăn cho Cừu";
							
					break;
				case 41:
					
					this.listTxtPopupLevelUp[2].text = "+ Kẹo Sôcôla";
					this.listTxtPopupLevelUp[3].text = "+ Đơn vận chuyển 14";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 42:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Cà Phê";
					this.listTxtPopupLevelUp[3].text = "+ Thịt thỏ đông lạnh";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 43:
					
					this.listTxtPopupLevelUp[2].text = "+ Kem Sôcôla";
					this.listTxtPopupLevelUp[3].text = "+ Bonsai 1";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 44:
					
					this.listTxtPopupLevelUp[2].text = "+ Nước ép Matcha";
					this.listTxtPopupLevelUp[3].text = "+ Đơn vận chuyển 15";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 45:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Quýt";
					this.listTxtPopupLevelUp[3].text = "+ Shop Biển: Tàu Bé";
					this.listTxtPopupLevelUp[4].text = "+ Nhiệm Vụ Biển 2";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 46:
					
					this.listTxtPopupLevelUp[2].text = "+ Bánh Ga-tô";
					this.listTxtPopupLevelUp[3].text = "";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 47:
					
					this.listTxtPopupLevelUp[2].text = "+ Nước Ép Socola";
					this.listTxtPopupLevelUp[3].text = "+ Bonsai 2";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 48:
					
					this.listTxtPopupLevelUp[2].text = "+ Cây Sầu Riêng";
					this.listTxtPopupLevelUp[3].text = "+ Shop Biển: Tàu Hàng";
					this.listTxtPopupLevelUp[4].text = "+ Nhiệm Vụ Biển 3";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 49:
					
					this.listTxtPopupLevelUp[2].text = "+ Nhà Máy Bia";
					this.listTxtPopupLevelUp[3].text = "+ Bia 888";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 50:
					
					this.listTxtPopupLevelUp[2].text = "+ Danh Hiệu Mới";
					this.listTxtPopupLevelUp[3].text = "+ Tượng Tiên Cá";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				// Any level outside 2 to 50 shows "..." in slot 2 and clears slots 3 to 5.
				default:
					
					this.listTxtPopupLevelUp[2].text = "...";
					this.listTxtPopupLevelUp[3].text = "";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
					
					break;
			}
		}
		//English
		else{


			// The English branch uses the same slot layout as the Vietnamese one and also covers
			// levels 2 to 50 with a default.
			imgTxtNameLevelUp.GetComponent<Image>().sprite = listSpriteTextNameLevelUp[0];

			listTxtPopupLevelUp[1].text = "New Item :";

			switch (this.levelManager.numberLevel) {
				case 2:
					
					this.listTxtPopupLevelUp[2].text = "+ Hencoop";
					this.listTxtPopupLevelUp[3].text = "+ Chicken";
					this.listTxtPopupLevelUp[4].text = "+ Rice Mill";
					this.listTxtPopupLevelUp[5].text = "+ Bean";

					break;
				case 3:
					
					this.listTxtPopupLevelUp[2].text = "+ Cane";
					this.listTxtPopupLevelUp[3].text = "+ Flour Machine";
					this.listTxtPopupLevelUp[4].text = "+ Sugar";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 4:
					
					this.listTxtPopupLevelUp[2].text = "+ Daisy";
					this.listTxtPopupLevelUp[3].text = "+ Flour";
					this.listTxtPopupLevelUp[4].text = "+ Market";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 5:
					
					this.listTxtPopupLevelUp[2].text = "+ Apple";
					this.listTxtPopupLevelUp[3].text = "+ Cowshed";
					this.listTxtPopupLevelUp[4].text = "+ Cow";
					this.listTxtPopupLevelUp[5].text = "+ Cow Food";
							
					break;
				case 6:
					
					this.listTxtPopupLevelUp[2].text = "+ Tomato";
					this.listTxtPopupLevelUp[3].text = "+ Milk Machine";
					this.listTxtPopupLevelUp[4].text = "+ Milk Bottle";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 7:
					
					this.listTxtPopupLevelUp[2].text = "+ Blossom peach";
					this.listTxtPopupLevelUp[3].text = "+ Order 1";
					this.listTxtPopupLevelUp[4].text = "+ Note Broad";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 8:
					
					this.listTxtPopupLevelUp[2].text = "+ Peach";
					this.listTxtPopupLevelUp[3].text = "+ Order 2";
					this.listTxtPopupLevelUp[4].text = "+ Flower 1";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 9:
					
					this.listTxtPopupLevelUp[2].text = "+ Watermelon";
					this.listTxtPopupLevelUp[3].text = "+ Yagurt";
					this.listTxtPopupLevelUp[4].text = "+ Market: Sell Flower";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 10:
					
					this.listTxtPopupLevelUp[2].text = "+ Orange";
					this.listTxtPopupLevelUp[3].text = "+ Sheepyard";
					this.listTxtPopupLevelUp[4].text = "+ Sheep Food";
					this.listTxtPopupLevelUp[5].text = "+ New Title";					
							
					break;
				case 11:
					
					this.listTxtPopupLevelUp[2].text = "+ Rose";
					this.listTxtPopupLevelUp[3].text = "+ Bread";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 12:
					
					this.listTxtPopupLevelUp[2].text = "+ Radish";
					this.listTxtPopupLevelUp[3].text = "+ Order 3";
					this.listTxtPopupLevelUp[4].text = "+ Flower 2";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 13:
					
					this.listTxtPopupLevelUp[2].text = "+ Pear";
					this.listTxtPopupLevelUp[3].text = "+ Milk Candy";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 14:
					
					this.listTxtPopupLevelUp[2].text = "+ Strawberry";
					this.listTxtPopupLevelUp[3].text = "+ Fruit Cake";
					this.listTxtPopupLevelUp[4].text = "+ Order 4";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 15:

					this.listTxtPopupLevelUp[2].text = "+ Cocoa";
					this.listTxtPopupLevelUp[3].text = "+ Pigsty";
					this.listTxtPopupLevelUp[4].text = "+ Pig Food";
					this.listTxtPopupLevelUp[5].text = "+ Market: Stable";					
							
					break;
				case 16:
					
					this.listTxtPopupLevelUp[2].text = "+ Orchid";
					this.listTxtPopupLevelUp[3].text = "+ Sausage";
					this.listTxtPopupLevelUp[4].text = "+ Flower 3";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 17:
					
					this.listTxtPopupLevelUp[2].text = "+ Cococut";
					this.listTxtPopupLevelUp[3].text = "+ Mashmallow";
					this.listTxtPopupLevelUp[4].text = "+ Order 5";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 18:
					
					this.listTxtPopupLevelUp[2].text = "+ Tea";
					this.listTxtPopupLevelUp[3].text = "+ Matcha Flour";
					this.listTxtPopupLevelUp[4].text = "+ Gara";
					this.listTxtPopupLevelUp[5].text = "+ Blue Car";					
							
					break;
				case 19:
					
					this.listTxtPopupLevelUp[2].text = "+ Sori";
					this.listTxtPopupLevelUp[3].text = "+ Watermelon Juice";
					this.listTxtPopupLevelUp[4].text = "+ Flower 4";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 20:
					
					this.listTxtPopupLevelUp[2].text = "+ Pound 1";
					this.listTxtPopupLevelUp[3].text = "+ Fish Food";
					this.listTxtPopupLevelUp[4].text = "+ Clown Fish";
					this.listTxtPopupLevelUp[5].text = "+ New Title";					
							
					break;
				case 21:
					
					this.listTxtPopupLevelUp[2].text = "+ Cucumber";
					this.listTxtPopupLevelUp[3].text = "+ Cucumber Juice";
					this.listTxtPopupLevelUp[4].text = "+ Order 6";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 22:
					
					this.listTxtPopupLevelUp[2].text = "+ Lily Flower";
					this.listTxtPopupLevelUp[3].text = "+ Matcha Cream";
					this.listTxtPopupLevelUp[4].text = "+ Order 7";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 23:
					
					this.listTxtPopupLevelUp[2].text = "+ Papaya";
					this.listTxtPopupLevelUp[3].text = "+ Pizza cake";
					this.listTxtPopupLevelUp[4].text = "+ Flower 5";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 24:
					
					this.listTxtPopupLevelUp[2].text = "+ Grape";
					this.listTxtPopupLevelUp[3].text = "+ Grape Juice";
					this.listTxtPopupLevelUp[4].text = "+ Order 8";
					this.listTxtPopupLevelUp[5].text = "+ Market: Sell Candy";					
							
					break;
				case 25:
					
					this.listTxtPopupLevelUp[2].text = "+ Ron Flower";
					this.listTxtPopupLevelUp[3].text = "+ Pound 2";
					this.listTxtPopupLevelUp[4].text = "+ Koi Fish";
					this.listTxtPopupLevelUp[5].text = "";					
							
					break;
				case 26:
					
					this.listTxtPopupLevelUp[2].text = "+ Cashew";
					this.listTxtPopupLevelUp[3].text = "+ Cannery";
					this.listTxtPopupLevelUp[4].text = "+ Tex Box";
					this.listTxtPopupLevelUp[5].text = "+ Cashew Box";					
							
					break;
				case 27:
					
					this.listTxtPopupLevelUp[2].text = "+ Peanut";
					this.listTxtPopupLevelUp[3].text = "+ Pear Juice";
					this.listTxtPopupLevelUp[4].text = "+ Order 9";
					this.listTxtPopupLevelUp[5].text = "+ Flower 6";					
							
					break;
				case 28:
					
					this.listTxtPopupLevelUp[2].text = "+ Hydrangea";
					this.listTxtPopupLevelUp[3].text = "+ Freeze Machine";
					this.listTxtPopupLevelUp[4].text = "+ Gara: Red Car";
					this.listTxtPopupLevelUp[5].text = "+ Frozen Pork";
							
					break;
				case 29:
					
					this.listTxtPopupLevelUp[2].text = "+ Pepper";
					this.listTxtPopupLevelUp[3].text = "+ Pepper Box";
					this.listTxtPopupLevelUp[4].text = "+ Order 10";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 30:
					
					this.listTxtPopupLevelUp[2].text = "+ Duckcoop";
					this.listTxtPopupLevelUp[3].text = "+ Duck Food";
					this.listTxtPopupLevelUp[4].text = "+ Eggs Cake";
					this.listTxtPopupLevelUp[5].text = "+ New Title";					
							
					break;
				case 31:
					
					this.listTxtPopupLevelUp[2].text = "+ Pitaya";
					this.listTxtPopupLevelUp[3].text = "+ Dry Machine";
					this.listTxtPopupLevelUp[4].text = "+ Dry Papaya";
					this.listTxtPopupLevelUp[5].text = "+ Dry Pitaya";
							
					break;
				case 32:
					
					this.listTxtPopupLevelUp[2].text = "+ Sun Flower";
					this.listTxtPopupLevelUp[3].text = "+ Lollipop";
					this.listTxtPopupLevelUp[4].text = "+ Market: Drink";
					this.listTxtPopupLevelUp[5].text = "+ Old Chair";
							
					break;
				case 33:
					
					this.listTxtPopupLevelUp[2].text = "+ Olive";
					this.listTxtPopupLevelUp[3].text = "+ Oil Machine";
					this.listTxtPopupLevelUp[4].text = "+ Peanut Oil";
					this.listTxtPopupLevelUp[5].text = "+ Olive Oil";
							
					break;
				case 34:
					
					this.listTxtPopupLevelUp[2].text = "+ Fruit Juice";
					this.listTxtPopupLevelUp[3].text = "+ Order 12";
					this.listTxtPopupLevelUp[4].text = "+ Old Table";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 35:
					
					this.listTxtPopupLevelUp[2].text = "+ Rabbit Cage";
					this.listTxtPopupLevelUp[3].text = "+ Rabbit";
					this.listTxtPopupLevelUp[4].text = "+ Rabbit Food";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 36:
					
					this.listTxtPopupLevelUp[2].text = "+ Jack Fruit";
					this.listTxtPopupLevelUp[3].text = "+ Dry Jack";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 37:
					
					this.listTxtPopupLevelUp[2].text = "+ Chilli";
					this.listTxtPopupLevelUp[3].text = "+ Frozen Fish";
					this.listTxtPopupLevelUp[4].text = "+ Order 13";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 38:

					this.listTxtPopupLevelUp[2].text = "+ Seaport";
					this.listTxtPopupLevelUp[3].text = "+ Ship Shop: Ship 1";
					this.listTxtPopupLevelUp[4].text = "+ Sea Question 1";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 39:
					
					this.listTxtPopupLevelUp[2].text = "+ Guava";
					this.listTxtPopupLevelUp[3].text = "+ Dry Guava";
					this.listTxtPopupLevelUp[4].text = "+ Market: Cannery";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 40:
					
					this.listTxtPopupLevelUp[2].text = "+ New Title";
					this.listTxtPopupLevelUp[3].text = "+ Goatyard";
					this.listTxtPopupLevelUp[4].text = "+ Goat";
					this.listTxtPopupLevelUp[5].text = "+ Goat Food";
							
					break;
				case 41:
					
					this.listTxtPopupLevelUp[2].text = "+ Socola Candy";
					this.listTxtPopupLevelUp[3].text = "+ Order 14";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 42:
					
					this.listTxtPopupLevelUp[2].text = "+ Coffe";
					this.listTxtPopupLevelUp[3].text = "+ Frozen Rabbit";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 43:

					this.listTxtPopupLevelUp[2].text = "+ Socola Cream";
					this.listTxtPopupLevelUp[3].text = "+ Bonsai 1";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 44:
					
					this.listTxtPopupLevelUp[2].text = "+ Matcha Juice";
					this.listTxtPopupLevelUp[3].text = "+ Order 15";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 45:
					
					this.listTxtPopupLevelUp[2].text = "+ Tangerine";
					this.listTxtPopupLevelUp[3].text = "+ Ship Shop: Ship 2";
					this.listTxtPopupLevelUp[4].text = "+ Sea Quest 2";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 46:
					
					this.listTxtPopupLevelUp[2].text = "+ Gato Cake";
					this.listTxtPopupLevelUp[3].text = "";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 47:
					
					this.listTxtPopupLevelUp[2].text = "+ Socola Juice";
					this.listTxtPopupLevelUp[3].text = "+ Bonsai 2";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 48:
					
					this.listTxtPopupLevelUp[2].text = "+ Durian";
					this.listTxtPopupLevelUp[3].text = "+ Ship Shop: Ship 3";
					this.listTxtPopupLevelUp[4].text = "+ Sea question 3";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 49:
					
					this.listTxtPopupLevelUp[2].text = "+ Beer Machine";
					this.listTxtPopupLevelUp[3].text = "+ Beer";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				case 50:
					
					this.listTxtPopupLevelUp[2].text = "+ New Title";
					this.listTxtPopupLevelUp[3].text = "+ Fairy tail";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
							
					break;
				// Same fallback as the Vietnamese table: "..." in slot 2 and the other item slots
				// cleared.
				default:
					
					this.listTxtPopupLevelUp[2].text = "...";
					this.listTxtPopupLevelUp[3].text = "";
					this.listTxtPopupLevelUp[4].text = "";
					this.listTxtPopupLevelUp[5].text = "";
					
					break;
			}
		}
	}

	#endregion
}
