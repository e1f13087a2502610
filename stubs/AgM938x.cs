// Stand-in for Agilent.AgM938x.Interop, the driver of the M938x PXI vector signal generator, which
// cannot be had here. Written from this program's calls: plain and in memory, no RF. Settings are
// kept as set and read back; arbs and sequences are kept by name.
using System;
using System.Collections.Generic;
using System.IO;

namespace Agilent.AgM938x.Interop
{
    public enum AgM938xMarkerEnum { AgM938xMarkerNone, AgM938xMarkerM1, AgM938xMarkerM2, AgM938xMarkerM3, AgM938xMarkerM4 }
    public enum AgM938xStartEventEnum { AgM938xStartEventManual, AgM938xStartEventExternal }
    public enum AgM938xOutputPulseModeEnum { AgM938xOutputPulseModeMarker, AgM938xOutputPulseModeWaveform }
    public enum AgM938xPXIResourceTypeEnum { AgM938xPXIResourceTrig }
    // PXI trigger lines and trigger sources are given by number.
    public enum AgM938xPXIResourcesEnum { }
    public enum AgM938xTriggerEnum { }
    public enum AgM938xTriggerSlopeEnum { AgM938xTriggerSlopePositive }
    public enum AgM938xTriggerTerminationEnum { AgM938xTriggerTerminationEnable }
    public enum AgM938xTimeoutModeEnum { AgM938xTimeoutReset }
    public enum AgM938xSynthesizerPLLModeEnum { AgM938xSynthesizerPLLModeFixed }

    public interface IAgM938x
    {
        AgM938xRF RF { get; }
        AgM938xALC ALC { get; }
        AgM938xModulation Modulation { get; }
        void Apply();
    }

    public interface IAgM938xEx : IAgM938x
    {
        void Initialize(string resourceName, bool idQuery, bool reset, string options);
        bool Initialized { get; }
        void Close();
        AgM938xUtility Utility { get; }
        AgM938xSystem System { get; }
        AgM938xTriggers Triggers { get; }
        AgM938xModules Modules { get; }
        AgM938xCalibration Calibration { get; }
    }

    public class AgM938xClass : IAgM938xEx
    {
        private readonly AgM938xRF rf = new AgM938xRF();
        private readonly AgM938xALC alc = new AgM938xALC();
        private readonly AgM938xModulation modulation = new AgM938xModulation();
        private readonly AgM938xUtility utility = new AgM938xUtility();
        private readonly AgM938xSystem system = new AgM938xSystem();
        private readonly AgM938xTriggers triggers = new AgM938xTriggers();
        private readonly AgM938xModules modules = new AgM938xModules();
        private readonly AgM938xCalibration calibration;

        public AgM938xClass()
        {
            calibration = new AgM938xCalibration(this);
        }

        public string ResourceName { get; private set; }
        public bool Initialized { get; private set; }
        public AgM938xRF RF { get { return rf; } }
        public AgM938xALC ALC { get { return alc; } }
        public AgM938xModulation Modulation { get { return modulation; } }
        public AgM938xUtility Utility { get { return utility; } }
        public AgM938xSystem System { get { return system; } }
        public AgM938xTriggers Triggers { get { return triggers; } }
        public AgM938xModules Modules { get { return modules; } }
        public AgM938xCalibration Calibration { get { return calibration; } }

        /// <summary>
        /// This stub ignores idQuery, reset and options and opens nothing, keeping only the name
        /// and a flag. An IVI driver's Initialize opens a session to resourceName and, when asked,
        /// checks the instrument's identity and resets it.
        /// </summary>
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

    public class AgM938xUtility
    {
        // The error queue of the stand-in is always empty.
        public void ErrorQuery(ref int errorCode, ref string errorMessage)
        {
            errorCode = 0;
            errorMessage = "No error";
        }
    }

    public class AgM938xRF
    {
        public double Frequency;
        public double Level;
        public bool OutputEnabled;
        public AgM938xOutputPulseModeEnum OutputPulseMode;
    }

    public class AgM938xALC
    {
        public bool Enabled;
    }

    public class AgM938xSystem
    {
        public readonly AgM938xPXIResources PXIResources = new AgM938xPXIResources();
    }

