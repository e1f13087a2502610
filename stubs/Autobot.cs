// Stand-in for Agilent.Autobot.Lib, the PXI chassis discovery and prerequisite check library, which
// cannot be had here. There is no PXI chassis on this machine, so discovery finds none, and the
// prerequisite check passes.
using System.Collections.Generic;

namespace Agilent.Autobot.Lib
{
    public class ResponseLogger
    {
        public bool Passed;
    }

    public static class Prereq
    {
        public static class PrereqChecker
        {
            public static void SystemSupportsMinimumSoftware(ResponseLogger logger)
            {
                logger.Passed = true;
            }
        }
    }

    public static class VirtualChassisBuilder
    {
        public static VirtualChassis[] VirtualizePxiDevices()
        {
            return new VirtualChassis[0];
        }
    }

    public class VirtualChassis
    {
        public readonly List<VirtualSource> Sources = new List<VirtualSource>();
        public readonly List<object> Receivers = new List<object>();
        public VirtualReference Slot10Reference;

        public void IdentifyDevices()
        {
        }

        public void ConfigureChassis()
        {
        }

        public void SetupDevice(ResponseLogger logger)
        {
            logger.Passed = true;
        }

        public void CloseDevice()
        {
        }

        public VirtualReference GetSlot10Ref()
        {
            return Slot10Reference;
        }
    }

    public class VirtualSource
    {
        public string VisaAddress;
        public int ExtTrigInput;
        public int AlcHoldTrig;
        public bool UseReferenceListenTrig;
        public int ReferenceListenTrig;

        public string GetVisaAddress()
        {
            return VisaAddress;
        }
    }

    public class VirtualReference
    {
        public string VisaAddress;
        public bool UseBackplaneExtTrig;
        public int BackplaneExtTrig;

        public string GetVisaAddress()
        {
            return VisaAddress;
        }
    }
}
