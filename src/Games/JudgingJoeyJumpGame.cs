using System;
using System.Windows.Forms;
using WallabyWay.Common;

namespace WallabyWay.Games
{
	/// <summary>
	/// Two numbers from 1 to ProgressReport.MaxNumber are shown and the child is asked which is
	/// greater or which is less; a right answer makes Joey jump across the field.
	/// </summary>
	public class JudgingJoeyJumpGame : Game
	{
		public JudgingJoeyJumpGame(GameEngine engine, MainForm device) : base(engine, device)
		{
			_rnd = new System.Random(System.Environment.TickCount);
		}

		/// <summary> Key for the game, used to identify games. </summary>
		public override string GetGameKey()
		{
			return "JUDGINGJOEYJUMP";
		}

		/// <summary> Name for the game, shown on the home screen for each game. </summary>
		public override string GetGameName()
		{
			return "Judging Joey Jump";
		}

		#region Game methods
		/// <summary>
		/// Load all textures used by game here.
		/// </summary>
		public override void LoadTextures()
		{
			AddTexture("joeyjumpfield", "sprites/joeyjumpfield.bmp", 636, 122);
			AddTexture("kanga128", "sprites/kanga128.bmp", 128, 128);
		}

		/// <summary>
		/// Load all sprites for the game, placed as in Joey Jump.
		/// </summary>
		public override void LoadSprites()
		{
			AddMOBSprite("0joeyjumpfield", "joeyjumpfield", 636, 122);
			((MOBSprite)_sprites["0joeyjumpfield"]).SetPosition(110, 250);

			AddMOBSprite("2kanga1", "kanga128", 128, 128);
			((MOBSprite)_sprites["2kanga1"]).SetPosition(KANGASTART_X, KANGASTART_Y);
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

		/// <summary> Handle per frame updates: Joey Jump's half-sine arc, 100 pixels high. </summary>
		public override void FrameMove(float elapsedTime)
		{
			if( _inJump )
			{
				_kanga1X = _kanga1X + _dX;

				double rads = Math.PI * ((_kanga1X - KANGASTART_X)/(double)(JUMPEND_X - KANGASTART_X));
				_kanga1Y = (int) (KANGASTART_Y - 100 * Math.Sin( rads ));

				((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);

				if( _kanga1X > JUMPEND_X )
				{
					EndJump();
				}
			}
		}

		private static int KANGASTART_X = 10;
		private static int KANGASTART_Y = 230;
		private static int JUMPEND_X = 600;

		int _kanga1X = KANGASTART_X;
		int _kanga1Y = KANGASTART_Y;
		int _dX = 4;
		bool _inJump = false;

		private System.Random _rnd;
		int _number1;
		int _number2;
		bool _askGreater;
		string _question;

		int _correct = 0;
		int _wrong = 0;

		private ButtonLarge number1Button;
		private ButtonLarge number2Button;
		private ButtonLarge rightButton;
		private ButtonLarge wrongButton;
		private ButtonLarge helpButton;
		private ButtonLarge doneButton;

		/// <summary> Joey lands, goes back to the start and the next round is asked. </summary>
		private void EndJump()
		{
			_inJump = false;
			_kanga1X = KANGASTART_X;
			_kanga1Y = KANGASTART_Y;
			((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);
			NextRound();
		}

		/// <summary> Set up your HUD for game.   Use MainForm as the interface </summary>
		public override void LoadHUD(MainForm hud)
		{
			int id = 1;

			number1Button = hud.AddButtonLarge(id++, "", 150, 390, 150, 80 );
			number1Button.Click += new System.EventHandler(numberButton_Click);
			number2Button = hud.AddButtonLarge(id++, "", 450, 390, 150, 80 );
			number2Button.Click += new System.EventHandler(numberButton_Click);

			rightButton  = hud.AddButtonLarge(id++, "0", 600, 25, 75, 25 );
			wrongButton  = hud.AddButtonLarge(id++, "0", 675, 25, 75, 25 );
			hud.AddStatic(11,"Correct",600, 10, 75, 10);
			hud.AddStatic(12,"Incorrect",675, 10, 75, 10);

			helpButton  = hud.AddButtonLarge(id++, "How to Play", 60, 490, 170, 50 );
			helpButton.SetHint();
			helpButton.Click += new System.EventHandler(helpButton_Click);
			doneButton  = hud.AddButtonLarge(id++, "Done", 575, 490, 170, 50 );
			doneButton.SetHint();
			doneButton.Click += new System.EventHandler(doneButton_Click);
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			SpeechUtil.GetInstance().SayPurge("Listen to the question, then click on the number that answers it to make Joey jump.");
			SpeechUtil.GetInstance().SayPurge("Good luck!");
		}

		private void doneButton_Click(object sender, EventArgs e)
		{
			GetGameEngine().EndGame();
		}

		/// <summary> Two different numbers in range, and greater or less at random. </summary>
		private void NextRound()
		{
			int maxNumber = ProgressReport.GetInstance().MaxNumber;
			_number1 = _rnd.Next(1, maxNumber + 1);
			do
			{
				_number2 = _rnd.Next(1, maxNumber + 1);
			} while( _number2 == _number1 );
			_askGreater = _rnd.Next(2) == 0;

			number1Button.SetText("" + _number1);
			number2Button.SetText("" + _number2);
			_question = _askGreater ? "Which number is greater?" : "Which number is less?";
			SpeechUtil.GetInstance().Say(_question);
		}

		/// <summary> Clicks while Joey is in the air are not answers. </summary>
		private void numberButton_Click(object sender, EventArgs e)
		{
			if( _inJump )
				return;

			int picked = sender == number1Button ? _number1 : _number2;
			int other = sender == number1Button ? _number2 : _number1;
			bool right = _askGreater ? picked > other : picked < other;
			ProgressReport progress = ProgressReport.GetInstance();

			if( right )
			{
				_correct++;
				if( _askGreater )
					progress.GreaterThanCorrect += 1;
				else
					progress.LessThanCorrect += 1;
				SpeechUtil.GetInstance().Say("You are correct! " + picked + " is " + (_askGreater ? "greater" : "less") + " than " + other + ".");
				_inJump = true;
			}
			else
			{
				_wrong++;
				if( _askGreater )
					progress.GreaterThanWrong += 1;
				else
					progress.LessThanWrong += 1;
				SpeechUtil.GetInstance().Say("Try again. " + _question);
			}

			rightButton.SetText("" + _correct);
			wrongButton.SetText("" + _wrong);
			progress.SaveProgress();
		}

		/// <summary>
		/// Called on new game. Setup the game.
		/// </summary>
		public override void InitializeGame()
		{
			_correct = 0;
			_wrong = 0;
			_inJump = false;
			_kanga1X = KANGASTART_X;
			_kanga1Y = KANGASTART_Y;
		}

		/// <summary>
		/// The first round is asked once the HUD exists.
		/// </summary>
		public override void StartGame()
		{
			NextRound();
		}
		#endregion Game methods
	}
}
