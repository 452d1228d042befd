// Stand-in for the TextFx text-effect library: the text is set on the NGUI label beside it, with
// no effect played.
using UnityEngine;

namespace TextFx
{
    public class TextFxNGUI : MonoBehaviour
    {
        public void SetText(string text)
        {
            GetComponent<UILabel>().text = text;
        }
    }
}
