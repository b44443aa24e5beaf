using SpeechLib;

namespace WallabyWay.Common
{
    /// <summary>
    /// The one voice of the program.
    /// </summary>
    public class SpeechUtil
    {
        private static SpeechUtil _instance = null;

        private SpVoice _voice = new SpVoice();

        public static SpeechUtil GetInstance()
        {
            if (_instance == null)
                _instance = new SpeechUtil();
            return _instance;
        }

        /// <summary>
        /// Returns at once; the text is queued behind what is being said.
        /// </summary>
        public void Say(string text)
        {
            _voice.Speak(text, SpeechVoiceSpeakFlags.SVSFlagsAsync);
        }

        /// <summary>
        /// Drops what is queued or being said, then speaks and returns when done.
        /// </summary>
        public void SayPurge(string text)
        {
            _voice.Speak(text, SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
        }

        public void SayIfNotSpeaking(string text)
        {
            if (IsDone())
                Say(text);
        }

        public bool IsDone()
        {
            return _voice.WaitUntilDone(0);
        }
    }
}
