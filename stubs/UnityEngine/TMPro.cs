// Stand-in for the game engine's text package: texts, whose showing and changes are printed.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        string shown = "";
        public Color color = new Color(1, 1, 1);
        public int maxVisibleCharacters = 99999;

        public string text
        {
            get => shown;
            set
            {
                if (shown == value) return;
                shown = value;
                if (awoken && gameObject.activeInHierarchy && shown != "") Engine.Print("[text] " + name + ": " + shown);
            }
        }

        internal override void OnEnabled()
        {
            if (shown != "") Engine.Print("[text] " + name + ": " + shown);
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }
}
