/*
 * Applies an excavator's ignition block in one of two ways chosen by its settings. IgnitionBlock
 * registers this object with the ignition controller, while WrongIgnition blocks the tracks and
 * the arm instead. The constructor overload fixes which arm type is targeted. SetVehicle must run
 * before SetBlocked to fetch the ignition controller and tracks.
 */
namespace VehicleDynamics {
    using UnityEngine;
    using VehiclePhysics.Specialized;

    public class ExcavatorIgnitionBlock: IExcavatorIgnitionBlock, IVehicleReliant
    {
        public enum BlockType
        {
            IgnitionBlock,
            WrongIgnition
        }

        private enum ExcavatorType {
            Loader,
            Backhoe
        }

        private IIgnitionController ignitionController;
        private ITracks tracks;
        private IExcavator excavator;
        private IExcavatorLoader excavatorLoader;
        private bool _isBlocked;
        private ExcavatorType excavatorType;
        private BlockType blockType;

        public ExcavatorIgnitionBlock(IExcavatorLoader _excavatorLoader, ExcavatorLoaderSettings _settings)
        {
            excavatorType = ExcavatorType.Loader;
            excavatorLoader = _excavatorLoader;
            blockType = _settings.blockType;
        }

        public ExcavatorIgnitionBlock(IExcavator _excavator, ExcavatorSettings _settings)
        {
            excavatorType = ExcavatorType.Backhoe;
            excavator = _excavator;
            blockType = _settings.blockType;
        }

        public void SetVehicle(Vehicle vehicle)
        {
            ignitionController = vehicle.GetInteriorComponent<IIgnitionController>();
            tracks = vehicle.GetInteriorComponent<ITracks>();
        }

        public void SetBlocked(bool isBlocked)
        {
            if (blockType == BlockType.IgnitionBlock)
            {
                // Repeated calls with the same value do nothing. This instance is the blocker key,
                // so the same object can later clear the block.
                if (isBlocked != _isBlocked)
                {
                    ignitionController.SetBlocked(this, isBlocked);
                    _isBlocked = isBlocked;
                }
            } 
            else if (blockType == BlockType.WrongIgnition)
            {
                if (isBlocked != _isBlocked
                    && ignitionController.Status != IgnitionStatus.NoKey) 
                {
                    tracks.SetBlocked(this, isBlocked);
                    // Only the arm matching the constructor used is set; the other field stays
                    // null.
                    if (excavatorType == ExcavatorType.Backhoe)
                    {
                        excavator.SetBlocked(this, isBlocked);
                    }
                    else 
                    {
                        excavatorLoader.SetBlocked(this, isBlocked);
                    }
                    _isBlocked = isBlocked;
                }
            }
        }
    }
}
