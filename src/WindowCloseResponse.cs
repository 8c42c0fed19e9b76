/*
 * Carries the answer to a window close request: proceed, cancel, or postpone with a task. Only
 * postpone stores a task; the private constructor leaves these three factories as the only way to
 * build one.
 */
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using Whisper.Utils;

namespace TranscribeFile.ViewModels
{
	/// <summary>
	/// Auto layout lets the runtime order the fields.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	readonly struct WindowCloseResponse
	{
		public static WindowCloseResponse proceed() => new WindowCloseResponse(eWindowCloseResponse.Proceed, null);
		public static WindowCloseResponse cancel() => new WindowCloseResponse(eWindowCloseResponse.Cancel, null);
		public static WindowCloseResponse postpone(Task task) => new WindowCloseResponse(eWindowCloseResponse.Postpone, task);
		//
		private WindowCloseResponse(eWindowCloseResponse response, Task task)
		{
			this.response = response;
			this.task = task;
		}
		//
		public readonly eWindowCloseResponse response;
		public readonly Task task;
	}
}
