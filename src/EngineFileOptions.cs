using Whisper;

namespace TranscribeFile.ViewModels
{
	/// <summary>State about options for running either kind of engine, Whisper or Voxtral.</summary>
	/// <remarks>
	/// This class does not provide any functionality to run any of the engines.
	/// An instance of this class can be used to get the engines to run.
	/// </remarks>
	internal abstract class EngineFileOptions
	{
		/// <summary>
		/// These conversions let either options struct be passed where EngineFileOptions is
		/// expected. Each conversion allocates a new wrapper object.
		/// </summary>
		public static implicit operator EngineFileOptions(in Voxtral.VoxtralFileOptions options) =>
			new VoxtralOptions(in options);
		public static implicit operator EngineFileOptions(in InputFileOptions options) =>
			new WhisperOptions(in options);
	}
}
