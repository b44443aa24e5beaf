using System;
using System.Windows.Forms;
using System.Drawing;
using WallabyWay.Common;

namespace WallabyWay.Games
{
	public class JoeyJumpGame : Game
	{
		public JoeyJumpGame(GameEngine engine, MainForm device) : base(engine, device) {}

		/// <summary> Key for the game, used to identify games. </summary>
		public override string GetGameKey()
		{
			return "JOEYJUMP";
		}

		/// <summary> Name for the game, shown on the home screen for each game. </summary>
		public override string GetGameName()
		{
			return "Joey Jump";
		}

		#region Game methods
		/// <summary>
		/// Load all textures used by game here.
		/// </summary>
		public override void LoadTextures()
		{
			AddTexture("joeyjumpfield", "sprites/joeyjumpfield.bmp", 636, 122);
			AddTexture("kanga128",			 "sprites/kanga128.bmp", 128, 128);
		}
		/// <summary>
		/// Load all sprites for the game. All sprites used in game mode unless loaded dynamically.
		/// </summary>
		public override void LoadSprites()
		{
			string name, texture;

			// The leading digit of each sprite name appears to set draw order, so the field (0) is
			// drawn below the kangaroo (2).
			name = "0joeyjumpfield";
			texture = "joeyjumpfield";
			AddMOBSprite(name, texture , 636, 122 );
			((MOBSprite)_sprites[name]).SetPosition(110, 250);

			name = "2kanga1";
			texture = "kanga128";
			AddMOBSprite(name, texture , 128, 128 );
		}

		// Helper function to start a mode
		private void ModeStart()
		{
			((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);
		}
	
		/// <summary> Handle key events </summary>
		public override void ProcessKeyEvent(KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				default:
					break;
			}
		}

		/// <summary> Handle per frame updates </summary>
		public override void FrameMove(float elapsedTime) 
		{ 
			if( _inJump )
			{
				_kanga1X = _kanga1X + _dX;

				// The arc is half a sine wave over the jump: rads runs from 0 at KANGASTART_X to
				// PI at _jumpEndX, so the kangaroo peaks 100 pixels above KANGASTART_Y halfway
				// along and lands back at the start height.
				double rads = Math.PI * ((_kanga1X - KANGASTART_X)/(double)(_jumpEndX - KANGASTART_X));
				_kanga1Y = (int) (KANGASTART_Y - 100 * Math.Sin( rads ));
				
				((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);

				// The jump ends only once X passes _jumpEndX, and X moves one pixel per frame, so
				// a longer jump also takes more frames.
				if( _kanga1X > _jumpEndX )
				{
					EndJump();
				}
			}
		}

		private static int KANGASTART_X = 10;
		private static int KANGASTART_Y = 230;
		
		int _kanga1X = KANGASTART_X;
		int _kanga1Y = KANGASTART_Y;

		bool _inJump = false;
		int _jumpEndX = 300;
		int _jumpLength = 300;

		int _dX = 1;
		int _dY = -1;

		private void EndJump()
		{
			_inJump = false;
			// These thresholds are in the rescaled feet, not pixels.
			if( _jumpLength > 60 )
				SpeechUtil.GetInstance().SayPurge("Awesome Jump!");
			else if( _jumpLength > 50 )
				SpeechUtil.GetInstance().SayPurge("Great Jump!");
			else if( _jumpLength > 40 )
				SpeechUtil.GetInstance().SayPurge("Good Jump!");
			else if( _jumpLength > 20 )
				SpeechUtil.GetInstance().SayPurge("Nice Jump!");
			else
				SpeechUtil.GetInstance().SayPurge("Good Try!");

			SpeechUtil.GetInstance().SayPurge("You jumped " + _jumpLength + " feet. ");
			SpeechUtil.GetInstance().SayPurge("Get ready for the next word.  Your next word is ");
			// Resetting here puts the kangaroo back and speaks the next word straight after the
			// praise said above.
			ResetGame();
		}

		/// <summary> Set up your HUD for game.   Use MainForm as the interface </summary>
		public override void LoadHUD(MainForm hud)
		{
			int id = 1;

			sayButton = hud.AddButtonLarge(id++, "Say", 570, 390, 150, 65 );
			sayButton.SetHint();
			sayButton.Click += new System.EventHandler(sayButton_Click);

			doneButton  = hud.AddButtonLarge(id++, "Done", 575, 500, 170, 50 );
			doneButton.SetHint();
			doneButton.Click += new System.EventHandler(doneButton_Click);

   		helpButton  = hud.AddButtonLarge(id++, "How to Play", 60, 500, 170, 50 );
			helpButton.SetHint();
			helpButton.Click += new System.EventHandler(helpButton_Click);
			
			editBox = new System.Windows.Forms.TextBox();
			editBox.Size = new System.Drawing.Size( 400, 80 );
			editBox.Location = new Point(150,390);
			editBox.Font = new System.Drawing.Font("Arial", 36, FontStyle.Regular);
			editBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			editBox.KeyDown +=new KeyEventHandler(editBox_KeyDown);
			_engine.GetMainWindow().Controls.Add(editBox);
			editBox.MouseEnter +=new EventHandler(editBox_MouseEnter);
			editBox.MouseClick +=new MouseEventHandler(editBox_MouseClick);

			wordLabel = new System.Windows.Forms.Label();
			wordLabel.Size = new System.Drawing.Size( 400, 80 );
			wordLabel.AutoSize = false;
			wordLabel.Location = new Point(150,30);
			wordLabel.Font = new System.Drawing.Font("Arial", 48, FontStyle.Regular);
			wordLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			wordLabel.Text = "Sample";
			wordLabel.BackColor = System.Drawing.Color.Cornsilk;
			wordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			wordLabel.ForeColor = System.Drawing.Color.Black;
			wordLabel.MouseEnter +=new EventHandler(wordLabel_MouseEnter);
			_engine.GetMainWindow().Controls.Add(wordLabel);

			// Places the kangaroo at its start spot once the HUD exists; the first word comes from
			// StartGame.
			ModeStart();
		}

		private void editBox_MouseClick(object sender, MouseEventArgs e)
		{
			editBox.Text = "";
		}

		/// <summary>
		/// Focusing on hover lets a young child type without clicking first.
		/// </summary>
		private void editBox_MouseEnter(object sender, EventArgs e)
		{
			editBox.Focus();
		}
		private void wordLabel_MouseEnter(object sender, EventArgs e)
		{
			// SayIfNotSpeaking keeps hovering from interrupting speech already in progress.
			SpeechUtil.GetInstance().SayIfNotSpeaking(wordLabel.Text);
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			SpeechUtil.GetInstance().SayPurge("Type in the word after I say it to make Joey jump.");
			SpeechUtil.GetInstance().SayPurge("The faster you type the word, the farther Joey will jump.");
			SpeechUtil.GetInstance().SayPurge("Press Enter or Click on the Say button once you finish typing in a word.");
			SpeechUtil.GetInstance().SayPurge("Good luck!");
		}

		private void sayButton_Click(object sender, EventArgs e)
		{
			WordEntered();	
		}


		private void editBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Timing starts on the first key press after a reset, not when the word is shown, so a
			// pause before typing costs nothing.
			if( !_wordStarted )
			{
				_wordStartTime = DateTime.Now;
				_wordStarted = true;
			}

			if( e.KeyCode == Keys.Return )
			{
				WordEntered();	
			}
		}

