// Stand-in for the Whisper engine's library, which runs on a GPU under Windows and cannot be had
// here. It holds only the members TranscribeFile calls.
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Whisper
{
	/// <summary>The engine's per-file options; TranscribeFile only passes the defaults on.</summary>
	public struct InputFileOptions
	{
	}
	//
	public static class WhisperRegistry
	{
		/// <summary>Creates or opens HKEY_CURRENT_USER\Software\Whisper\appName\major.minor.</summary>
		public static RegistryKey createSubKey(string appName, Version version) =>
			Registry.CurrentUser.CreateSubKey($@"Software\Whisper\{appName}\{version.Major}.{version.Minor}");
	}
	//
	public static class WhisperEngine
	{
		/// <summary>Recognises no speech: walks the WAV file's windows and reports each one.</summary>
		public static void transcribe(string path, in InputFileOptions options, ViewModels.FileProgressVM progress,
			Action<TimeSpan, TimeSpan> windowBegin, Action<TimeSpan> windowEnd, CancellationToken cancel) =>
			EngineCommon.AudioFile.walk(path, progress, windowBegin, windowEnd, cancel);
	}
}

namespace Whisper.ViewModels
{
	public sealed class LiveTokensFilterSource
	{
		public readonly string appName;
		public readonly object filter;
		//
		public LiveTokensFilterSource(string appName, object filter)
		{
			this.appName = appName;
			this.filter = filter;
		}
	}
	//
	/// <summary>
	/// Progress within one file, a fraction from 0 to 1. It may be set from any thread;
	/// PropertyChanged is raised on the dispatcher's thread.
	/// </summary>
	public sealed class FileProgressVM : INotifyPropertyChanged
	{
		private readonly Dispatcher dispatcher;
		private static readonly PropertyChangedEventArgs pceaFraction = new PropertyChangedEventArgs(nameof(fraction));
		//
		public FileProgressVM(Dispatcher dispatcher) => this.dispatcher = dispatcher;
		//
		public event PropertyChangedEventHandler PropertyChanged;
		//
		private double m_fraction;
		public double fraction
		{
			get => this.m_fraction;
			set
			{
				this.m_fraction = value;
				if (this.dispatcher.CheckAccess())
					this.PropertyChanged?.Invoke(this, pceaFraction);
				else
					this.dispatcher.BeginInvoke(() => this.PropertyChanged?.Invoke(this, pceaFraction));
			}
		}
	}
}

namespace Whisper.Utils
{
	public enum eWindowCloseResponse : byte
	{
		Proceed,
		Cancel,
		Postpone,
	}
}
