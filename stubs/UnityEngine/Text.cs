// A stand-in for the Unity engine: UI text.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}
