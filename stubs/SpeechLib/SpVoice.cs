// Stand-in for SpeechLib, the interop of Windows' SAPI speech, a device that is not rebuilt here.
// It holds only the members that WallabyWay.Common.SpeechUtil calls: each text it is given is
// written to standard output, one line each, and speaking is done at once, so nothing is ever
// queued or left to purge.
using System;

namespace SpeechLib
{
    [Flags]
    public enum SpeechVoiceSpeakFlags
    {
        SVSFlagsAsync = 1,
        SVSFPurgeBeforeSpeak = 2
    }

    public class SpVoice
    {
        public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
        {
            Console.WriteLine(Text);
            return 0;
        }

        /// <summary>
        /// True when nothing is being said, which is always.
        /// </summary>
        public bool WaitUntilDone(int msTimeout)
        {
            return true;
        }
    }
}
