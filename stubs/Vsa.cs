// Stand-in for Agilent.SA.Vsa, the API of the 89600 VSA signal analyzer program, which cannot be had
// here. Written from this program's calls: plain and in memory. No RF reaches it, so a trace holds
// only what a caller places in it (data, complex flag, summary values, limit results); settings are
// kept as set, and the record and wait calls return at once.
using System.Collections.Generic;

namespace Agilent.SA.Vsa
{
    public enum DataSource { Hardware }
    public enum TriggerStyle { FreeRunTrigger, VideoTrigger }
    public enum MeasurementDataType { }
    public enum LimitTestResult { None, Pass, Fail }

    public static class ApplicationFactory
    {
        private static Application running;

        // The analyzer already running in this process, or null.
        public static Application Create()
        {
            return running;
        }

        public static Application Create(bool start)
        {
            if (start)
                running = new Application();
            return running;
        }

        internal static void Ended(Application application)
        {
            if (running == application)
                running = null;
        }
    }

    public class Application
    {
        public bool IsVisible;
        public string Title = "";
        public readonly Hardware Hardware = new Hardware();
        public readonly Display Display = new Display();
        public readonly Measurements Measurements = new Measurements();
        public readonly DataRegisters DataRegisters = new DataRegisters();

        public void Quit()
        {
            ApplicationFactory.Ended(this);
        }
    }

    public class Hardware
    {
        public readonly HardwareConfiguration[] Configurations = { new HardwareConfiguration() };
    }

    public class HardwareConfiguration
    {
        public readonly Calibration Calibration = new Calibration();
    }

    public class Calibration
    {
        public bool IsAutoCalibrateEnabled = true;
    }

    public class Display
    {
        public readonly DisplayTrace[] Traces = new DisplayTrace[26];

        public Display()
        {
            Preset();
        }

        public void Preset()
        {
            for (int i = 0; i < Traces.Length; i++)
                Traces[i] = new DisplayTrace();
        }
    }

    public class DisplayTrace
    {
        public string DataName = "No Data";
        public MeasurementData MeasurementData = new MeasurementData();
        public readonly TraceMarkers Markers = new TraceMarkers();
    }

    public class TraceMarkers
    {
        public readonly List<LimitResultData> LimitResults = new List<LimitResultData>();

        public LimitResultData LimitResult(int limitIndex)
        {
            return limitIndex < LimitResults.Count ? LimitResults[limitIndex] : new LimitResultData();
        }
    }

    public class LimitResultData
    {
        public LimitTestResult Result;
    }

    public class DataRegisters
    {
        private readonly Dictionary<string, DataRegister> registers = new Dictionary<string, DataRegister>();

        public DataRegisters()
        {
            for (int i = 1; i <= 4; i++)
                registers["D" + i] = new DataRegister();
        }

        public DataRegister this[string name]
        {
            get { return registers[name]; }
        }
    }

    public class DataRegister
    {
        public readonly MeasurementData MeasurementData = new MeasurementData();
    }

    public class MeasurementData
    {
        // Interleaved real/imaginary pairs when IsComplex.
        public float[] FloatData = new float[0];
        public bool IsComplex;
        public MeasurementDataType DataType;
        public double[] SummaryValues = new double[0];
        public readonly MeasurementState State = new MeasurementState();

        public int Points
        {
            get { return FloatData.Length / (IsComplex ? 2 : 1); }
        }

        public double XDelta
        {
            get { return State["XDelta"] == null ? 0.0 : (double)State["XDelta"]; }
            set { State["XDelta"] = value; }
        }

        public double XStart
        {
            get { return State["XStart"] == null ? 0.0 : (double)State["XStart"]; }
            set { State["XStart"] = value; }
        }

        public void Allocate(MeasurementDataType dataType, int points, bool isComplex)
        {
            DataType = dataType;
            IsComplex = isComplex;
            FloatData = new float[points * (isComplex ? 2 : 1)];
        }

        public double Summary(int index)
        {
            return index < SummaryValues.Length ? SummaryValues[index] : 0.0;
        }
    }

    public class MeasurementState
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string name]
        {
            get { object value; return values.TryGetValue(name, out value) ? value : null; }
            set { values[name] = value; }
        }

        public void CopyTo(MeasurementState target)
        {
            target.values.Clear();
            foreach (KeyValuePair<string, object> pair in values)
                target.values[pair.Key] = pair.Value;
        }
    }

    public class Measurements
    {
        private readonly Dictionary<string, Measurement> measurements = new Dictionary<string, Measurement>();
        public Measurement SelectedItem;

        public Measurements()
        {
            Reset();
        }

        public Measurement this[string name]
        {
            get
            {
                if (!measurements.ContainsKey(name))
                    measurements[name] = new Measurement();
                return measurements[name];
            }
        }

        public void Reset()
        {
            measurements.Clear();
            SelectedItem = this["spectrum"];
        }
    }

    public class Measurement
    {
        public bool IsContinuous = true;
        public readonly MeasurementInput Input = new MeasurementInput();
        public readonly MeasurementFrequency Frequency = new MeasurementFrequency();

        public void Pause()
        {
        }

        public void Resume()
        {
        }

        public void Record()
        {
        }

        public void WaitForRecordingDone(int timeout)
        {
        }

        public void WaitForMeasurementDone(int timeout)
        {
        }
    }

    public class MeasurementInput
    {
        public DataSource DataFrom;
        public readonly InputTrigger Trigger = new InputTrigger();
        public readonly AnalogInput Analog = new AnalogInput();
    }

    public class InputTrigger
    {
        public TriggerStyle Style;
    }

    public class AnalogInput
    {
        public readonly AnalogChannel[] Channels = { new AnalogChannel(), new AnalogChannel(), new AnalogChannel(), new AnalogChannel() };

        // No signal reaches the stand-in, so the ranges stay as set.
        public void AutoRange()
        {
        }
    }

    public class AnalogChannel
    {
        public double Range;
    }

    public class MeasurementFrequency
    {
        public readonly FrequencyChannel[] Channels = { new FrequencyChannel(), new FrequencyChannel(), new FrequencyChannel(), new FrequencyChannel() };
    }

    public class FrequencyChannel
    {
        public double Center;
    }
}
