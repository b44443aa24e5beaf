/*
 * Shows a grid of sight word buttons drawn from a word file and limited by the progress report's
 * word count; outside a quiz, clicking a word speaks its voice form. Quiz Me starts a round that
 * asks for random words until ten correct answers are given, counting wrong clicks along the way
 * and logging each result per word in the progress report. At the end a perfect round moves the
 * learner toward the next word level, and progress is saved. The engine's call order matters here:
 * InitializeGame loads the word file before LoadHUD builds buttons from it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Media;
using WallabyWay.Common;

namespace WallabyWay.Games
{   
    public class SightWordReviewGame : Game
    {
        // word list from the stop list file.
        private WordList wordList;

        // ui objects
        private ButtonLarge doneButton;
        private ButtonLarge quizButton;
        private ButtonLarge rightButton;
        private ButtonLarge wrongButton;
        private StaticText rightText;
        private StaticText wrongText;

        private int _correct;
        private int _wrong;
        /// <summary>
        /// True between a Quiz Me click and the tenth correct answer; decides whether word clicks
        /// are spoken or graded.
        /// </summary>
        private bool isQuizMode = false;

        // The correct answer right now
        private string correctAnswer = null;

        // What to say for the correct answer
        private string correctAnswerVoice = "";
        
        public SightWordReviewGame(GameEngine engine, MainForm device)
            : base(engine, device)
        {

        }
        
        public override string GetGameKey()
        {            
            return "SIGHTWORDREVIEW";
        }                

        public override string GetGameName()
        {
            return "Sight Word Review";
        }                

        public override void LoadTextures()
        {
            
        }

        public override void LoadSprites()
        {            
            
        }

        private void quizButton_Click(object sender, System.EventArgs e)
        {
            // Each Quiz Me click starts a fresh round: the counters reset and the score display
            // appears.
            rightButton.IsVisible = true;
            wrongButton.IsVisible = true;
            rightText.IsVisible = true;
            wrongText.IsVisible = true;
            _correct = 0;
            _wrong = 0;
            isQuizMode = true;
            
            ModePlay();            
        }
        
        private void ModePlay()
        {
            // Only correct answers advance the round, so it ends after exactly ten, however many
            // wrong clicks came between.
            if (_correct < 10 )
            {
                // Next question is:
                AskNextQuestion();              
            }
            else
            {
                SpeechUtil.GetInstance().Say("Congratulations.  The Quiz is complete.");
                isQuizMode = false;
                JudgePerformance();
            }            
        }

        private void AskNextQuestion()
        {
            // Each question is drawn independently at random, so a word can be asked more than
            // once in a round.
            wordList.GetWord(out correctAnswer, out correctAnswerVoice);
            SpeechUtil.GetInstance().Say("Click on the word " + correctAnswerVoice);
        }

        private void JudgePerformance()
        {
            if (_wrong == 0)
            {
                SpeechUtil.GetInstance().Say("Perfect! You got them all correct!");
                ProgressReport.GetInstance().NumPerfectSightwordQuiz += 1;
                // Integer division: with 20 words the threshold is 4, so the fifth perfect quiz at
                // that level moves the learner on.
                int num5PerfectRun = ProgressReport.GetInstance().NumSightwords / 5;
                if (ProgressReport.GetInstance().NumPerfectSightwordQuiz > num5PerfectRun)
                {
                    SpeechUtil.GetInstance().Say("Congratulations! You've mastered this level. Moving onto next level.");
                    // Adds ten words while the count is under 50, and the perfect count resets
                    // either way. The new count applies only when the game is entered again, since
                    // the buttons and the word limit are set in LoadHUD and StartGame.
                    if (ProgressReport.GetInstance().NumSightwords < 50 )
                        ProgressReport.GetInstance().NumSightwords += 10;                    
                    ProgressReport.GetInstance().NumPerfectSightwordQuiz = 0;
                }
            }
            else
            {
                SpeechUtil.GetInstance().Say("You only got " + _wrong + " number wrong. Try better next time.");
            }
            // Progress is saved after every completed quiz, perfect or not.
            ProgressReport.GetInstance().SaveProgress();
        }
                
        public override void ProcessKeyEvent(System.Windows.Forms.KeyEventArgs e)
        {
        }
                
        public override void FrameMove(float elapsedTime)
        {
            
        }

        public override void LoadHUD(MainForm hud)
        {                                 
            int buttonIdx = 1;            
         
            doneButton = hud.AddButtonLarge(buttonIdx++, "Done", 575, 500, 170, 50);
            doneButton.SetHint();
            doneButton.Click += new EventHandler(doneButton_Click);

            quizButton = hud.AddButtonLarge(buttonIdx++, "Quiz Me", 50, 500, 170, 50);
            quizButton.SetHint("Quiz me on these words");
            quizButton.Click += new EventHandler(quizButton_Click);

            // Word buttons take the indices after the two fixed buttons, and the score buttons
            // follow them.
            LoadWordButtons(hud, ref buttonIdx);

            rightButton = hud.AddButtonLarge(buttonIdx++, "0", 600, 25, 75, 25);
            wrongButton = hud.AddButtonLarge(buttonIdx++, "0", 675, 25, 75, 25);
            rightButton.IsVisible = false;
            wrongButton.IsVisible = false;
            // The two captions use fixed indices 11 and 12 rather than the running buttonIdx.
            rightText = hud.AddStatic(11, "Correct", 600, 10, 75, 10);
            wrongText = hud.AddStatic(12, "Incorrect", 675, 10, 75, 10);
            hud.GetStaticText(11).IsVisible = false;
            hud.GetStaticText(12).IsVisible = false;
        }

        private void doneButton_Click(object sender, System.EventArgs e)
        {
            GetGameEngine().EndGame();
        }
        
        public override void InitializeGame()
        {            
            wordList = new WordList( "resources/stopwords5.txt" );
        }

        public override void StartGame()
        {            
            // SetNumWords caps the count at the list size, so questions come only from the first
            // words, the ones that have buttons.
            wordList.SetNumWords( ProgressReport.GetInstance().NumSightwords );
        }
                
        private void LoadWordButtons(MainForm hud, ref int buttonIdx )
        {
            ArrayList words = wordList.GetWords();

            int hPos = 10;
            int vPos = 40;
            int numNew = 0;

            foreach (string word in words)
            {
                numNew++;
                
                // numNew is counted before the check, so exactly the first NumSightwords words get
                // buttons, or all of them if the file is shorter.
                if ( numNew > ProgressReport.GetInstance().NumSightwords )
                {
                    break;
                }

                ButtonLarge b = hud.AddButtonLarge( buttonIdx++, word, hPos, vPos, 90, 30 );
                b.Click += new System.EventHandler(wordButton_Click);                
                vPos += 35;
                // From y = 40 in steps of 35, the last button in a column sits at 460, so each
                // column holds 13 buttons and columns sit 96 pixels apart.
                if ( vPos > 460 )
                {
                    hPos += 96;
                    vPos = 40;
                }
            }            
        }

        private void wordButton_Click(object sender, System.EventArgs e)
        {
            ButtonLarge b = (ButtonLarge)sender;
            string word = b.GetTextCopy();
            // The voice form is looked up by the button's text; a word not in the list gives an
            // empty string.
            string wordVoice = wordList.GetVoiceWord(word);

            if (!isQuizMode)
            {
                SpeechUtil.GetInstance().Say(wordVoice);
            }
            else if (isQuizMode && correctAnswer != null )
            {
                if (correctAnswer.Equals(word))
                {
                    SpeechUtil.GetInstance().Say("Correct!");
                    _correct++;
                    HashUtil.IncHashValue(ProgressReport.GetInstance().SightwordsCorrect, correctAnswer, 1);
                    // ModePlay either asks the next word or, at ten correct, ends the quiz; the
                    // score buttons below update after it returns, so they show the final tally.
                    ModePlay();
                }
                else
                {
                    SpeechUtil.GetInstance().Say("Try Again.");
                    SpeechUtil.GetInstance().Say("Click on the word " + correctAnswerVoice);
                    // A wrong click repeats the same question and is logged against the word that
                    // was asked, not the one clicked.
                    _wrong++;
                    HashUtil.IncHashValue(ProgressReport.GetInstance().SightwordsWrong, correctAnswer, 1);
                }
                rightButton.SetText("" + _correct);
                wrongButton.SetText("" + _wrong);
            }            
        }
    }
}
