using Whisper;

namespace TranscribeFile.ViewModels
{
	/// <summary>State about options for running the Whisper engine.</summary>
	/// <remarks>
	/// This class does not provide any functionality to run the engine.
	/// An instance of this class can be used to get the engine to run.
	/// </remarks>
	internal sealed class WhisperOptions : EngineFileOptions
	{
		/// <summary>
		/// Fixed at construction. This wrapper only lets Whisper input options travel as
		/// EngineFileOptions.
		/// </summary>
		public readonly InputFileOptions options;
		//
		public WhisperOptions(in InputFileOptions options) =>
			this.options = options;
	}
}
