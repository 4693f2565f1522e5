/*
 * ScriptableObject options for a backhoe excavator; ExcavatorIgnitionBlock reads blockType,
 * defaulting to WrongIgnition.
 */
namespace VehicleDynamics
{
    using UnityEngine;

    public class ExcavatorSettings : ScriptableObject
    {
        public bool isAguilonModeAlwaysActive;
        public ExcavatorIgnitionBlock.BlockType blockType = ExcavatorIgnitionBlock.BlockType.WrongIgnition;
    }
}
