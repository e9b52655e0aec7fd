/*
 * Holds a fixed exit prompt and a link lookup for the adapter: ShowMoreGame writes exit-game text
 * into two UI Text fields, and GetLink reads listLink at the current index.
 */
using UnityEngine.UI;

namespace Core.Adapter
{
    public class MoreGame : IAdapter
    {
        private bool isConnection = false;

        public bool IsConnection
        {

            get { return isConnection; }
            private set { isConnection = value; }
        }


        private int index = 0;
        private string linkDefault = string.Empty;
        private string nameDefault = "abv";
        private string[] listLink = new[] { string.Empty };

        private string[] listName = new[] { string.Empty };

        public void ShowMoreGame(Text title, Text content)
        {
            title.text = "Exit Game";
            content.text = "Do you want exit game?";
        }

        /// <summary>
        /// index starts at 0 and nothing here changes it, so this reads the first and only element
        /// of listLink.
        /// </summary>
        public string GetLink()
        {
            return listLink[index];
        }
    }
}
