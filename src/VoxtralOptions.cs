using Voxtral;

namespace TranscribeFile.ViewModels
{
	/// <summary>State about options for running the Voxtral engine.</summary>
	/// <remarks>
	/// This class does not provide any functionality to run the engine.
	/// An instance of this class can be used to get the engine to run.
	/// </remarks>
	internal sealed class VoxtralOptions : EngineFileOptions
	{
		/// <summary>
		/// Fixed at construction; this wrapper exposes the options without adding behavior.
		/// </summary>
		public readonly VoxtralFileOptions options;
		//
		public VoxtralOptions(in VoxtralFileOptions options) =>
			this.options = options;
		//
		public string formatSummary()
		{
			// With no filter the summary stays generic. Otherwise the filter's ToString text is
			// put into the sentence as is.
			if (this.options.common.tokenFilter == TokenFilter.none)
				return "Transcribe speech to text";
			else {
				string filterName = this.options.common.tokenFilter.ToString();
				return string.Format("Transcribe speech to {0} text", filterName);
			}
			//
		}
	}
}
