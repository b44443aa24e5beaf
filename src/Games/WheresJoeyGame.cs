/*
 * Runs a shapes quiz in the style of a shell game. A kangaroo sprite sits under one of three cups,
 * each cup shows a random shape, and the player clicks the button naming the shape on the cup they
 * think covers it. The Start button calls ModeStart, which reads the saved shape level and calls
 * NewGame. NewGame shows that level's buttons, picks the winning cup, labels the cups through
 * PickShapes and starts them falling with DropCup. FrameMove moves the cups each frame using the
 * shared position and flag fields, raising the cup chosen by RevealCup and then calling
 * AssessResults, which scores, saves progress and speaks feedback.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using WallabyWay.Common;

namespace WallabyWay.Games
{
	public class WheresJoeyGame : Game {
		private ButtonLarge doneButton;
		private ButtonLarge helpButton;
		private ButtonLarge startButton;
		private ButtonLarge rightButton;
		private ButtonLarge wrongButton;
		private StaticText rightText;
		private StaticText wrongText;

		/// <summary>
		/// Per-session tallies shown on rightButton and wrongButton; ModeStart zeroes them, unlike
		/// the saved ProgressReport counters.
		/// </summary>
		private int _correct = 0;
		private int _wrong = 0;

		/// <summary>
		/// 1-based index (1 to 3) of the cup the player picked, set by RevealCup and -1 before any
		/// pick; AssessResults subtracts one to compare it with the 0-based _winningCupPosition.
		/// </summary>
		private int _raiseCup = -1;

		private bool _raisingCup = false;

		/// <summary>
		/// The kangaroo's Y equals _cupTargetY, so a fully dropped cup sits over it; NewGame moves
		/// its X under the winning cup.
		/// </summary>
		private int _kanga1X = 350;		private int _kanga1Y = 180;
		private int _level = 1;

		/// <summary>
		/// Cups are 200 pixels apart, which NewGame relies on when placing the kangaroo; increasing
		/// Y moves a cup down, as the dropping step in FrameMove shows.
		/// </summary>
		private int _cup1X = 150;		private int _cup1Y = 0;
		private int _cup2X = 350;		private int _cup2Y = 0;
		private int _cup3X = 550;		private int _cup3Y = 0;

		/// <summary>
		/// Resting Y of a dropped cup: from 0 in steps of 2 a cup lands exactly on 180 after 90
		/// frames.
		/// </summary>
		private int _cupTargetY = 180;
		private bool _cupDropping = true;

		/// <summary>
		/// 0-based index (0 to 2) of the cup hiding the kangaroo.
		/// </summary>
		private int _winningCupPosition = 0;

		private Random rnd = new Random(Environment.TickCount);
		private String _shape1 = null, _shape2 = null, _shape3 = null;
		private String _winningShape = null;
		/// <summary>
		/// Order matters, because PickShapes draws only from a prefix of this array sized by level.
		/// Each entry must also equal a button's lowercased text and a texture key suffix for a
		/// click to find a cup.
		/// </summary>
		private String[] Shapes = new string[] {"triangle", "rectangle", "square", "circle",
												"sphere", "cube", "pentagon", "hexagon",
												"cylinder", "cone", "rectangle prism"};

		/// <summary>
		/// A rising cup stops once its Y goes below this; from 180 in steps of 2 that happens at
		/// 48, after 66 frames.
		/// </summary>
		private int _minY = 50;
		
		private ButtonLarge triangleButton;
		private ButtonLarge rectangleButton;
		private ButtonLarge squareButton;
		private ButtonLarge circleButton;
		private ButtonLarge sphereButton;
		private ButtonLarge cubeButton;
		private ButtonLarge pentagonButton;
		private ButtonLarge hexagonButton;
		private ButtonLarge cylinderButton;
		private ButtonLarge coneButton;
		private ButtonLarge rectPrismButton;

		private float _totalTime = 0f;
		private float _pauseTime = 0f;

		public WheresJoeyGame(GameEngine engine, MainForm device) : base(engine, device) { }

		//***************** Base Game Abstract Methods

		public override String GetGameKey() {
			return "WHERESJOEY";
		}

		public override String GetGameName() {
			return "Where's Joey";
		}

		public override void LoadTextures() {
			// These keys are what LoadSprites and PickShapes look up; the loop adds one labelled
			// cup texture per Shapes entry, e.g. "cup128-rectangle prism".
			AddTexture("kanga128", "sprites/kanga128.bmp", 128, 128);
			AddTexture("graycup128", "sprites/cup128.bmp", 128, 128);

			foreach(String shape in Shapes) {
				AddTexture("cup128-" + shape, "sprites/cup128-" + shape + ".bmp", 128, 128);
			}
		}

		public override void LoadSprites() {
			AddMOBSprite("2kanga1", "kanga128", 128, 128);

			// All three cups start with the plain gray texture, and PickShapes swaps in labelled
			// ones each round.
			AddMOBSprite("3cup1", "graycup128", 128, 128);
			AddMOBSprite("3cup2", "graycup128", 128, 128);
			AddMOBSprite("3cup3", "graycup128", 128, 128);

			((MOBSprite) _sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);

			((MOBSprite) _sprites["3cup1"]).SetPosition(_cup1X, _cup1Y);
			((MOBSprite) _sprites["3cup2"]).SetPosition(_cup2X, _cup2Y);
			((MOBSprite) _sprites["3cup3"]).SetPosition(_cup3X, _cup3Y);
		}

		private void ModePlay() {
			((MOBSprite) _sprites["2kanga1"]).SetPosition(-1000, -1000);
		}

		private void ModeStart() {
			((MOBSprite) _sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);
			((MOBSprite) _sprites["3cup1"]).SetPosition(_cup1X, _cup1Y);
			((MOBSprite) _sprites["3cup2"]).SetPosition(_cup2X, _cup2Y);
			((MOBSprite) _sprites["3cup3"]).SetPosition(_cup3X, _cup3Y);

			// The score buttons and labels stay hidden from LoadHUD until the first Start.
			rightButton.IsVisible = true;
			wrongButton.IsVisible = true;
			rightText.IsVisible = true;
			wrongText.IsVisible = true;

			_correct = 0;
			_wrong = 0;

			// The level comes from ProgressReport, so play continues at the level stored by
			// earlier AssessResults calls.
			_level = ProgressReport.GetInstance().ShapeLevel;

			NewGame();
		}

		private void NewGame() {
			// Hiding every button first means only the current level's set shows, and the Start
			// button disappears once a round is under way.
			triangleButton.SetVisible(false);
			rectangleButton.SetVisible(false);
			squareButton.SetVisible(false);
			circleButton.SetVisible(false);
			sphereButton.SetVisible(false);
			cubeButton.SetVisible(false);
			pentagonButton.SetVisible(false);
			hexagonButton.SetVisible(false);
			cylinderButton.SetVisible(false);
			coneButton.SetVisible(false);
			rectPrismButton.SetVisible(false);

			startButton.SetVisible(false);

			// The checks add up: level 3 shows the level 1, 2 and 3 buttons (eight in all), and
			// any level of 4 or more shows all eleven.
			if(_level >= 4) {
				cylinderButton.SetVisible(true);
				coneButton.SetVisible(true);
				rectPrismButton.SetVisible(true);
			}

			if(_level >= 3) {
				pentagonButton.SetVisible(true);
				hexagonButton.SetVisible(true);
			}

			if(_level >= 2) {
				sphereButton.SetVisible(true);
				cubeButton.SetVisible(true);
			}

			if(_level >= 1) {
				triangleButton.SetVisible(true);
				rectangleButton.SetVisible(true);
				squareButton.SetVisible(true);
				circleButton.SetVisible(true);
			}

			// Example: if Next(3) returns 2, the kangaroo goes to 150 + 400 = 550, the X of cup 3.
			_winningCupPosition = rnd.Next(3);
			_kanga1X = _cup1X + 200 * _winningCupPosition;

			((MOBSprite) _sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);

			// PickShapes needs _winningCupPosition already set to choose _winningShape, and
			// DropCup then returns all cups to the top so they fall over the newly placed
			// kangaroo.
			PickShapes();
			DropCup();
		}

		/// <summary>
		/// Precondition: _level must be at least 1. Only the first levelValue entries of Shapes can
		/// be drawn, so level 1 uses triangle, rectangle and square, level 2 adds circle and sphere,
		/// level 3 adds cube, pentagon and hexagon, and level 4 the other three. Level 0 or lower
		/// leaves levelValue at 0, and the distinct-pick loops below never end.
		/// </summary>
		private void PickShapes() {
			int levelValue = 0;
			if(_level == 1)						levelValue = 3;
			else if(_level == 2)				levelValue = 5;
			else if(_level == 3)				levelValue = 8;
			else if(_level >= 4)				levelValue = 11;

			// Redrawing until distinct makes the three cups always show different shapes; at level
			// 1 all three candidates are used, in random order.
			_shape1 = Shapes[rnd.Next(levelValue)];
			do {
				_shape2 = Shapes[rnd.Next(levelValue)];
			} while(_shape2.Equals(_shape1));
			do {
				_shape3 = Shapes[rnd.Next(levelValue)];
			} while(_shape3.Equals(_shape1) || _shape3.Equals(_shape2));

			// Example: with winning position 1, the middle cup's shape becomes the answer.
			if(_winningCupPosition == 0)			_winningShape = _shape1;
			else if(_winningCupPosition == 1)		_winningShape = _shape2;
			else if(_winningCupPosition == 2)		_winningShape = _shape3;

			((MOBSprite) _sprites["3cup1"]).SetTexture(TextureCache.GetInstance().GetTexture("cup128-" + _shape1));
			((MOBSprite) _sprites["3cup2"]).SetTexture(TextureCache.GetInstance().GetTexture("cup128-" + _shape2));
			((MOBSprite) _sprites["3cup3"]).SetTexture(TextureCache.GetInstance().GetTexture("cup128-" + _shape3));
		}

		public override void ProcessKeyEvent(System.Windows.Forms.KeyEventArgs e) {
		}

		/// <summary>
		/// Movement is a fixed 2 pixels per call, whatever elapsedTime is.
		/// </summary>
		public override void FrameMove(float elapsedTime) {
			int dropSpeed = 2;

			_totalTime += elapsedTime;

			if(_pauseTime > 0) {
				if(_totalTime > _pauseTime) {
					_pauseTime = 0;
				}
			} else {
				// Clearing _cupDropping freezes the other cups wherever they are during the raise,
				// and it makes the dropping block below skip this frame.
				if(_raisingCup) {
					_cupDropping = false;
					_totalTime = 0;
					if(_raiseCup == 1) {
						_cup1Y -= dropSpeed;
						((MOBSprite) _sprites["3cup1"]).SetPosition(_cup1X, _cup1Y);
						// Dropping is turned back on before AssessResults. On a correct pick,
						// DropCup in NewGame sends all cups back to the top; on a wrong pick, the
						// raised cup falls back to 180 and the player can choose again.
						if(_cup1Y < _minY) {
							_pauseTime = 0;
							_raisingCup = false;
							_cupDropping = true;
							AssessResults();
						}
					} else if(_raiseCup == 2) {
						_cup2Y -= dropSpeed;
						((MOBSprite) _sprites["3cup2"]).SetPosition(_cup2X, _cup2Y);
						if(_cup2Y < _minY) {
							_pauseTime = 0;
							_raisingCup = false;
							_cupDropping = true;
							AssessResults();
						}
					} else if(_raiseCup == 3) {
						_cup3Y -= dropSpeed;
						((MOBSprite) _sprites["3cup3"]).SetPosition(_cup3X, _cup3Y);
						if(_cup3Y < _minY) {
							_pauseTime = 0;
							_raisingCup = false;
							_cupDropping = true;
							AssessResults();
						}
					}
				}

				// Each cup is checked separately, so a cup left partway keeps falling until it
				// reaches _cupTargetY while cups already there stay put.
				if(_cupDropping) {
					if(_cup1Y < _cupTargetY) {
						_cup1Y += dropSpeed;
						((MOBSprite) _sprites["3cup1"]).SetPosition(_cup1X, _cup1Y);
					}

					if(_cup2Y < _cupTargetY) {
						_cup2Y += dropSpeed;
						((MOBSprite) _sprites["3cup2"]).SetPosition(_cup2X, _cup2Y);
					}

					if(_cup3Y < _cupTargetY) {
						_cup3Y += dropSpeed;
						((MOBSprite) _sprites["3cup3"]).SetPosition(_cup3X, _cup3Y);
					}
				}
			}
		}

		/// <summary>
		/// Unlike DropCup, this leaves _cupDropping false so the cups wait; only the Y fields are
		/// reset, not the sprite positions.
		/// </summary>
		private void ResetGame() {
			_cupDropping = false;

			_cup1Y = 0;
			_cup2Y = 0;
			_cup3Y = 0;
		}

		public override void LoadHUD(MainForm hud) {
			int buttonID = 1;

			// Large controler at the bottom
			doneButton = hud.AddButtonLarge(buttonID++, "Done", 575, 490, 170, 50);
			doneButton.SetHint();
			doneButton.Click += new EventHandler(doneButton_Click);
			helpButton = hud.AddButtonLarge(buttonID++, "How to Play", 60, 490, 170, 50);
			helpButton.SetHint();
			helpButton.Click += new EventHandler(helpButton_Click);

			// The Start button is the only way into a round; NewGame hides it.
			startButton = hud.AddButtonLarge(buttonID++, "Start", 250, 295, 300, 120);
			startButton.SetHint();
			startButton.Click += new EventHandler(startButton_Click);

			// Buttons are 170 wide but spaced 180 apart, leaving 10-pixel gaps; the rows sit 40
			// apart, at Y 320, 360, 400 and 440.
			int buttonWidth = 180;
			triangleButton = hud.AddButtonLarge(buttonID++, "Triangle", 60, 320, 170, 30);
			// Every shape button shares one handler, which reads the shape from the button's own
			// text.
			triangleButton.Click += new EventHandler(shapeButton_Click);
			rectangleButton = hud.AddButtonLarge(buttonID++, "Rectangle", 60 + buttonWidth, 320, 170, 30);
			rectangleButton.Click += new EventHandler(shapeButton_Click);
			squareButton = hud.AddButtonLarge(buttonID++, "Square", 60 + 2 * buttonWidth, 320, 170, 30);
			squareButton.Click += new EventHandler(shapeButton_Click);
			circleButton = hud.AddButtonLarge(buttonID++, "Circle", 60 + 3 * buttonWidth, 320, 170, 30);
			circleButton.Click += new EventHandler(shapeButton_Click);

			sphereButton = hud.AddButtonLarge(buttonID++, "Sphere", 60, 360, 170, 30);
			sphereButton.Click += new EventHandler(shapeButton_Click);
			cubeButton = hud.AddButtonLarge(buttonID++, "Cube", 60 + buttonWidth, 360, 170, 30);
			cubeButton.Click += new EventHandler(shapeButton_Click);

			pentagonButton = hud.AddButtonLarge(buttonID++, "Pentagon", 60, 400, 170, 30);
			pentagonButton.Click += new EventHandler(shapeButton_Click);
			hexagonButton = hud.AddButtonLarge(buttonID++, "Hexagon", 60 + buttonWidth, 400, 170, 30);
			hexagonButton.Click += new EventHandler(shapeButton_Click);
			cylinderButton = hud.AddButtonLarge(buttonID++, "Cylinder", 60 + 2 * buttonWidth, 400, 170, 30);
			cylinderButton.Click += new EventHandler(shapeButton_Click);

			coneButton = hud.AddButtonLarge(buttonID++, "Cone", 60, 440, 170, 30);
			coneButton.Click += new EventHandler(shapeButton_Click);
			rectPrismButton = hud.AddButtonLarge(buttonID++, "Rectangle Prism", 60 + buttonWidth, 440, 170, 30);
			rectPrismButton.Click += new EventHandler(shapeButton_Click);

			// Counters for correct and wrong answers; UpdateStats writes the tallies into their
			// text.
			rightButton = hud.AddButtonLarge(buttonID++, "0", 600, 25, 75, 25);
			wrongButton = hud.AddButtonLarge(buttonID++, "0", 675, 25, 75, 25);
			rightButton.IsVisible = false;
			wrongButton.IsVisible = false;

			rightText = hud.AddStatic(11, "Correct", 600, 10, 75, 10);
			wrongText = hud.AddStatic(12, "Incorrect", 675, 10, 75, 10);
			// The static labels are looked up again by the same ids, 11 and 12, to hide them.
			hud.GetStaticText(11).IsVisible = false;
			hud.GetStaticText(12).IsVisible = false;

			// The shape buttons start hidden, so only Start, Done and How to Play are usable
			// before the first round.
			triangleButton.SetVisible(false);
			rectangleButton.SetVisible(false);
			squareButton.SetVisible(false);
			circleButton.SetVisible(false);
			sphereButton.SetVisible(false);
			cubeButton.SetVisible(false);
			pentagonButton.SetVisible(false);
			hexagonButton.SetVisible(false);
			cylinderButton.SetVisible(false);
			coneButton.SetVisible(false);
			rectPrismButton.SetVisible(false);
		}

		private void shapeButton_Click(object sender, EventArgs e) {
			// Lowercasing turns a label into a Shapes entry, e.g. "Rectangle Prism" becomes
			// "rectangle prism".
			String shape = ((ButtonLarge) sender).GetTextCopy().ToLower();

			RevealCup(shape);
		}

		/// <summary>
		/// A shape not on any cup sets neither _raiseCup nor _raisingCup, so no cup moves and
		/// nothing is judged.
		/// </summary>
		private void RevealCup(String shape) {
			if(shape.Equals(_shape1)) {
				_raiseCup = 1;
			} else if(shape.Equals(_shape2)) {
				_raiseCup = 2;
			} else if(shape.Equals(_shape3)) {
				_raiseCup = 3;
			} else {
				return;
			}

			// FrameMove starts raising the chosen cup on its next call once this flag is set.
			_raisingCup = true;
		}

		private void startButton_Click(object sender, EventArgs e) {
			ModeStart();
		}

		private void helpButton_Click(object sender, EventArgs e) {
			WallabyWay.Common.SpeechUtil.GetInstance().SayPurge("Joey is hiding beneath a cup.");
			WallabyWay.Common.SpeechUtil.GetInstance().SayPurge("Click on the shape word for the cup that Joey is hiding under.");
			WallabyWay.Common.SpeechUtil.GetInstance().SayPurge("Pres the Start button to begin.");
		}

		/**************** game state interface****************/
		public override void InitializeGame() {
		}

		public override void StartGame() {
			// This only stops cup movement; a round itself begins from the Start button.
			ResetGame();
		}

		private void doneButton_Click(object sender, System.EventArgs e) {
			ResetGame();
			GetGameEngine().EndGame();
		}

		/**************** Custom methods ****************/

		private void DropCup() {
			_cupDropping = true;

			_cup1Y = 0;
			_cup2Y = 0;
			_cup3Y = 0;
		}

		private void AssessResults() {
			// This stays empty if _raiseCup is outside 1 to 3.
			String picked = "";

			if(_raiseCup == 1)
				picked = _shape1;
			else if(_raiseCup == 2)
				picked = _shape2;
			else if(_raiseCup == 3)
				picked = _shape3;

			// Example: _raiseCup 2 (the middle cup) wins when _winningCupPosition is 1.
			if(_winningCupPosition == _raiseCup - 1) {
				_correct++;
				ProgressReport.GetInstance().ShapesCorrectOnLevel += 1;
				// A level is passed when the count exceeds five times the level; at level 1 the
				// sixth net correct answer moves to level 2 and resets the count.
				if(ProgressReport.GetInstance().ShapesCorrectOnLevel > _level * 5) {
					// passed level
					ProgressReport.GetInstance().ShapeLevel += 1;
					ProgressReport.GetInstance().ShapesCorrectOnLevel = 0;
					_level = ProgressReport.GetInstance().ShapeLevel;
				}
				// These are per-shape tallies keyed by the answer shape, not by the shape picked.
				HashUtil.IncHashValue(ProgressReport.GetInstance().ShapesCorrect, _winningShape, 1);

				ProgressReport.GetInstance().SaveProgress();

				WallabyWay.Common.SpeechUtil.GetInstance().SayPurge("Great Job! You picked the " + picked + ". Get ready for the next round.");

				// A correct pick starts the next round at once; after a wrong pick the same cups
				// stay and the player can pick again.
				NewGame();
			} else {
				_wrong += 1;
				// Wrong answers make the count net, and it can go below zero, which pushes the
				// next level-up further away.
				ProgressReport.GetInstance().ShapesCorrectOnLevel -= 1;
				HashUtil.IncHashValue(ProgressReport.GetInstance().ShapesWrong, _winningShape, 1);

				WallabyWay.Common.SpeechUtil.GetInstance().SayPurge("Sorry, you picked the " + picked + ". Joey is hiding under the " + _winningShape);
			}

			UpdateStats();
		}

		private void UpdateStats() {
			rightButton.SetText("" + _correct);
			wrongButton.SetText("" + _wrong);

			// Saves after every judged pick, including wrong ones, which do not save earlier in
			// AssessResults.
			ProgressReport.GetInstance().SaveProgress();
		}
	}
}
