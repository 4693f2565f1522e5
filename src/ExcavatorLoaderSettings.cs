/*
 * ScriptableObject options for loader excavators, read by ExcavatorLoader and
 * ExcavatorIgnitionBlock; blockType defaults to WrongIgnition.
 */
namespace VehicleDynamics
{
    using UnityEngine;

    public class ExcavatorLoaderSettings : ScriptableObject
    {
        public bool areTracksBlockingBucketOpening;
        public bool isAguilonModeAlwaysActive;
        public bool usesLevelCylinder;
        public ExcavatorIgnitionBlock.BlockType blockType = ExcavatorIgnitionBlock.BlockType.WrongIgnition;
    }
}
