using System;
using System.Collections;
using System.IO;

//
// WordList.cs
//
// Read in a comma separated file for two columns
// - normal word
// - sounded out word.
//
// Supports selecting a primary word and a decoy
// word.  All words are case-sensitive.
//
// The experiment is to create a word list API that can be used 
// by all the applications that need word list.
//

namespace WallabyWay.Common
{
    public class WordList
    {
        // Container objects
        private ArrayList _words;
        private ArrayList _wordsVoice;
        private Random _rnd;

        // The max number of words from which to select.
        // if the number of words is -1, all of the words
        // from 0 - (_words.Count) are used.
        private int _numWordsLimit = -1;
        
        
        /// <summary>
        /// Reads every line at once; a line without a comma throws on words[1], which is caught and
        /// logged so that line is skipped.
        /// </summary>
        public WordList(string path)
        {
            _rnd = new Random(Environment.TickCount);
            _words = new ArrayList();
            _wordsVoice = new ArrayList();

            string[] lines = File.ReadAllLines(path);
            char[] splitchar = { ',' };
            foreach (string line in lines)
            {
                try
                {
                    string[] words = line.Split(splitchar);
                    // Trimmed so "the, thuh" yields "the" and "thuh".
                    string currentWord = words[0].Trim();
                    string currentWordVoice = words[1].Trim();                   
                    _words.Add( currentWord );
                    _wordsVoice.Add( currentWordVoice );
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);                    
                }
            }                                    
        }

        /// <summary>
        /// Caps the limit at the number of words read; a negative value means all words are used.
        /// </summary>
        public void SetNumWords( int numWords )
        {
            _numWordsLimit = numWords;
            if ( numWords > _words.Count )
                _numWordsLimit = _words.Count;
        }

        /// <summary>
        /// Picks two distinct words and randomly makes one the answer; needs a limit of at least 2,
        /// or the retry loop never ends.
        /// </summary>
        public void GetWords(out string word1, out string word2, out string realWord, out string realwordVoice)
        {
            int limit = _numWordsLimit < 0 ? _words.Count : _numWordsLimit;
            int x, y;
            x = _rnd.Next( 0, limit );
            y = _rnd.Next( 0, limit );
            while (y == x)
            {
                y = _rnd.Next(0, limit);
            }

            word1 = (string)_words[x];
            word2 = (string)_words[y];

            // Next(0, 2) returns 0 or 1, giving an even chance for either word.
            int tmpRand = _rnd.Next( 0, 2 );
            realWord = tmpRand == 0 ? word1 : word2;
            realwordVoice = tmpRand == 0 ? (string)_wordsVoice[x] : (string)_wordsVoice[y];
        }

        /// <summary>
        /// With a limit of 0, Random.Next(0, 0) returns 0 and the index then fails on an empty
        /// list.
        /// </summary>
        public void GetWord(out string word, out string wordVoice)
        {
            int limit = _numWordsLimit < 0 ? _words.Count : _numWordsLimit;
            int x;
            x = _rnd.Next(0, limit);            
            word = (string)_words[x];
            wordVoice = (string)_wordsVoice[x];
        }

        /// <summary>
        /// Returns the internal list, not a copy.
        /// </summary>
        public ArrayList GetWords()
        {
            return _words;
        }


        /// <summary>
        /// Returns the first match's voiced form, or an empty string for an unknown word; the match
        /// is case-sensitive.
        /// </summary>
        public string GetVoiceWord(string word)
        {
            int index = _words.IndexOf(word);
            if ( index < 0 )
                return "";
            else
                return (string)_wordsVoice[index];
        }
    }
}
