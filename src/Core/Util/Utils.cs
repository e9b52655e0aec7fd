/*
 * Provides stateless static helpers for loading sprites from Resources, setting child text,
 * drawing random numbers with an inclusive range, and parsing leniently. Failed parses give false
 * or zero instead of throwing. The class also scales sizes against an 800 by 480 reference screen,
 * checks email format and connectivity, and formats money in short form.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

namespace Core.Util
{
    /// <summary>
    /// Define common util functions
    /// </summary>
    public class Utils : MonoBehaviour
    {
        public Utils()
        {
        }
        public static Sprite[] LoadListSprite(string path)
        {
            return Resources.LoadAll<Sprite>(path);
        }

        /// <summary>
        /// Only the first child is checked for a Text component; with no children, or with a first
        /// child that lacks Text, nothing changes.
        /// </summary>
        public static void SetText(GameObject obj, string txt)
        {
            if (obj.GetComponent<RectTransform>().childCount == 0)
            {

                return;
            }
            Text text = obj.transform.GetChild(0).GetComponent<Text>();
            if (null != text)
            {
                text.text = txt;
            }
        }

        public static Sprite LoadSprite(string pathName)
        {
            return Resources.Load<Sprite>(pathName);
        }

        public static int Random(int min, int max)
        {
            // Unity's int Range excludes its max, so adding 1 makes max inclusive: Random(1, 6)
            // yields 1 through 6.
            return UnityEngine.Random.Range(min, max + 1);
        }

        /// <summary>
        /// A null string throws inside the try when Trim is called, so it yields false like any
        /// unparseable text.
        /// </summary>
        public static bool IsInt(string num)
        {
            try
            {
                int.Parse(num.Trim());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Unparseable, overflowing or null input all yield 0, so a real 0 looks the same as a
        /// failure; call IsInt first when that matters.
        /// </summary>
        public static int GetInt(string num)
        {
            try
            {
                return int.Parse(num.Trim());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static long GetLong(string num)
        {
            try
            {
                return long.Parse(num.Trim());
            }
            catch (Exception)
            {
                return 0l;
            }
        }

        /// <summary>
        /// float.Parse follows the current culture, so "1.5" can fail where the decimal separator
        /// is a comma; the same holds for the double helpers.
        /// </summary>
        public static bool IsFloat(string f)
        {
            try
            {
                float.Parse(f.Trim());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static float GetFloat(string f)
        {
            try
            {
                return float.Parse(f.Trim());
            }
            catch (Exception)
            {
                return 0f;
            }
        }

        public static bool IsDouble(string d)
        {
            try
            {
                double.Parse(d.Trim());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static double GetDouble(string d)
        {
            try
            {
                return double.Parse(d.Trim());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static void Parent(GameObject objParent, GameObject objChild)
        {
            objChild.transform.parent = objParent.transform;     
        }

    public static void SetReSizeFont(GUIText guiText) {
            float ratioScreenW = Screen.width;
            float ratio = ratioScreenW / 800;

            // The font is scaled by half the width ratio: at 1600 pixels wide the ratio is 2 and
            // the size is unchanged, at 800 it halves, and the cast truncates the result.
            guiText.fontSize = ( int ) ( guiText.fontSize * ( ratio / 2 ) );
        }

        public static GameObject CreateObjectFromPrefab(GameObject objInPrefab, float posX, float posY)
        {
            return GameObject.Instantiate(objInPrefab, new Vector3(posX, posY, 0), Quaternion.identity);
        }

        /**
         * Resize the width of object to fit screen
         * @return float
         */
        public static float ResizeWidth(float width)
        {
            float ratioScreenW = Screen.width;
            float ratio = ratioScreenW / 800;

            // For example, on a 1200-pixel-wide screen the ratio is 1.5, so a width of 100 becomes
            // 150.
            return ratio * width;
        }

        /**
         * Resize the height of object to fit screen
         * @return float
         */
        public static float ResizeHeight(float height)
        {
            float ratioScreenH = Screen.height;
            float ratio = ratioScreenH / 480;

            // For example, at 960 pixels high the ratio is 2, so a height of 50 becomes 100.
            return ratio * height;
        }

        /// <summary>
        /// Returns the parsed value, not whether parsing succeeded, so "false" and unparseable text
        /// both give false.
        /// </summary>
        public static bool IsBool(string data)
        {
            try
            {
                return bool.Parse(data.Trim());
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsValidEmail(string email)
        {
            // The local part is word characters and listed symbols in dot-separated runs; the
            // domain is either dot-separated labels ending in a 2 to 4 letter suffix, or four
            // dotted groups of 1 to 3 digits.
            var emailCheck = new System.Text.RegularExpressions.Regex(@"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$");
            return emailCheck.Match(email).Success;
        }

        public static bool IsConnection()
        {
            try
            {
                // Returns true only if opening a read stream to the address succeeds, and any
                // exception gives false; the call blocks until the request finishes or fails.
                using (var webClient = new System.Net.WebClient())
                using (webClient.OpenRead("http://www.google.com"))
                    return true;
            }
            catch
            {
                return false;
            }
        }
        #region

        public static string ConvertMoney(int gold)
        {
            string curGold = string.Empty + gold;

            // Values up to 10000 stay plain, 10001 to 999999 are shown in thousands and larger
            // values in millions: 25000 gives "25 K" and 1500000 gives "1.5 M". Negative values
            // stay plain.
            if (10000 < gold && gold < 1000000)
            {
                float thousands = gold / 1000f;
                curGold = thousands + " K";
            }
            else if (gold >= 1000000)
            {
                var millions = gold / 1000000f;
                curGold = millions + " M";
            }

            return curGold;
        }
        #endregion
    }
}
