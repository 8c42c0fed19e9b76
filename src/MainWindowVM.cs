/*
 * Owns the main window's model: a registry subkey named by the application and its assembly
 * version, the input file list and the progress model. Message boxes are modal and parented to the
 * window; InputFilesVM reports through them. Dispose releases only the registry key.
 */
using System;
using System.Reflection;
using Microsoft.Win32;

using System.Windows;

#nullable enable

namespace TranscribeFile.ViewModels
{
	internal sealed class MainWindowVM : IDisposable
	{
		internal readonly RegistryKey registryKey;
		internal readonly MainWindow window;
		//
		public MainWindowVM(MainWindow window)
		{
			// An assembly without a version falls back to an empty Version rather than null.
			Version version = Assembly.GetExecutingAssembly().GetName().Version ?? new Version();
			this.registryKey = Whisper.WhisperRegistry.createSubKey("TranscribeFile", version);
			this.window = window;
			this.inputFiles = new InputFilesVM(this);
			this.progress = new ProgressVM(window.Dispatcher);
		}
		//
		public InputFilesVM inputFiles { get; }
		public ProgressVM progress { get; }
		//
		public void Dispose() => this.registryKey.Dispose();
		//
		public Whisper.ViewModels.LiveTokensFilterSource wordFilterSource() =>
			new Whisper.ViewModels.LiveTokensFilterSource("TranscribeFile", null);
		//
		public void showInfo(string message, string title)
		{
			MessageBox.Show(window, message, title, MessageBoxButton.OK, MessageBoxImage.Information);
		}
		//
		public void showError(string what, Exception ex)
		{
			// Caption first, then the trimmed exception message on the next line.
			string message = what + "\n" + ex.Message.Trim();
			MessageBox.Show(window, message, "Operation failed", MessageBoxButton.OK, MessageBoxImage.Exclamation);
		}
		//
		public bool showCancellationView(object dataContext) => this.window.showCancellationView(dataContext);
	}
}
