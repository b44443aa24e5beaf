/*
 * Runs a sight-word race: the game speaks one word, shows two words on buttons, and the player
 * picks one with A, L or a click while three rival kangaroo sprites move along the track by
 * themselves. Three modes share the _playMode and _endMode flags. ModeStart shows the Start Race
 * button, startButton_Click loads the first pair and calls ModePlay, and GameOver calls ModeAward
 * once someone finishes. Each correct answer moves the player sprite right by a fixed step, and
 * FrameMove refreshes the score display and checks the finish line every frame until award mode is
 * set. Per-word right and wrong counts and the final words per minute are written to the shared
 * ProgressReport.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WallabyWay.Common;


namespace WallabyWay.Games
{
	public class SightWordSprintGame : Game
	{
		/// <summary>
		/// Set when a race begins in ModePlay; UpdateStats measures elapsed minutes from it.
		/// </summary>
		private DateTime _startTime;

		private ButtonLarge word1Button;
		private ButtonLarge word2Button;
		private ButtonLarge sayAgainButton;
		private ButtonLarge startButton;
		private ButtonLarge helpButton;
		private StaticText word1Label;
		private StaticText word2Label;
		private StaticText sayAgainLabel;
		private WordList wordList;
		private string word1;
		private string word2;
		/// <summary>
		/// realword is compared with the chosen button's word and keys the progress tables, while
		/// realwordVoice is what SayWord passes to speech; both come from the same
		/// WordList.GetWords call as word1 and word2.
		/// </summary>
		private string realword;
		private string realwordVoice;
		private ButtonLarge rightButton;
		private ButtonLarge wrongButton;
		private ButtonLarge wpmButton;
		private ButtonLarge doneButton;

		/// <summary>
		/// Only X changes, by 20 per correct answer starting from 60. With the line at 730 the
		/// player needs 34 correct answers: 60+33*20 = 720 is not past it, but 60+34*20 = 740 is.
		/// </summary>
		private int _kanga1X = 60;
		private int _kanga1Y = 300;

		private int _wpm = 0;

		/// <summary>
		/// _endMode stops FrameMove's stats and finish checks after a race ends, and _playMode
		/// gates the A and L keys. ModeStart clears both flags, ModePlay sets only _playMode, and
		/// ModeAward sets only _endMode.
		/// </summary>
		private bool _endMode = false;
		private bool _playMode = false;

		/// <summary>
		/// A racer has finished only once its X is strictly greater than this value.
		/// </summary>
		private int END_X_POSITION = 730;

		/// <summary>
		/// Each flag turns false when that rival crosses END_X_POSITION and stays false until
		/// ModePlay; GameOver counts the false ones to rank the player.
		/// </summary>
		private bool _redMoving = true;
		private bool _blueMoving = true;
		private bool _yellowMoving = true;

		/// <summary>
		/// Tallies for the current race, reset by ModePlay and shown on rightButton and
		/// wrongButton.
		/// </summary>
		private int _correct = 0;
		private int _wrong = 0;

		

		public SightWordSprintGame(GameEngine engine, MainForm device) : base (engine, device)
		{
		}

		public override string GetGameKey()
		{
			return "SIGHTWORDSPRINT";
		}

		public override string GetGameName()
		{
			return "Sight Word Sprint";
		}	

		public override void LoadTextures()
		{
			AddTexture("kanga64", @"sprites/kanga64.bmp", 64,64);
			AddTexture("kanga48", @"sprites/kanga48.bmp", 48,48);
			AddTexture("kanga48red", @"sprites/kanga48red.bmp", 48,48);
			AddTexture("kanga48blue", @"sprites/kanga48blue.bmp", 48,48);
			AddTexture("kanga48yellow", @"sprites/kanga48yellow.bmp", 48,48);
			AddTexture("sightwordsprinttrack", @"sprites/sightwordsprinttrack.jpg", 746,227);

			AddTexture("trophyww", @"sprites/trophyww.bmp", 195,190);
			AddTexture("trophywwgold", @"sprites/trophywwgold.bmp", 195,190);
			AddTexture("trophywwsilver", @"sprites/trophywwsilver.bmp", 195,190);
			AddTexture("trophywwbronze", @"sprites/trophywwbronze.bmp", 195,190);
		}


		public override void LoadSprites()
		{
			// Sprites are looked up later by these exact keys in _sprites, so a renamed key must
			// also change at every place it is cast to MOBSprite.
			AddMOBSprite("1track", "sightwordsprinttrack", 746,227);
			((MOBSprite)_sprites["1track"]).SetPosition(25, 140);

			AddMOBSprite("2kanga1", "kanga64", 64,64);

			AddMOBSprite("2kangaRed", "kanga48red", 48,48);

			AddMOBSprite("2kangaBlue", "kanga48blue", 48,48);

			AddMOBSprite("2kangaYellow", "kanga48yellow", 48,48);

			AddMOBSprite("3trophyww", "trophyww", 195,190);
			((MOBSprite)_sprites["3trophyww"]).SetPosition(30, 50);
			AddMOBSprite("3trophywwsilver", "trophywwsilver", 195,190);
			((MOBSprite)_sprites["3trophywwsilver"]).SetPosition(30, 50);
			AddMOBSprite("3trophywwgold", "trophywwgold", 195,190);
			((MOBSprite)_sprites["3trophywwgold"]).SetPosition(30, 50);
			AddMOBSprite("3trophywwbronze", "trophywwbronze", 195,190);
			((MOBSprite)_sprites["3trophywwbronze"]).SetPosition(30, 50);
		}

		/// <summary>
		/// A stands for the left word button and L for the right one; Space repeats the spoken word
		/// in any mode.
		/// </summary>
		public override void ProcessKeyEvent(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.A:
					// The answer keys count only during a race.
					if (_playMode)
						word1Button_Click(this, EventArgs.Empty);
					break;

				case Keys.L:
					if (_playMode)
						word2Button_Click(this, EventArgs.Empty);
					break;

				case Keys.Space:
					sayAgainButton_Click(this, EventArgs.Empty);
					break;
			}
		}

		/// <summary>
		/// UpdateStats runs before CheckForEnd, so the _wpm that GameOver saves includes the latest
		/// answer. Once ModeAward sets _endMode, neither method runs, so GameOver is reached at
		/// most once per race.
		/// </summary>
		public override void FrameMove(float elapsedTime)
		{
			if (!_endMode)
			{
				UpdateStats();

				CheckForEnd();
			}
		}


		private void CheckForEnd()
		{
			// Once the player is past the line, GameOver has run and the rivals are not checked in
			// the same frame, so it cannot run a second time.
			if (_kanga1X > END_X_POSITION)
			{
				GameOver();
				return;
			}
			
			// This class never moves the rivals itself; it only sets their speeds in ModePlay and
			// reads their positions back here.
			Point pRed = ((MOBSprite)_sprites["2kangaRed"]).GetPosition();
			Point pBlue = ((MOBSprite)_sprites["2kangaBlue"]).GetPosition();
			Point pYellow = ((MOBSprite)_sprites["2kangaYellow"]).GetPosition();

			// A rival past the line is stopped and marked finished.
			if (pRed.X > END_X_POSITION)
			{
				((MOBSprite)_sprites["2kangaRed"]).SetSpeed(0);
				_redMoving = false;
			}
			if (pBlue.X > END_X_POSITION)
			{
				((MOBSprite)_sprites["2kangaBlue"]).SetSpeed(0);
				_blueMoving = false;
			}
			if (pYellow.X > END_X_POSITION)
			{
				((MOBSprite)_sprites["2kangaYellow"]).SetSpeed(0);
				_yellowMoving = false;
			}
			// If all three rivals cross before the player, the race still ends, and GameOver ranks
			// the player fourth.
			if (!_redMoving && !_blueMoving && !_yellowMoving)
			{
				GameOver();
			}
			
		}

		/// <summary>
		/// ModeAward runs first so _endMode is set before anything else. Example: if red and yellow
		/// have already stopped when the player crosses, place is 3 and the bronze trophy is shown;
		/// if all three rivals have stopped, place is 4 and only the spoken message is given.
		/// </summary>
		private void GameOver()
		{
			// save WPM to progress report
			ModeAward();
			ProgressReport.GetInstance().SightwordsWPM = _wpm;
			ProgressReport.GetInstance().SaveProgress();

			// place is one more than the number of racers already finished
			int place = 1;
			// A rival that crossed in the same frame as the player is not yet marked, because
			// CheckForEnd returns before the rival checks, so the player ranks ahead of it.
			if (!_redMoving)
				place++;
			if (!_blueMoving)
				place++;
			if (!_yellowMoving)
				place++;

			if (place == 1)
			{
				SpeechUtil.GetInstance().Say("You Win! First place! Great Job!");
				ShowFirstPlace();
			}
			else if (place == 2)
			{
				SpeechUtil.GetInstance().Say("Second place! Good Job!");
				ShowSecondPlace();
			}
			else if (place == 3)
			{
				SpeechUtil.GetInstance().Say("Third place! Nice finish!");
				ShowThirdPlace();
			}
			else
			{
				SpeechUtil.GetInstance().Say("You finished! Try to win a trophy next time!");
				ShowFinish();
			}

			
		}

		/// <summary>
		/// Each Show method moves one trophy sprite from its off-screen spot to (50, 50); ModeStart
		/// and ModePlay move them back out.
		/// </summary>
		private void ShowFirstPlace()
		{
			((MOBSprite)_sprites["3trophywwgold"]).SetPosition(50, 50);
		}
		private void ShowSecondPlace()
		{
			((MOBSprite)_sprites["3trophywwsilver"]).SetPosition(50, 50);
		}
		private void ShowThirdPlace()
		{
			((MOBSprite)_sprites["3trophywwbronze"]).SetPosition(50, 50);
		}
		private void ShowFinish()
		{
		}

		/// <summary>
		/// Words per minute is correct answers divided by elapsed minutes, rounded: 12 correct
		/// after 1.5 minutes gives 8. Results outside 0 to 200 are shown as 0. This covers the
		/// first moments of a race, when elapsed time is tiny: 2 correct after 0.005 minutes would
		/// give 400.
		/// </summary>
		private void UpdateStats()
		{
			rightButton.SetText(""+_correct);
			wrongButton.SetText(""+_wrong);
			double elapsedMin = DateTime.Now.Subtract(_startTime).TotalMinutes;

			int perfmin = (int)Math.Round(_correct/(float)elapsedMin);
			if (perfmin<0 || perfmin>200) perfmin = 0;
			_wpm = perfmin;

			wpmButton.SetText(perfmin+" wpm");
		}

		public override void LoadHUD(MainForm hud)
		{
			int id = 1;
			word1Label = hud.AddStatic(id++, "Press 'A'", 125, 380, 100, 25);
			word2Label = hud.AddStatic(id++, "Press 'L'", 550, 380, 100, 25);
			sayAgainLabel = hud.AddStatic(id++, "Press 'Space'", 350, 550, 100, 25);


			word1Button = hud.AddButtonLarge(id++, "Word 1", 125, 400, 250, 80);
			word2Button = hud.AddButtonLarge(id++, "Word 2", 425, 400, 250, 80);
			sayAgainButton = hud.AddButtonLarge(id++, "Say Again", 275, 500, 250, 40);

			startButton = hud.AddButtonLarge(id++, "Start Race", 275, 180, 300, 120);
			startButton.SetHint();
			helpButton = hud.AddButtonLarge(id++, "How to Play", 575, 420, 170, 50);
			helpButton.SetHint();
			helpButton.Click += new EventHandler(helpButton_Click);

			// These three buttons display the score, and clicking one speaks its current text.
			rightButton = hud.AddButtonLarge(id++, "", 600, 25, 75,25);
			rightButton.Click += new EventHandler(rightButton_Click);
			wrongButton = hud.AddButtonLarge(id++, "", 675, 25, 75,25);
			wrongButton.Click += new EventHandler(wrongButton_Click);
			wpmButton = hud.AddButtonLarge(id++, "", 600, 50, 150, 25);
			wpmButton.Click += new EventHandler(wpmButton_Click);
			doneButton = hud.AddButtonLarge(id++, "Done", 575, 490, 170, 50);
			doneButton.SetHint();

			hud.AddStatic(11, "Correct", 600, 10, 75, 10);
			hud.AddStatic(12, "Incorrect", 675, 10, 75, 10);

			// ModeStart reads wordList, which InitializeGame creates, so this step relies on
			// InitializeGame having run first.
			ModeStart();

			startButton.Click += new EventHandler(startButton_Click);
			sayAgainButton.Click += new EventHandler(sayAgainButton_Click);
			word1Button.Click += new EventHandler(word1Button_Click);
			word2Button.Click += new EventHandler(word2Button_Click);
			doneButton.Click += new EventHandler(doneButton_Click);
		}

		private void wpmButton_Click(object sender, EventArgs e)
		{
			SpeechUtil.GetInstance().Say(wpmButton.GetTextCopy()+" words per minute");
		}

		private void wrongButton_Click(object sender, EventArgs e)
		{
			SpeechUtil.GetInstance().Say(wrongButton.GetTextCopy()+" incorrect");
		}

		private void rightButton_Click(object sender, EventArgs e)
		{
			SpeechUtil.GetInstance().Say(rightButton.GetTextCopy()+" correct");
		}

		/// <summary>
		/// Ends this game through the engine; results were already saved by each answer and by
		/// GameOver.
		/// </summary>
		private void doneButton_Click(object sender, EventArgs e)
		{
			GetGameEngine().EndGame();
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			string help = "Help Joey win the race!  I will say a word. Press A if you think it is the word on the left.  Press L if you think it is the word on the right. Press Start Race to begin.";
			SpeechUtil.GetInstance().Say(help);
		}

		/// <summary>
		/// Same steps as word1Button_Click, but it checks the right-hand word.
		/// </summary>
		private void word2Button_Click(object sender, EventArgs e)
		{
			bool done = SpeechUtil.GetInstance().IsDone();
			if (!done)
				return;

			if (word2.Equals(realword))
			{
				_correct++;
				Yes();
			}
			else
			{
				_wrong++;
				No();
			}
			LoadWords();		
		}

		/// <summary>
		/// Input is ignored while speech is still playing, so an answer cannot be given before the
		/// word has been heard. After scoring, LoadWords picks the next pair and speaks it, which
		/// again blocks input until that word has been spoken.
		/// </summary>
		private void word1Button_Click(object sender, EventArgs e)
		{
			bool done = SpeechUtil.GetInstance().IsDone();
			if (!done)
				return;

			if (word1.Equals(realword))
			{
				_correct++;
				Yes();
			}
			else
			{
				_wrong++;
				No();
			}
			LoadWords();		
		}

		/// <summary>
		/// Progress is saved after every answer, so the counts are kept even if the game is left
		/// mid-race.
		/// </summary>
		private void Yes()
		{
			_kanga1X += 20;
			((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);
			HashUtil.IncHashValue(ProgressReport.GetInstance().SightwordsCorrect, realword, 1);
			ProgressReport.GetInstance().SaveProgress();
		}

		private void No()
		{
			HashUtil.IncHashValue(ProgressReport.GetInstance().SightwordsWrong, realword, 1);
			ProgressReport.GetInstance().SaveProgress();
		}
		

		private void sayAgainButton_Click(object sender, EventArgs e)
		{
			SayWord();
		}

		/// <summary>
		/// LoadWords runs before ModePlay, so the first word is already being spoken as the timer
		/// starts. ModePlay also serves a rematch from the award screen, since it resets counters,
		/// positions and flags.
		/// </summary>
		private void startButton_Click(object sender, EventArgs e)
		{
			LoadWords();
			ModePlay();

		}
		private void LoadWords()
		{
			wordList.GetWords(out word1, out word2, out realword, out realwordVoice);

			word1Button.SetText(word1);
			word2Button.SetText(word2);
			SayWord();
		}

		private void SayWord()
		{
			SpeechUtil.GetInstance().Say(realwordVoice);
		}

		/// <summary>
		/// Creates the word list from its file and resets race state; ModePlay repeats the resets
		/// for every later race.
		/// </summary>
		override public void InitializeGame()
		{
			wordList = new WordList("resources/stopwords5.txt");
			_correct = 0;
			_wrong = 0;
			_kanga1X = 60;
			_redMoving = true;
			_blueMoving = true;
			_yellowMoving = true;
		}

		override public void StartGame()
		{
		}


		/// <summary>
		/// Controls are hidden by moving them to (-1000, -1000) rather than being removed, so the
		/// same instances and click handlers are reused in every mode.
		/// </summary>
		private void ModeStart()
		{
			// The number of words in play comes from the saved progress record.
			wordList.SetNumWords(ProgressReport.GetInstance().NumSightwords);
			startButton.SetLocation(275, 175);
			word1Button.SetLocation(-1000, -1000);
			word2Button.SetLocation(-1000, -1000);
			sayAgainButton.SetLocation(-1000, -1000);
			word1Label.SetLocation(-1000, -1000);
			word2Label.SetLocation(-1000, -1000);
			sayAgainLabel.SetLocation(-1000, -1000);
			((MOBSprite)_sprites["2kanga1"]).SetPosition(-1000,-1000);

			((MOBSprite)_sprites["3trophyww"]).SetPosition(-1000,-1000);
			((MOBSprite)_sprites["3trophywwgold"]).SetPosition(-1000,-1000);
			((MOBSprite)_sprites["3trophywwsilver"]).SetPosition(-1000,-1000);
			((MOBSprite)_sprites["3trophywwbronze"]).SetPosition(-1000,-1000);

			_endMode = false;
			_playMode = false;
		}


		private void ModePlay()
		{
			_correct = 0;
			_wrong = 0;
			_kanga1X = 60;
			_redMoving = true;
			_blueMoving = true;
			_yellowMoving = true;
			((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);
			((MOBSprite)_sprites["2kangaRed"]).SetPosition(60, 140);
			((MOBSprite)_sprites["2kangaRed"]).SetColor(Color.Red);
			((MOBSprite)_sprites["2kangaBlue"]).SetPosition(60, 190);
			((MOBSprite)_sprites["2kangaBlue"]).SetColor(Color.Blue);
			((MOBSprite)_sprites["2kangaYellow"]).SetPosition(60, 240);
			((MOBSprite)_sprites["2kangaYellow"]).SetColor(Color.Yellow);
			
			word1Button.SetLocation(125, 400);
			word2Button.SetLocation(425, 400);
			sayAgainButton.SetLocation(275, 500);
			word1Label.SetLocation(125, 370);
			word2Label.SetLocation(570, 370);
			sayAgainLabel.SetLocation(350, 550);
			startButton.SetLocation(-1000, -1000);
			helpButton.SetLocation(-1000, -1000);
			doneButton.SetLocation(575, 510);
			// The race clock starts only after the controls are placed, just before the rivals get
			// their speeds.
			_startTime = DateTime.Now;

			((MOBSprite)_sprites["3trophyww"]).SetPosition(-1000,-1000);
			((MOBSprite)_sprites["3trophywwgold"]).SetPosition(-1000,-1000);
			((MOBSprite)_sprites["3trophywwsilver"]).SetPosition(-1000,-1000);
			((MOBSprite)_sprites["3trophywwbronze"]).SetPosition(-1000,-1000);

			((MOBSprite)_sprites["2kangaRed"]).SetSpeed(0.07F);
			((MOBSprite)_sprites["2kangaBlue"]).SetSpeed(0.15F);
			((MOBSprite)_sprites["2kangaYellow"]).SetSpeed(0.1F);
			// The rival speeds differ, with blue fastest and red slowest, so the player's place
			// depends on how many rivals cross before the player does.
			_endMode = false;
			_playMode = true;
		}


		/// <summary>
		/// Stops the rivals and shows Start Race again so a new race can begin; the word controls
		/// and the help button stay hidden.
		/// </summary>
		private void ModeAward()
		{
			startButton.SetLocation(275, 175);
			helpButton.SetLocation(-1000, -1000);
			word1Button.SetLocation(-1000, -1000);
			word2Button.SetLocation(-1000, -1000);
			sayAgainButton.SetLocation(-1000, -1000);
			word1Label.SetLocation(-1000, -1000);
			word2Label.SetLocation(-1000, -1000);
			sayAgainLabel.SetLocation(-1000, -1000);
			((MOBSprite)_sprites["2kangaRed"]).SetSpeed(0F);
			((MOBSprite)_sprites["2kangaBlue"]).SetSpeed(0F);
			((MOBSprite)_sprites["2kangaYellow"]).SetSpeed(0F);
			doneButton.SetLocation(575, 520);
			_endMode = true;
			_playMode = false;
		}


	}
}
