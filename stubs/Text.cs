// Stand-in for Unity's UI text: the score label's string.
namespace UnityEngine.UI;

public class Text : Component { public string text; }
