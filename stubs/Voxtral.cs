// Stand-in for the Voxtral engine's library, which runs on a GPU under Windows and cannot be had
// here. It holds only the members TranscribeFile calls.
using System;
using System.Threading;
using Whisper.ViewModels;

namespace Voxtral
{
	/// <summary>Which tokens the engine keeps; the stand-in offers no filter.</summary>
	public enum TokenFilter : byte
	{
		none,
	}
	//
	public struct CommonOptions
	{
		public TokenFilter tokenFilter;
	}
	//
	/// <summary>The engine's per-file options; TranscribeFile only passes the defaults on.</summary>
	public struct VoxtralFileOptions
	{
		public CommonOptions common;
	}
	//
	public static class VoxtralEngine
	{
		/// <summary>Recognises no speech: walks the WAV file's windows and reports each one.</summary>
		public static void transcribe(string path, in VoxtralFileOptions options, FileProgressVM progress,
			Action<TimeSpan, TimeSpan> windowBegin, Action<TimeSpan> windowEnd, CancellationToken cancel) =>
			EngineCommon.AudioFile.walk(path, progress, windowBegin, windowEnd, cancel);
	}
}
