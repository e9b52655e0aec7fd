/*
 * Keeps the player's coin and diamond balances, loads them from PlayerPrefs on Start, and after
 * every change refreshes both text labels and saves both values back.
 */
using UnityEngine;
using Core.Model;
using UnityEngine.UI;

public class CoinManager : Singleton<CoinManager>
{

    public int numberCoin;
    public int numberDiamond;

    public Text txtNumberCoin;
    public Text txtNumberDiamond;

    public void Start()
    {
        LoadCoin();
        LoadText();
    }

    /// <summary>
    /// Type 0 changes coins and type 1 diamonds; any other type changes nothing but still redraws
    /// the labels and saves.
    /// </summary>
    public void AddCoin(int type,int value)
    {
        switch (type)
        {
            case 0:
                numberCoin += value;
                break;
            case 1:
                numberDiamond += value;
                break;
        }
        LoadText();
        SaveCoin();
    }

    /// <summary>
    /// ItemInstance and TreeController check the coin balance before calling this, so the
    /// subtraction itself has no floor check.
    /// </summary>
    public void MinusCoin(int type, int value)
    {
        switch (type)
        {
            case 0:
                numberCoin -= value;
                break;
            case 1:
                numberDiamond -= value;
                break;
        }
        LoadText();
        SaveCoin();
    }

    private void LoadText()
    {
        txtNumberCoin.text = "" + numberCoin;
        txtNumberDiamond.text = "" + numberDiamond;
    }

    private void SaveCoin()
    {
        PlayerPrefs.SetInt("CoinManagernumberCoin", numberCoin);
        PlayerPrefs.SetInt("CoinManagernumberDiamond", numberDiamond);
    }

    private void LoadCoin()
    {
        // A first run with nothing saved starts at 5000 coins and 500 diamonds.
        numberCoin = PlayerPrefs.GetInt("CoinManagernumberCoin", 5000);
        numberDiamond = PlayerPrefs.GetInt("CoinManagernumberDiamond", 500);
    }
}
