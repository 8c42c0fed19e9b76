/*
 * Summarizes a finished job for a message box. It shows file counts, the combined audio duration
 * and speed against real time. A warning icon replaces the information one whenever fewer files
 * were transcribed than were given.
 */
using System;
using System.Runtime;
using System.Text;
using System.Windows;
using EngineCommon;

namespace TranscribeFile.ViewModels
{
	/// <summary>Displays a result of a completed transcription job.</summary>
	internal struct JobResult
	{
		public int inputs;
		public int decoded;
		public int transcribed;
		public TimeSpan totalAudio;
		public TimeSpan elapsed;
		//
		public MessageBoxImage messageImage =>
			inputs != transcribed ?
				MessageBoxImage.Exclamation : MessageBoxImage.Asterisk;
		//
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Transcribed ");
			sb.Append(MiscUtils.pluralString(this.transcribed, "audio file"));
			// The "out of" part is shown only on a shortfall: 3 transcribed of 5 inputs reads "…
			// out of 5".
			if (this.inputs != this.transcribed)
				sb.AppendFormat(" out of {0}", this.inputs);
			//
			sb.AppendLine();
			sb.Append("Combined duration of input audio: ");
			sb.Append(SharedUtils.print(this.totalAudio));
			sb.AppendLine();
			sb.Append("Transcribe speed relative to real time: ");
			TranscribeFileUtils.appendSpeedRatio(sb, this.totalAudio, this.elapsed);
			return sb.ToString();
		}
	}
}
