/*
 * Maps each job state to a boxed argument array and to visibility flags for the progress panel.
 * Each flag set is a byte bitmap tested at bit (byte)state.
 */
using System.Windows;

namespace TranscribeFile.ViewModels
{
    static class JobStates
    {
        /// <summary>
        /// Pre-boxed so each dispatcher call can reuse an argument array instead of allocating one;
        /// indexed by (byte)state, so order must match the enum values.
        /// </summary>
        static readonly object[][] boxedStates = new object[][]
        {
            new object[] { eJobState.Idle },
            new object[] { eJobState.ListTracks },
            new object[] { eJobState.SelectTracks },
            new object[] { eJobState.Transcribe },
        };
        /// <summary>
        /// With states numbered as in boxedStates (Idle 0 … Transcribe 3), 14 sets bits 1–3, so the
        /// panel shows in every state except Idle. 8 is Transcribe only, 10 is ListTracks and
        /// Transcribe, and 2 is ListTracks only.
        /// </summary>
        const byte c_visProgressPanel = 14;
        const byte c_visFileProgress = 8;
        const byte c_visTotalProgress = 10;
        const byte c_totalProgressIndefinite = 2;
        public static object[] arguments(this eJobState state)
        {
            return boxedStates[(byte)state];
        }
        public static Visibility visProgressPanel(this eJobState state)
        {
            return visBitmap(state, c_visProgressPanel);
        }
        public static Visibility visFileProgress(this eJobState state)
        {
            return visBitmap(state, c_visFileProgress);
        }
        public static Visibility visTotalProgress(this eJobState state)
        {
            return visBitmap(state, c_visTotalProgress);
        }
        public static bool totalProgressIndefinite(this eJobState state)
        {
            return testBitmap(state, c_totalProgressIndefinite);
        }
        //
        static bool testBitmap(eJobState state, byte bitmap)
        {
            // A state value of 8 or more makes the shift exceed a byte, and the checked cast
            // throws OverflowException.
            byte mask = checked((byte)(1 << (byte)state));
            return (bitmap & mask) != 0;
        }
        static Visibility visBitmap(eJobState state, byte bitmap)
        {
            return testBitmap(state, bitmap) ?
                Visibility.Visible : Visibility.Hidden;
        }
    }
}