    public class AgM938xPXIResources
    {
        // The hinted line of each named signal, such as "ALC TRIGGER".
        public readonly Dictionary<string, AgM938xPXIResourcesEnum> Hints = new Dictionary<string, AgM938xPXIResourcesEnum>();

        public void AddHint(string fromModule, string toModule, string signal, AgM938xPXIResourceTypeEnum type, AgM938xPXIResourcesEnum line)
        {
            Hints[signal] = line;
        }
    }

    public class AgM938xTriggers
    {
        public readonly AgM938xExternalTrigger ExternalTrigger = new AgM938xExternalTrigger();
    }

    public class AgM938xExternalTrigger
    {
        public bool Enabled;
        public double Delay;
        public double Level;
        public AgM938xTriggerSlopeEnum Slope;
        public AgM938xTriggerEnum Source;
        public AgM938xTriggerTerminationEnum Termination;
        public int Timeout;
        public AgM938xTimeoutModeEnum TimeoutMode;

        public void Configure(bool enabled, double delay, double level, AgM938xTriggerSlopeEnum slope, AgM938xTriggerEnum source,
            AgM938xTriggerTerminationEnum termination, int timeout, AgM938xTimeoutModeEnum timeoutMode)
        {
            Enabled = enabled;
            Delay = delay;
            Level = level;
            Slope = slope;
            Source = source;
            Termination = termination;
            Timeout = timeout;
            TimeoutMode = timeoutMode;
        }
    }

    public class AgM938xModules
    {
        public readonly AgM938xSynthesizer Synthesizer = new AgM938xSynthesizer();
    }

    public class AgM938xSynthesizer
    {
        public AgM938xSynthesizerPLLModeEnum PLLMode;
    }

    public class AgM938xModulation
    {
        public bool Enabled;
        public double Scale;
        public double RmsPower;
        public double BasebandFrequency;
        public double BasebandPower;
        public readonly AgM938xIQ IQ = new AgM938xIQ();
        public readonly AgM938xSequence Sequence;

        public AgM938xModulation()
        {
            Sequence = new AgM938xSequence(this);
        }

        // The arb or sequence now playing, or null, and the event it waits for.
        public string Playing { get; private set; }
        public AgM938xStartEventEnum StartEvent { get; private set; }

        public void PlayArb(string arbName, AgM938xStartEventEnum startEvent)
        {
            IQ.Find(arbName);
            Play(arbName, startEvent);
        }

        internal void Play(string name, AgM938xStartEventEnum startEvent)
        {
            Playing = name;
            StartEvent = startEvent;
        }

        public void Stop()
        {
            Playing = null;
        }
    }

    public class AgM938xArb
    {
        public double[] Data;
        public byte[] Markers;
        public string FileName;
        public double SampleRate;
        public double RmsValue;
        public double Scale;
        public AgM938xMarkerEnum RfMarker;
        public AgM938xMarkerEnum AlcMarker;
    }

    public class AgM938xIQ
    {
        public readonly Dictionary<string, AgM938xArb> Arbs = new Dictionary<string, AgM938xArb>();

        internal AgM938xArb Find(string arbName)
        {
            AgM938xArb arb;
            if (!Arbs.TryGetValue(arbName, out arb))
                throw new ArgumentException("Arb not found: " + arbName);
            return arb;
        }

        public void RemoveArb(string arbName)
        {
            Arbs.Remove(arbName);
        }

        public void UploadArbDoubles(string arbName, ref double[] data, double sampleRate, double rmsValue, double scale)
        {
            byte[] markers = new byte[data.Length / 2];
            UploadArbDoublesWithMarkers(arbName, ref data, ref markers, sampleRate, rmsValue, scale,
                AgM938xMarkerEnum.AgM938xMarkerNone, AgM938xMarkerEnum.AgM938xMarkerNone);
        }

