using System.Windows;

namespace TranscribeFile
{
	/// <summary>Asks whether to cancel the running job: true cancels it.</summary>
	public partial class CancellationView : Window
	{
		public CancellationView() => this.InitializeComponent();
		//
		private void onCancelJob(object sender, RoutedEventArgs e) => this.DialogResult = true;
	}
}