		private void WordEntered()
		{
			// The word that started a jump is not entered again while Joey is in the air.
			if( _inJump )
				return;

			string guessedWord = editBox.Text.Trim();

			SpeechUtil.GetInstance().Say("You typed " + guessedWord );

			// The match is exact and case-sensitive after trimming, so a different case counts as
			// wrong.
			if( guessedWord.Equals(_word) )
			{
				_wordEndTime = DateTime.Now;
				// The goal grows with the word, so long words can still earn long jumps.
				int goalLength = _word.Length * 100 + 50;
				double seconds = _wordEndTime.Subtract(_wordStartTime).TotalSeconds;
				// Slow answers are capped so the time factor never goes below zero.
				if( seconds > _word.Length * 10 )
					seconds = _word.Length * 10;
				
				// Speed scales the jump: the allowed time is 10 seconds per letter. For a 3-letter
				// word the goal is 350; typed in 6 of its 30 seconds that gives 350 * 24 / 30 - 45
				// = 235. Near the time cap the result would fall below 0, so it stops at 0.
				_jumpLength = (int)(goalLength * (((_word.Length * 10) - seconds) / ( _word.Length * 10 ))) - 45;
				if( _jumpLength < 0 )
					_jumpLength = 0;

				// The landing X uses the pixel length before it is rescaled below, so the arc
				// spans 80 + length pixels.
				_jumpEndX = 80 + _jumpLength;

				// Rescaled to the spoken "feet": 235 pixels becomes 24 feet. EndJump's praise
				// thresholds compare against this rescaled value.
				_jumpLength = (int)Math.Round(_jumpLength / (double)10);

				Correct();
			}
			else
			{
				Incorrect();
			}
		}

		private void ResetGame()
		{
			_wordStarted = false;

			// The word count is read again on every reset so progress changes take effect on the
			// next word.
			wordList.SetNumWords(ProgressReport.GetInstance().NumSightwords);

			_kanga1X = KANGASTART_X;
			_kanga1Y = KANGASTART_Y;

			_inJump = false;

			((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);

			NextWord();
		}


		private void Correct()
		{
			SpeechUtil.GetInstance().Say("You are correct!" );
			Jump();
		}

		private void Incorrect()
		{
			SpeechUtil.GetInstance().Say("Almost! Try again! The word is " + _wordVoice );
			editBox.Text = "";
		}

		private void Jump()
		{
			_inJump = true;
		}

		/// <summary>
		/// Called on new game. Setup the game.   
		/// </summary>
		public override void InitializeGame()
		{
			// The word list is built once per new game; ResetGame and NextWord rely on it being
			// set.
			wordList = new WordList("resources/stopwords5.txt");
		}

		/// <summary>
		/// What to do when the game start?   Generally, call Reset().
		/// </summary>
		public override void StartGame()
		{
			ResetGame();
		}

		private void NextWord()
		{
			// _word is what must be typed and shown; _wordVoice is what is spoken, and the two may
			// differ.
			wordList.GetWord(out _word, out _wordVoice );
			wordLabel.Text = _word;
			SpeechUtil.GetInstance().Say(_wordVoice );
			editBox.Text = "";
			editBox.Focus();
		}

		string _word;
		string _wordVoice;
		private WordList wordList;

		DateTime _wordStartTime;
		DateTime _wordEndTime;
		bool _wordStarted = false;
		
		ButtonLarge sayButton;
		private ButtonLarge doneButton;
		private ButtonLarge helpButton;
		private TextBox editBox;

		private Label wordLabel;
	
		private void doneButton_Click(object sender, EventArgs e)
		{
			GetGameEngine().EndGame();
		}
		#endregion Game methods
	}
}
