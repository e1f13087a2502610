/*
 * Builds throwaway waveform files in a new temporary folder in the layouts the form's loaders
 * read. .WAVEFORM files get big-endian values with a .HEADER of fixed offsets, and .bin files get
 * machine-order doubles with a text .ReadMe. Both get a zeroed .MARKERS file. Dispose deletes the
 * folder with everything in it, so each instance must be disposed once.
 */
using System;
using System.IO;
using System.Linq;

namespace MIMOTestPlan.Tests
{
    /// <summary>Writes waveform files laid out as loadVsgWaveform reads them, in a new folder.</summary>
    sealed class WaveformFiles : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps tests apart. The trailing slash lets file names be
        /// appended directly.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";

        public WaveformFiles()
        {
            Directory.CreateDirectory(Folder);
        }

        /// <summary>.WAVEFORM (big-endian 16-bit values), .MARKERS and the .HEADER fields at their offsets.</summary>
        public void WriteWaveform(string name, short[] values, double sampleRate, byte rfMarker, byte alcMarker, double rms, float scalePercent)
        {
            File.WriteAllBytes(Folder + name + ".WAVEFORM", values.SelectMany(v => BigEndian(BitConverter.GetBytes(v))).ToArray());
            // One zero byte per I/Q pair: 4 values give 2 bytes.
            File.WriteAllBytes(Folder + name + ".MARKERS", new byte[values.Length / 2]);
            var header = new MemoryStream();
            // The layout gives the rate at bytes 50-57, zeros at 58-61, the RF marker at 62, a
            // zero at 63, the ALC marker at 64 and zeros at 65-72. RMS follows at 73-80 and the
            // scale at 81-84, 85 bytes in all.
            header.Write(new byte[50], 0, 50);
            header.Write(BigEndian(BitConverter.GetBytes(sampleRate)), 0, 8);
            header.Write(new byte[] { 0, 0, 0, 0, rfMarker, 0, alcMarker }, 0, 7);
            header.Write(new byte[8], 0, 8);
            header.Write(BigEndian(BitConverter.GetBytes(rms)), 0, 8);
            header.Write(BigEndian(BitConverter.GetBytes(scalePercent)), 0, 4);
            File.WriteAllBytes(Folder + name + ".HEADER", header.ToArray());
        }

        /// <summary>.bin (doubles in machine order), .MARKERS and the .ReadMe lines.</summary>
        public void WriteBin(string name, double[] values, double sampleRate, double rmsDb, int pulseMarker, int alcMarker)
        {
            // Unlike WriteWaveform, these bytes are not reversed.
            File.WriteAllBytes(Folder + name + ".bin", values.SelectMany(BitConverter.GetBytes).ToArray());
            File.WriteAllBytes(Folder + name + ".MARKERS", new byte[values.Length / 2]);
            File.WriteAllText(Folder + name + ".ReadMe", "Sample Rate (Hz): " + sampleRate + "\r\nRMS (dB): " + rmsDb +
                "\r\nPulse Marker: " + pulseMarker + "\r\nALC Hold Marker: " + alcMarker + "\r\n");
        }

        public string WriteText(string fileName, string text)
        {
            File.WriteAllText(Folder + fileName, text);
            return Folder + fileName;
        }

        /// <summary>
        /// BitConverter gives machine order, so reversing yields big-endian bytes on a
        /// little-endian host. The array is reversed in place.
        /// </summary>
        static byte[] BigEndian(byte[] bytes)
        {
            Array.Reverse(bytes);
            return bytes;
        }

        public void Dispose()
        {
            // Recursive delete removes every file written through this instance.
            Directory.Delete(Folder, true);
        }
    }
}
