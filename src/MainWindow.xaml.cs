/*
 * Code-behind of the main window. It builds the view model with itself as owner, and passes the
 * list buttons and file drops on to the input queue. It starts one transcription job at a time,
 * with the engine picked by the voxtral check box. While a job exists, that job answers the
 * Closing event, so closing can be refused or put off until the job has ended.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using TranscribeFile.ViewModels;
using Whisper.Utils;

namespace TranscribeFile
{
	public partial class MainWindow : Window
	{
		private readonly MainWindowVM vm;
		/// <summary>The last job started; null until Transcribe starts one.</summary>
		private TranscribeJob job;
		//
		public MainWindow()
		{
			this.InitializeComponent();
			this.vm = new MainWindowVM(this);
			this.DataContext = this.vm;
			this.Closed += (sender, e) => this.vm.Dispose();
		}
		//
		private void onAddFolder(object sender, RoutedEventArgs e)
		{
			OpenFolderDialog dialog = new OpenFolderDialog();
			if (dialog.ShowDialog(this) == true)
				this.vm.inputFiles.addFolder(dialog.FolderName);
			//
		}
		//
		private void onRemoveAll(object sender, RoutedEventArgs e) => this.vm.inputFiles.removeAll();
		//
		private void onRemove(object sender, RoutedEventArgs e) =>
			((InputFileVM)((FrameworkElement)sender).DataContext).actRemove();
		//
		private void onDrop(object sender, DragEventArgs e) => this.vm.inputFiles.drop(e.Data);
		//
		private void onTranscribe(object sender, RoutedEventArgs e)
		{
			// A click while the job runs is ignored; a finished job is simply replaced by the next
			// one.
			if (this.job != null && !this.job.task.IsCompleted)
				return;
			//
			if (this.vm.inputFiles.empty) {
				this.vm.showInfo("The input file list is empty.\nThere is nothing to transcribe.", "Transcribe");
				return;
			}
			//
			EngineFileOptions options;
			// IsChecked is a bool?, so a box that is neither checked nor unchecked counts as
			// unchecked and picks Whisper.
			if (this.voxtral.IsChecked == true)
				options = new Voxtral.VoxtralFileOptions();
			else
				options = new Whisper.InputFileOptions();
			//
			this.job = new TranscribeJob(this.vm, options);
		}
		//
		internal bool showCancellationView(object dataContext)
		{
			CancellationView view = new CancellationView { Owner = this, DataContext = dataContext };
			return view.ShowDialog() == true;
		}
		//
		private void onClosing(object sender, CancelEventArgs e)
		{
			// With no job yet, the window closes at once.
			WindowCloseResponse response = this.job?.closing() ?? WindowCloseResponse.proceed();
			if (response.response == eWindowCloseResponse.Proceed)
				return;
			//
			e.Cancel = true;
			// Postponed: close again once the job has ended; it answers Proceed then.
			if (response.response == eWindowCloseResponse.Postpone)
				response.task.ContinueWith(t => this.Close(), TaskScheduler.FromCurrentSynchronizationContext());
			//
		}
	}
}
