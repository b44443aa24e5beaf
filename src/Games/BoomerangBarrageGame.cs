/*
 * Runs a balloon-counting addition game. NewGame picks random red and blue balloon counts and lays
 * out their sprites. The player types the red count, the blue count and their sum into three text
 * boxes and presses Throw. throwButton_Click checks the three boxes in that order, and a right sum
 * starts a boomerang throw that FrameMove animates across the screen, swapping the balloons to
 * exploding sprites at the top of the arc. EndThrow then scores the round, updates the rate
 * statistics and starts the next round. A higher rate can raise the balloon limit kept in
 * ProgressReport.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WallabyWay.Common;

namespace WallabyWay.Games
{
	/// <summary>
	/// Summary description for BoomerangBarrageGame.
	/// </summary>
	public class BoomerangBarrageGame : Game
	{
		/// <summary>
		/// Seeded from the tick count, so each session draws a different sequence of balloon
		/// counts.
		/// </summary>
		private System.Random _rnd;
		private DateTime _startTime;

		private ButtonLarge rightButton;
		private ButtonLarge wrongButton;
		private ButtonLarge wpmButton;
		private ButtonLarge helpButton;
		private ButtonLarge doneButton;
		private ButtonLarge throwButton;
		private ButtonLarge startButton;
		private ButtonLarge plusButton;
		private ButtonLarge equalButton;
		private TextBox redBalloonCount;
		private TextBox blueBalloonCount;
		private TextBox sumCount;
		
		/// <summary>
		/// The start point is where every throw begins; the arc in FrameMove is measured from here
		/// and ends at _throwEndX.
		/// </summary>
		int _boomerangStartX = 100;
		int _boomerangStartY = 290;
		int _boomerangX = 100;
		int _boomerangY = 290;
		int _throwEndX = 650;
		
		/// <summary>
		/// The boomerang moves one pixel per FrameMove call, whatever elapsedTime is, so the
		/// 550-pixel throw takes about 550 calls.
		/// </summary>
		int _dX = 1;
		int _frame = 0;
		/// <summary>
		/// _frame cycles through 0 to 4 on the boomerang sprite while it flies.
		/// </summary>
		int _maxFrames = 5;

		bool _inThrow = false;
		/// <summary>
		/// Throttles the sprite animation so a new frame is shown only after more than 50 ms.
		/// </summary>
		System.DateTime _lastDraw = System.DateTime.Now;

		int _numRed = 0;
		int _numBlue = 0;
		/// <summary>
		/// The most balloons of one colour. It bounds the removal loops in NewGame, centres the
		/// rows and caps AdditionMax in UpdateStats.
		/// </summary>
		int _maxNum = 10;

		int _correct = 0;
		int _incorrect = 0;

		/// <summary>
		/// Makes the score and start time reset only on the first NewGame, so they keep counting
		/// across rounds.
		/// </summary>
		bool _firstGame = true;


		public BoomerangBarrageGame(GameEngine engine, MainForm device) : base(engine, device)
		{
			_rnd = new System.Random(System.Environment.TickCount);
		}

		#region Game methods

		/// <summary> Key for the game, used to identify games. </summary>
		public override string GetGameKey()
		{
			return "BOOMERANGBARRAGE";
		}

		/// <summary> Name for the game, shown on the home screen for each game. </summary>
		public override string GetGameName()
		{
			return "Boomerang Barrage";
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
			if( _inThrow )
			{
				// Animation frames change on a timer, while the position below changes on every
				// call.
				if( DateTime.Now.Subtract(_lastDraw).TotalMilliseconds > 50 )
				{
					_lastDraw = DateTime.Now;
					_frame = (_frame + 1) % _maxFrames;
					((MOBSprite)_sprites["4boomerang"]).SetFrame(_frame);
				}
				_boomerangX = _boomerangX + _dX;

				// Same half-sine arc as a jump: the curve starts at _boomerangStartX and ends at
				// _throwEndX, peaking 200 pixels above _boomerangStartY.
				double rads = Math.PI * ((_boomerangX - _boomerangStartX)/(double)(_throwEndX - _boomerangStartX));
				_boomerangY = (int) (_boomerangStartY - 200 * Math.Sin( rads ));

				// Because of the int truncation above, this holds whenever 200 * sin exceeds 199.
				// That is a run of steps around x = 375, midway along the arc, so the explode swap
				// is repeated on each of those steps.
				if( _boomerangY <= (_boomerangStartY - 200) )
				{
					for(int i = 0; i < _numBlue; ++i)
					{
						((MOBSprite)_sprites["4blue" + i]).SetPosition(-1000,-1000);
						AddMOBSprite("4blue" + i , "blueballoonexplode", 54, 150 );
						((MOBSprite)_sprites["4blue" + i]).SetPosition(65+70*i+((_maxNum-_numBlue)/2)*70,195);
					}

					for(int i = 0; i < _numRed; ++i)
					{
						((MOBSprite)_sprites["3red" + i]).SetPosition(-1000,-1000);
						AddMOBSprite("3red" + i , "redballoonexplode", 54, 150 );
						((MOBSprite)_sprites["3red" + i]).SetPosition(85+70*i+((_maxNum-_numRed)/2)*70,95);
					}
				}
				((MOBSprite)_sprites["4boomerang"]).SetPosition(_boomerangX, _boomerangY);

				// Passing 650 ends the throw, and EndThrow starts the next round.
				if( _boomerangX > _throwEndX )
				{
					EndThrow();
				}
			}
		}


		/// <summary> 
		/// Called on new game. Setup the game.   
		/// </summary>
		public override void InitializeGame()
		{

		}

		/// <summary>
		/// Load all textures used by game here.
		/// </summary>
		public override void LoadTextures()
		{
			AddTexture("skyclouds",			 "sprites/skyclouds.bmp", 702, 284);
			AddTexture("blueballoon",			 "sprites/blueballoon.bmp", 54, 150);
			AddTexture("redballoon",			 "sprites/redballoon.bmp", 54, 150);
			AddTexture("blueballoonexplode", "sprites/blueballoonexplode.bmp", 54, 150);
			AddTexture("redballoonexplode",  "sprites/redballoonexplode.bmp", 54, 150);
			AddTexture("boomerang",				"sprites/boomerang100x100.bmp", 500, 100 );
		}

		/// <summary>
		/// Load all sprites for the game. All sprites used in game mode unless loaded dynamically.
		/// </summary>
		public override void LoadSprites()
		{
			string name, texture;

			name = "0skyclouds";
			texture = "skyclouds";
			AddMOBSprite(name, texture , 702, 284 );
			((MOBSprite)_sprites[name]).SetPosition(50, 85);

			// The boomerang waits off-screen at -1000 until a throw moves it.
			name = "4boomerang";
			texture = "boomerang";
			AddMOBSprite(name, texture , 100, 100 );
			((MOBSprite)_sprites[name]).SetPosition(-1000, -1000);


		}

		/// <summary> Set up your HUD for game.   Use MainForm as the interface </summary>
		public override void LoadHUD(MainForm hud)
		{
			// Buttons take ids 1 to 9 in order, so the fixed ids 11 and 12 of the two labels do
			// not clash with them.
			int id = 1;

			rightButton  = hud.AddButtonLarge(id++, "", 600, 25, 75, 25 );
			wrongButton  = hud.AddButtonLarge(id++, "", 675, 25, 75, 25 );
			wpmButton  = hud.AddButtonLarge(id++, "", 600, 50, 150, 25 );
			hud.AddStatic(11,"Correct",600, 10, 75, 10);
			hud.AddStatic(12,"Incorrect",675, 10, 75, 10);

			helpButton  = hud.AddButtonLarge(id++, "How to Play", 60, 490, 170, 50 );
			helpButton.SetHint();
			helpButton.Click += new System.EventHandler(helpButton_Click);
			doneButton  = hud.AddButtonLarge(id++, "Done", 575, 490, 170, 50 );
			doneButton.SetHint();
			doneButton.Click += new System.EventHandler(doneButton_Click);

			// The three count boxes are plain WinForms text boxes added straight to the main
			// window, not HUD buttons. Their handlers clear them on click and focus them on hover.
			redBalloonCount = new System.Windows.Forms.TextBox();
			redBalloonCount.BackColor = Color.Red;
			redBalloonCount.ForeColor = Color.White;
			redBalloonCount.Size = new System.Drawing.Size( 100, 80 );
			redBalloonCount.Location = new Point(100,380);
			redBalloonCount.Font = new System.Drawing.Font("Arial", 36, FontStyle.Regular);
			redBalloonCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			redBalloonCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			redBalloonCount.Click +=new EventHandler(redBalloonCount_Click);
			_engine.GetMainWindow().Controls.Add(redBalloonCount);

			blueBalloonCount = new System.Windows.Forms.TextBox();
			blueBalloonCount.BackColor = Color.DarkBlue;
			blueBalloonCount.ForeColor = Color.White;
			blueBalloonCount.Size = new System.Drawing.Size( 100, 80 );
			blueBalloonCount.Location = new Point(300,380);
			blueBalloonCount.Font = new System.Drawing.Font("Arial", 36, FontStyle.Regular);
			blueBalloonCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			blueBalloonCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			blueBalloonCount.Click +=new EventHandler(blueBalloonCount_Click);
			_engine.GetMainWindow().Controls.Add(blueBalloonCount);

			sumCount = new System.Windows.Forms.TextBox();
			sumCount.BackColor = Color.White;
			sumCount.ForeColor = Color.Black;
			sumCount.Size = new System.Drawing.Size( 100, 80 );
			sumCount.Location = new Point(500,380);
			sumCount.Font = new System.Drawing.Font("Arial", 36, FontStyle.Regular);
			sumCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			sumCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			sumCount.Click +=new EventHandler(sumCount_Click);

			_engine.GetMainWindow().Controls.Add(sumCount);

			// Plus, equals and Throw are created off-screen at -1000; startButton_Click moves them
			// into view.
			plusButton  = hud.AddButtonLarge(id++, "+", -1000, -1000, 50, 50 );
			equalButton  = hud.AddButtonLarge(id++, "=", -1000, -1000, 50, 50 );

			throwButton  = hud.AddButtonLarge(id++, "Throw", -1000, -1000, 80, 60 );
			throwButton.SetHint();
			throwButton.Click += new System.EventHandler(throwButton_Click);

			startButton  = hud.AddButtonLarge(id++, "Start", 250, 195, 300, 120 );
			startButton.SetHint();
			startButton.Click += new System.EventHandler(startButton_Click);
			
			// The boxes stay hidden until Start is pressed, so nothing can be typed before the
			// first round exists.
			sumCount.Visible = false;
			redBalloonCount.Visible = false;
			blueBalloonCount.Visible = false;

			redBalloonCount.MouseEnter +=new EventHandler(countBox_MouseEnter);
			blueBalloonCount.MouseEnter +=new EventHandler(countBox_MouseEnter);
			sumCount.MouseEnter +=new EventHandler(countBox_MouseEnter);
		} 		
		/// <summary>
		/// Gives focus on hover, so the player can type into a box without clicking it first.
		/// </summary>
		private void countBox_MouseEnter(object sender, EventArgs e)
		{
			((TextBox)sender).Focus();
		}

		/// <summary>
		/// Clicking a box clears it for a new entry.
		/// </summary>
		private void sumCount_Click(object sender, EventArgs e)
		{
			sumCount.Text = "";
		}

		private void blueBalloonCount_Click(object sender, EventArgs e)
		{
			blueBalloonCount.Text = "";
		}

		private void redBalloonCount_Click(object sender, EventArgs e)
		{
			redBalloonCount.Text = "";
		}


		/// <summary>
		/// Builds the first round, then parks the Start button off-screen and shows the input
		/// controls.
		/// </summary>
		private void startButton_Click(object sender, EventArgs e)
		{
			NewGame();
			startButton.SetLocation(-1000, -1000);

			plusButton.SetLocation(230, 385);
			equalButton.SetLocation(430, 385);
			throwButton.SetLocation(630, 380);

			sumCount.Visible = true;
			redBalloonCount.Visible = true;
			blueBalloonCount.Visible = true;
		}


		/// <summary> When the game is started after a pause </summary>
		public override void StartGame()
		{

		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			SpeechUtil.GetInstance().SayPurge("Count the number of red balloons and type it in the red block. ");
			SpeechUtil.GetInstance().SayPurge("Count the number of blue balloons and type it in the blue block. ");
			SpeechUtil.GetInstance().SayPurge("Type in the total number of balloons in the white block. ");
			SpeechUtil.GetInstance().SayPurge("Then press the throw button. ");
			SpeechUtil.GetInstance().SayPurge("Type in the right equation to launch the boomerang barrage! ");
			SpeechUtil.GetInstance().SayPurge("Press the Start button to begin. ");
			
		}
	
		private void doneButton_Click(object sender, EventArgs e)
		{
			GetGameEngine().EndGame();
		}

		private void NewGame()
		{

			// Only the first round resets the score and the clock that UpdateStats divides by.
			if( _firstGame )
			{
				_startTime = DateTime.Now;
				_correct = 0;
				_incorrect = 0;
				_firstGame = false;
			}

			//Remove blue balloons
			for(int i = 0; i < _maxNum; ++i)
			{
				// Removes all ten possible keys of each colour, so sprites left from a larger
				// earlier round do not linger.
				RemoveMOBSprite("4blue" + i);
			}
	          
			//Remove red balloons
			for(int i = 0; i < _maxNum; ++i)
			{
				RemoveMOBSprite("3red" + i);
			}

			// Next(AdditionMax) gives 0 to AdditionMax - 1, so each colour gets 1 to AdditionMax
			// balloons and never zero.
			_numBlue = _rnd.Next(ProgressReport.GetInstance().AdditionMax) + 1;
			_numRed = _rnd.Next(ProgressReport.GetInstance().AdditionMax) + 1;
			

			for(int i = 0; i < _numBlue; ++i)
			{
				AddMOBSprite("4blue" + i , "blueballoon", 54, 150 );
				((MOBSprite)_sprites["4blue" + i]).SetPosition(65+70*i+((_maxNum-_numBlue)/2)*70,200);
			}
			
			for(int i = 0; i < _numRed; ++i)
			{
				AddMOBSprite("3red" + i , "redballoon", 54, 150 );
				((MOBSprite)_sprites["3red" + i]).SetPosition(85+70*i+((_maxNum-_numRed)/2)*70,100);
			}

		}

		private void throwButton_Click(object sender, EventArgs e)
		{
			int numRed;

			// Checks red, then blue, then the sum, stopping at the first problem. A non-number
			// clears its box, while a wrong count is left in place to check. Only a wrong sum
			// counts as incorrect.
			if( !int.TryParse(redBalloonCount.Text, out numRed) )
			{
					SpeechUtil.GetInstance().Say("You did not type a number in the red block. Retype in the number of red balloons.");
					redBalloonCount.Text = "";
			}
			else if( numRed != _numRed )
			{
				SpeechUtil.GetInstance().Say("The number of red balloons is not correct. Check your count.");
			}
			else
			{
				int numBlue;
				if( !int.TryParse(blueBalloonCount.Text, out numBlue) )
				{
					SpeechUtil.GetInstance().Say("You did not type a number in the blue block. Retype in the number of blue balloons.");
					blueBalloonCount.Text = "";
				}
				else if( numBlue != _numBlue )
				{
					SpeechUtil.GetInstance().Say("The number of blue balloons is not correct. Check your count.");
				}
				else
				{
					int sumNum;
					if( !int.TryParse(sumCount.Text, out sumNum) )
					{
						SpeechUtil.GetInstance().Say("You did not type a number in the white block. Retype in the total number of balloons.");
						sumCount.Text = "";
					}
					else if( sumNum != _numRed + _numBlue)
					{
						SpeechUtil.GetInstance().Say("The total number of balloons is not correct. Check your math.");
						_incorrect++;
						UpdateStats();
					}
					else
					{
						// The correct count is added in EndThrow, when the throw lands, not here.
						Correct();
					}
				}
			}
		}

		private void Correct()
		{
			ThrowBoomerangs();
		}

		private void ThrowBoomerangs()
		{
			// For 3 red and 4 blue this says "3 plus 4 is equal to 7".
			SpeechUtil.GetInstance().Say("Great job! You're right! " + _numRed + " plus " + _numBlue + " is equal to " + (_numBlue + _numRed));
			_boomerangX = _boomerangStartX;
			_boomerangY = _boomerangStartY;
			_frame = 0;
			// Setting this hands control to FrameMove, which moves the boomerang from the start
			// point reset above.
			_inThrow = true;
		}

		/// <summary>
		/// Parks the boomerang, clears all three boxes and scores the round. It then calls NewGame,
		/// which keeps the score because _firstGame is now false.
		/// </summary>
		private void EndThrow()
		{
			_boomerangX = -1000;
			_boomerangY = -1000;
			_frame = 0;
			_inThrow = false;
			((MOBSprite)_sprites["4boomerang"]).SetPosition(_boomerangX, _boomerangY);
			SpeechUtil.GetInstance().Say("Get ready for the next round.");
			sumCount.Text = "";
			blueBalloonCount.Text = "";
			redBalloonCount.Text = "";
			_correct ++;
			UpdateStats();
			NewGame();
		}

		/// <summary>
		/// Called after each wrong sum and each finished throw, so the counts and the rate stay
		/// current.
		/// </summary>
		private void UpdateStats()
		{
			rightButton.SetText( "" + _correct );
			wrongButton.SetText( "" + _incorrect );
		
			// Just after the start the minutes are few, so the division can give a huge rate; the
			// 200 cap below sets that to 0.
			double minutes = DateTime.Now.Subtract(_startTime).TotalMinutes;
			// The rate is correct answers per minute since the first round. For example, 6 correct
			// in 2 minutes gives 3.
			int wpm = (int)Math.Round(_correct/(float)minutes);

			if( wpm < 0 || wpm > 200 )
				wpm = 0;
			
			// A rate of 0, including a capped one, is shown as "<1 per min".
			if( wpm > 0 )
				wpmButton.SetText("" + wpm + " per min");
			else
				wpmButton.SetText("<1 per min");
			
			ProgressReport.GetInstance().EquationsPerMin = wpm;

			// Above 2 per minute, each update raises AdditionMax by one until it reaches _maxNum
			// (10), making later rounds larger.
			if( wpm > 2 )
			{
				if( ProgressReport.GetInstance().AdditionMax < _maxNum )
					ProgressReport.GetInstance().AdditionMax += 1;
			}

			// Progress is saved on every stats update, not only at game end.
			ProgressReport.GetInstance().SaveProgress();
		}
		#endregion Game methods
	}
}
