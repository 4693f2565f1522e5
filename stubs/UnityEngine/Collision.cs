// Plain stand-in for the Unity engine's Collision: the host fills in the contacts.
namespace UnityEngine
{
    public class Collision
    {
        public ContactPoint[] contacts;
    }
}
