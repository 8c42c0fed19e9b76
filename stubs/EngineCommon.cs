// Stand-in for the library that the Whisper and Voxtral engines share, which cannot be had here.
// It holds only the members TranscribeFile calls. It recognises no speech and writes no text: it
// reads the audio's length from a PCM WAV file's header and walks it in 30-second windows.
using System;
using System.IO;
using System.Text;
using System.Threading;
using Whisper.ViewModels;

namespace EngineCommon
{
	public static class MiscUtils
	{
		/// <summary>"1 audio file", "3 audio files", "0 audio files".</summary>
		public static string pluralString(int count, string noun) =>
			count == 1 ? $"1 {noun}" : $"{count} {noun}s";
	}
	//
	public static class SharedUtils
	{
		/// <summary>"1:02:03" from an hour up, else "2:03".</summary>
		public static string print(TimeSpan ts)
		{
			if (ts.TotalHours >= 1)
				return $"{(int)ts.TotalHours}:{ts.Minutes:00}:{ts.Seconds:00}";
			return $"{ts.Minutes}:{ts.Seconds:00}";
		}
	}
	//
	public static class AudioFile
	{
		/// <summary>
		/// The duration of a PCM WAV file: the size of its data chunk over the byte rate in its
		/// fmt chunk. Any other file throws InvalidDataException.
		/// </summary>
		public static TimeSpan readDuration(string path)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(path))) {
				Stream stream = reader.BaseStream;
				if (stream.Length < 12 || chunkID(reader) != "RIFF")
					throw notWav();
				// The RIFF chunk's size stands before its form type.
				stream.Position = 8;
				if (chunkID(reader) != "WAVE")
					throw notWav();
				//
				long byteRate = 0;
				while (stream.Position + 8 <= stream.Length) {
					string id = chunkID(reader);
					long size = reader.ReadUInt32();
					if (id == "data" && byteRate > 0)
						return TimeSpan.FromTicks(size * TimeSpan.TicksPerSecond / byteRate);
					//
					long next = stream.Position + size + (size & 1);
					if (id == "fmt " && size >= 12) {
						// Format tag, channels and sample rate come before the byte rate.
						stream.Seek(8, SeekOrigin.Current);
						byteRate = reader.ReadUInt32();
					}
					stream.Position = next;
				}
				throw notWav();
			}
		}
		//
		private static string chunkID(BinaryReader reader) => Encoding.ASCII.GetString(reader.ReadBytes(4));
		//
		private static InvalidDataException notWav() =>
			new InvalidDataException("This stand-in engine decodes PCM WAV files only.");
		/// <summary>
		/// The walk both engines share: the audio in 30-second windows, the last one shorter.
		/// </summary>
		public static void walk(string path, FileProgressVM progress, Action<TimeSpan, TimeSpan> windowBegin,
			Action<TimeSpan> windowEnd, CancellationToken cancel)
		{
			TimeSpan duration = readDuration(path);
			TimeSpan window = TimeSpan.FromSeconds(30);
			for (TimeSpan begin = TimeSpan.Zero; begin < duration; begin += window) {
				cancel.ThrowIfCancellationRequested();
				TimeSpan end = begin + window < duration ? begin + window : duration;
				windowBegin(begin, end);
				progress.fraction = end / duration;
				windowEnd(end);
			}
		}
	}
}