        // data holds interleaved I/Q values, so its length must be even.
        public void UploadArbDoublesWithMarkers(string arbName, ref double[] data, ref byte[] markers, double sampleRate, double rmsValue, double scale,
            AgM938xMarkerEnum rfMarker, AgM938xMarkerEnum alcMarker)
        {
            if (data.Length % 2 != 0)
                throw new ArgumentException("I/Q data must hold whole I/Q pairs: " + data.Length + " values");
            Arbs[arbName] = new AgM938xArb { Data = (double[])data.Clone(), Markers = (byte[])markers.Clone(), SampleRate = sampleRate,
                RmsValue = rmsValue, Scale = scale, RfMarker = rfMarker, AlcMarker = alcMarker };
        }

        // The file's contents are the driver's to read; the stand-in only keeps its name.
        public void UploadArbAgilentFile(string arbName, string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Waveform file not found", fileName);
            Arbs[arbName] = new AgM938xArb { FileName = fileName };
        }

        public void ArbInformation(string arbName, ref double sampleRate, ref double rmsValue, ref double scale,
            ref AgM938xMarkerEnum alcMarker, ref AgM938xMarkerEnum rfMarker)
        {
            AgM938xArb arb = Find(arbName);
            sampleRate = arb.SampleRate;
            rmsValue = arb.RmsValue;
            scale = arb.Scale;
            alcMarker = arb.AlcMarker;
            rfMarker = arb.RfMarker;
        }
    }

    public class AgM938xSequenceStep
    {
        public string Name;
        public string Segment;
        public int Repetitions;
    }

    public class AgM938xSequenceDefinition
    {
        public readonly List<AgM938xSequenceStep> Steps = new List<AgM938xSequenceStep>();
        public string NextStep;
    }

    public class AgM938xSequence
    {
        private readonly AgM938xModulation modulation;
        private AgM938xSequenceDefinition building;
        private string buildingName;

        internal AgM938xSequence(AgM938xModulation modulation)
        {
            this.modulation = modulation;
        }

        public readonly Dictionary<string, AgM938xSequenceDefinition> Sequences = new Dictionary<string, AgM938xSequenceDefinition>();

        public void Create(string sequenceName)
        {
            buildingName = sequenceName;
            building = new AgM938xSequenceDefinition();
        }

        public void AddStep(string stepName)
        {
            building.Steps.Add(new AgM938xSequenceStep { Name = stepName, Repetitions = 1 });
        }

        public void AddSegment(string arbName)
        {
            modulation.IQ.Find(arbName);
            building.Steps[building.Steps.Count - 1].Segment = arbName;
        }

        public int StepRepetitions
        {
            get { return building.Steps[building.Steps.Count - 1].Repetitions; }
            set { building.Steps[building.Steps.Count - 1].Repetitions = value; }
        }

        public void NextStep(string stepName)
        {
            building.NextStep = stepName;
        }

        public void End()
        {
            Sequences[buildingName] = building;
            building = null;
        }

        public void Remove(string sequenceName)
        {
            Sequences.Remove(sequenceName);
        }

        public void Play(string sequenceName, AgM938xStartEventEnum startEvent)
        {
            if (!Sequences.ContainsKey(sequenceName))
                throw new ArgumentException("Sequence not found: " + sequenceName);
            modulation.Play(sequenceName, startEvent);
        }
    }

    public class AgM938xCalibration
    {
        public readonly AgM938xPowerSearch PowerSearch;

        internal AgM938xCalibration(AgM938xClass vsg)
        {
            PowerSearch = new AgM938xPowerSearch(vsg);
        }
    }

    public class AgM938xPowerSearch
    {
        private readonly AgM938xClass vsg;

        internal AgM938xPowerSearch(AgM938xClass vsg)
        {
            this.vsg = vsg;
        }

        public bool BlankRFDuringSearch;
        // The result last taken back with UsePowerSearchResult.
        public double Correction;
        public double Setting;

        // Searches with the arb now playing: the correction is that arb's RMS, the setting the RF level.
        public void DoPowerSearch(ref double correction, ref double setting)
        {
            if (vsg.Modulation.Playing == null)
                throw new InvalidOperationException("Power search needs a playing waveform");
            correction = vsg.Modulation.IQ.Find(vsg.Modulation.Playing).RmsValue;
            setting = vsg.RF.Level;
        }

        public void UsePowerSearchResult(double correction, double setting)
        {
            Correction = correction;
            Setting = setting;
        }
    }
}
