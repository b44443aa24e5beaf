/*
 * Shows pictures of the shapes for the student's ShapeLevel, taken from OutbackShapeSorterGame's
 * lists in InitializeGame, and speaks a shape's name when its picture is clicked. Quiz Me clears
 * the tallies and enters quiz mode. ModePlay then asks for a random shape until 10 are clicked
 * right, and a wrong click repeats the prompt. Each answer is also tallied per shape in
 * ProgressReport.ShapesCorrect or ShapesWrong. JudgePerformance speaks the result and saves
 * progress, but unlike the number review it changes no level. The shape name travels as the
 * PictureBox Tag from PlaceShape to the click handler, where it is compared with correctAnswer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WallabyWay.Common;

namespace WallabyWay.Games
{
    /// <summary>
    /// Review of the shapes of the student's shape level, from the lists Outback Shape Sort picks
    /// from: a click on a shape speaks its name, and Quiz Me asks for shapes until 10 are found.
    /// </summary>
    public class ShapeReview : Game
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
        private bool isQuizMode = false;

        // The shapes of the level, read when the game is entered.
        private string[] _shapes;

        // The correct answer right now
        private string correctAnswer = null;

        public ShapeReview(GameEngine engine, MainForm device)
            : base(engine, device)
        {

        }

        public override string GetGameKey()
        {
            return "SHAPEREVIEW";
        }

        public override string GetGameName()
        {
            return "Shape Review";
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
            _correct = 0;
            _wrong = 0;
            isQuizMode = true;

            ModePlay();
        }

        private void ModePlay()
        {
            // Only right clicks count toward the 10, so wrong ones lengthen the quiz without
            // ending it.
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
            // The index runs from 0 to Length - 1, and a shape may be asked again straight away.
            correctAnswer = _shapes[_rnd.Next(_shapes.Length)];
            SpeechUtil.GetInstance().Say("Click on the " + correctAnswer);
        }

        private void JudgePerformance()
        {
            if (_wrong == 0)
            {
                SpeechUtil.GetInstance().Say("Perfect! You got them all correct!");
            }
            else
            {
                SpeechUtil.GetInstance().Say("You only got " + _wrong + " number wrong. Try better next time.");
            }
            // Saving here writes out the per-shape tallies gathered during the quiz.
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
            quizButton.SetHint("Quiz me on these shapes");
            quizButton.Click += new EventHandler(quizButton_Click);

            // Rows of six pictures.
            for (int i = 0; i < _shapes.Length; i++)
            {
                // The column is i % 6 and the row is i / 6, at 120 pixel spacing, so the eighth
                // shape (i = 7) lands at x 160, y 200. This reads _shapes, so InitializeGame must
                // have run before LoadHUD.
                PlaceShape(_shapes[i], 40 + (i % 6) * 120, 80 + (i / 6) * 120);
            }

            rightButton = hud.AddButtonLarge(buttonIdx++, "0", 600, 25, 75, 25);
            wrongButton = hud.AddButtonLarge(buttonIdx++, "0", 675, 25, 75, 25);
            rightButton.IsVisible = false;
            wrongButton.IsVisible = false;
            rightText = hud.AddStatic(11, "Correct", 600, 10, 75, 10);
            wrongText = hud.AddStatic(12, "Incorrect", 675, 10, 75, 10);
            hud.GetStaticText(11).IsVisible = false;
            hud.GetStaticText(12).IsVisible = false;
        }

        private void PlaceShape(string shape, int x, int y)
        {
            PictureBox pictureBox = new PictureBox();
            // The path is relative to the working folder, and Image.FromFile throws if the file is
            // missing, so every name in the lists needs a matching picture.
            pictureBox.Image = Image.FromFile("sprites/shapes/" + shape + "-1.bmp");
            pictureBox.Width = 80;
            pictureBox.Height = 80;
            pictureBox.Top = y;
            pictureBox.Left = x;
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            // The click handler reads the shape name back from Tag, so this string must match the
            // names used for correctAnswer.
            pictureBox.Tag = shape;
            pictureBox.Click += new EventHandler(pictureBox_Click);
            // The pictures go straight onto the main window rather than through the HUD, so they
            // use no buttonIdx.
            _engine.GetMainWindow().Controls.Add(pictureBox);
        }

        private void doneButton_Click(object sender, System.EventArgs e)
        {
            GetGameEngine().EndGame();
        }

        /// <summary>
        /// Level 1 and 2 have their own lists; level 3 and above use the largest.
        /// </summary>
        public override void InitializeGame()
        {
            int level = ProgressReport.GetInstance().ShapeLevel;
            // Any other level, including 0 or below, falls to the else branch and gets _shapes3.
            if (level == 1)
                _shapes = OutbackShapeSorterGame._shapes1;
            else if (level == 2)
                _shapes = OutbackShapeSorterGame._shapes2;
            else
                _shapes = OutbackShapeSorterGame._shapes3;
        }

        public override void StartGame()
        {
            isQuizMode = false;
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            string shape = (string)((PictureBox)sender).Tag;

            if (!isQuizMode)
            {
                SpeechUtil.GetInstance().Say(shape);
            }
            else
            {
                // string.Equals makes an exact, case-sensitive comparison with the asked name.
                if (shape.Equals(correctAnswer))
                {
                    SpeechUtil.GetInstance().Say("Correct!");
                    _correct++;
                    // The key is the clicked shape, which here equals the asked one.
                    HashUtil.IncHashValue(ProgressReport.GetInstance().ShapesCorrect, shape, 1);
                    ModePlay();
                }
                else
                {
                    SpeechUtil.GetInstance().Say("Try Again.");
                    SpeechUtil.GetInstance().Say("Click on the " + correctAnswer);
                    _wrong++;
                    // Logged against the shape that was asked, as the sight word review does.
                    HashUtil.IncHashValue(ProgressReport.GetInstance().ShapesWrong, correctAnswer, 1);
                }
                rightButton.SetText("" + _correct);
                wrongButton.SetText("" + _wrong);
            }
        }
    }
}
