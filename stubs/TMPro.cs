// Stand-in for TextMesh Pro (TMPro), Unity's text package: a text component and the input
// validator base class, with only the members the game's scripts use.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }

    /// <summary>An input field calls Validate for each typed character and keeps the text it leaves.</summary>
    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
