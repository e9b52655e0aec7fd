/*
 * Keeps a stock count per crop id in a 38-slot array: Start loads every slot from PlayerPrefs, and
 * each add or subtract changes one slot and saves it at once.
 */
using UnityEngine;
using Core.Model;

/// <summary>
/// Holds the stock of each crop; every change is saved at once.
/// </summary>
public class CropStoreManager : Singleton<CropStoreManager>
{
    /// <summary>
    /// Valid ids are 0 to 37; any other id throws IndexOutOfRangeException before anything is
    /// saved.
    /// </summary>
    public int[] numberSeed = new int[38];

    void Start()
    {
        LoadStoreCrop();
    }

    public void AddStoreCrop(int id, int value)
    {
        numberSeed[id] += value;
        SaveStoreCrop(id);
    }

    public void MinusStoreCrop(int id, int value)
    {
        numberSeed[id] -= value;
        SaveStoreCrop(id);
    }

    private void SaveStoreCrop(int id)
    {
        // Id 5 is saved under the key CropStoreManagernumberSeed5; slots never saved load as 0.
        PlayerPrefs.SetInt("CropStoreManagernumberSeed" + id, numberSeed[id]);
    }

    private void LoadStoreCrop()
    {
        for (int i = 0; i < numberSeed.Length; i++)
        {
            numberSeed[i] = PlayerPrefs.GetInt("CropStoreManagernumberSeed" + i, 0);
        }
    }
}
