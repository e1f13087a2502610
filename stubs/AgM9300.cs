// Stand-in for Agilent.AgM9300.Interop, the driver of the M9300 PXI frequency reference and trigger
// module, which cannot be had here. Written from this program's calls: plain and in memory. Trigger
// settings are kept as set, and the triggers sent are counted.
namespace Agilent.AgM9300.Interop
{
    // Trigger destinations are given by number; Immediate is the one named.
    public enum AgM9300TriggerEnum { AgM9300TriggerImmediate }

    public interface IAgM9300Ex
    {
        void Initialize(string resourceName, bool idQuery, bool reset, string options);
        bool Initialized { get; }
        void Close();
        void Apply();
        AgM9300Utility Utility { get; }
        AgM9300ReferenceBase ReferenceBase2 { get; }
    }

    public class AgM9300Class : IAgM9300Ex
    {
        private readonly AgM9300Utility utility = new AgM9300Utility();
        private readonly AgM9300ReferenceBase referenceBase = new AgM9300ReferenceBase();

        public string ResourceName { get; private set; }
        public bool Initialized { get; private set; }
        public AgM9300Utility Utility { get { return utility; } }
        public AgM9300ReferenceBase ReferenceBase2 { get { return referenceBase; } }

        public void Initialize(string resourceName, bool idQuery, bool reset, string options)
        {
            ResourceName = resourceName;
            Initialized = true;
        }

        public void Close()
        {
            Initialized = false;
        }

        // Settings take effect as they are set; there is no hardware to commit them to.
        public void Apply()
        {
        }
    }

    public class AgM9300Utility
    {
        // The error queue of the stand-in is always empty.
        public void ErrorQuery(ref int errorCode, ref string errorMessage)
        {
            errorCode = 0;
            errorMessage = "No error";
        }
    }

    public class AgM9300ReferenceBase
    {
        public readonly AgM9300ProgrammableOutputTrigger ProgrammableOutputTrigger2 = new AgM9300ProgrammableOutputTrigger();
    }

    public class AgM9300ProgrammableOutputTrigger
    {
        public AgM9300TriggerEnum Destination;
        public double PulseWidth;
        public int TriggersSent { get; private set; }

        public void GenerateTrigger()
        {
            TriggersSent++;
        }
    }
}
