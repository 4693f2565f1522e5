// Plain stand-in for the Unity engine's ScriptableObject: a settings asset is a plain object here.
namespace UnityEngine
{
    public class ScriptableObject
    {
    }
}
