/*
 * Lets a student hear the numbers 1 to _maxNumber and then be quizzed on them. InitializeGame
 * copies _maxNumber from ProgressReport.MaxNumber, and LoadHUD turns it into one button per
 * number. Outside a quiz a number button only speaks its number. Quiz Me clears the tallies, sets
 * isQuizMode and calls ModePlay, which asks for a random number through AskNextQuestion. In quiz
 * mode each click is checked against correctAnswer: a right one is counted and moves on through
 * ModePlay, while a wrong one is counted and the prompt is repeated. At 10 right answers ModePlay
 * ends quiz mode, and JudgePerformance scores the quiz, may raise MaxNumber and saves progress.
 */
using System;
using System.Windows.Forms;
using WallabyWay.Common;

namespace WallabyWay.Games
{
    /// <summary>
    /// Review of the numbers 1 to ProgressReport.MaxNumber: a click speaks a number, and Quiz Me
    /// asks for numbers until 10 are found.
    /// </summary>
    public class NumberReview : Game
    {
        private Random _rnd = new Random(Environment.TickCount);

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
        /// False means number clicks only speak. StartGame and the end of every quiz also set it
        /// back to false.
        /// </summary>
        private bool isQuizMode = false;

        // The numbers shown and asked run from 1 to this, read when the game is entered.
        private int _maxNumber;

        // The correct answer right now
        private int correctAnswer = 0;

        public NumberReview(GameEngine engine, MainForm device)
            : base(engine, device)
        {

        }

        public override string GetGameKey()
        {
            return "NUMBERREVIEW";
        }

        public override string GetGameName()
        {
            return "Number Review";
        }

        public override void LoadTextures()
        {

        }

        public override void LoadSprites()
        {

        }

        private void quizButton_Click(object sender, System.EventArgs e)
        {
            rightButton.IsVisible = true;
            wrongButton.IsVisible = true;
            rightText.IsVisible = true;
            wrongText.IsVisible = true;
            // Clearing both tallies here means that pressing Quiz Me during a quiz starts it over
            // from zero.
            _correct = 0;
            _wrong = 0;
            isQuizMode = true;

            ModePlay();
        }

        private void ModePlay()
        {
            // Only right answers count toward the 10, so a quiz always ends after exactly 10
            // correct clicks, however many wrong ones came between.
            if (_correct < 10)
            {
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
            // Random.Next excludes its upper bound, so the +1 lets _maxNumber itself be asked:
            // with _maxNumber 10 the answer is 1 to 10. The same number may be asked twice in a
            // row.
            correctAnswer = _rnd.Next(1, _maxNumber + 1);
            SpeechUtil.GetInstance().Say("Click on the number " + correctAnswer);
        }

        /// <summary>
        /// More than MaxNumber / 5 perfect quizzes add 10 numbers while MaxNumber is under 100.
        /// </summary>
        private void JudgePerformance()
        {
            if (_wrong == 0)
            {
                SpeechUtil.GetInstance().Say("Perfect! You got them all correct!");
                ProgressReport.GetInstance().NumPerfectNumberQuiz += 1;
                // The count of perfect quizzes is reset only on a level change, never by an
                // imperfect quiz. With MaxNumber 10 the bar is 10 / 5 = 2, so the third perfect
                // quiz (count 3 > 2) levels up. With MaxNumber 100 it takes 21.
                int num5PerfectRun = ProgressReport.GetInstance().MaxNumber / 5;
                if (ProgressReport.GetInstance().NumPerfectNumberQuiz > num5PerfectRun)
                {
                    SpeechUtil.GetInstance().Say("Congratulations! You've mastered this level. Moving onto next level.");
                    // At 100 the level no longer grows, but the count is still reset below. A new
                    // MaxNumber reaches the buttons and questions only on the next entry to the
                    // game, because _maxNumber is copied in InitializeGame.
                    if (ProgressReport.GetInstance().MaxNumber < 100)
                        ProgressReport.GetInstance().MaxNumber += 10;
                    ProgressReport.GetInstance().NumPerfectNumberQuiz = 0;
                }
            }
            else
            {
                SpeechUtil.GetInstance().Say("You only got " + _wrong + " number wrong. Try better next time.");
            }
            // Progress is saved after every finished quiz, perfect or not, so the count of perfect
            // quizzes persists.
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
            // Control indexes are handed out in order, so the number buttons get theirs between
            // the Quiz Me button and the score buttons.
            int buttonIdx = 1;

            doneButton = hud.AddButtonLarge(buttonIdx++, "Done", 575, 500, 170, 50);
            doneButton.SetHint();
            doneButton.Click += new EventHandler(doneButton_Click);

            quizButton = hud.AddButtonLarge(buttonIdx++, "Quiz Me", 50, 500, 170, 50);
            quizButton.SetHint("Quiz me on these numbers");
            quizButton.Click += new EventHandler(quizButton_Click);

            // This depends on _maxNumber, so InitializeGame must have run before LoadHUD.
            LoadNumberButtons(hud, ref buttonIdx);

            // These buttons serve as score counters: their text is rewritten after each quiz
            // answer, and they stay hidden until Quiz Me is pressed.
            rightButton = hud.AddButtonLarge(buttonIdx++, "0", 600, 25, 75, 25);
            wrongButton = hud.AddButtonLarge(buttonIdx++, "0", 675, 25, 75, 25);
            rightButton.IsVisible = false;
            wrongButton.IsVisible = false;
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
            _maxNumber = ProgressReport.GetInstance().MaxNumber;
        }

        public override void StartGame()
        {
            isQuizMode = false;
        }

        private void LoadNumberButtons(MainForm hud, ref int buttonIdx)
        {
            int hPos = 10;
            int vPos = 40;

            for (int number = 1; number <= _maxNumber; number++)
            {
                ButtonLarge b = hud.AddButtonLarge(buttonIdx++, "" + number, hPos, vPos, 90, 30);
                b.Click += new System.EventHandler(numberButton_Click);
                // Rows step by 35 from 40. The button placed at 460 is the 13th; the next step
                // gives 495 and starts a new column 96 to the right, so 100 numbers fill 8
                // columns.
                vPos += 35;
                // Columns of 13, as the sight word buttons.
                if (vPos > 460)
                {
                    hPos += 96;
                    vPos = 40;
                }
            }
        }

        private void numberButton_Click(object sender, System.EventArgs e)
        {
            // Only number buttons are wired to this handler, so the label always parses as an int.
            int number = int.Parse(((ButtonLarge)sender).GetTextCopy());

            if (!isQuizMode)
            {
                SpeechUtil.GetInstance().Say("" + number);
            }
            else
            {
                if (number == correctAnswer)
                {
                    SpeechUtil.GetInstance().Say("Correct!");
                    _correct++;
                    // ModePlay runs before the score update below, so the finishing click still
                    // shows 10 right.
                    ModePlay();
                }
                else
                {
                    SpeechUtil.GetInstance().Say("Try Again.");
                    // A wrong click does not pick a new number; the same prompt is repeated until
                    // it is answered.
                    SpeechUtil.GetInstance().Say("Click on the number " + correctAnswer);
                    _wrong++;
                }
                rightButton.SetText("" + _correct);
                wrongButton.SetText("" + _wrong);
            }
        }
    }
}
