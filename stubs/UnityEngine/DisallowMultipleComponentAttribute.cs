// Plain stand-in for the Unity engine's DisallowMultipleComponent; the stand-in doesn't enforce it.
namespace UnityEngine
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class DisallowMultipleComponentAttribute : Attribute
    {
    }
}
