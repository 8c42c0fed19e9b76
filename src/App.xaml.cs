using System.Windows;

namespace TranscribeFile
{
	/// <summary>The start: App.xaml opens MainWindow.</summary>
	public partial class App : Application
	{
	}
}
