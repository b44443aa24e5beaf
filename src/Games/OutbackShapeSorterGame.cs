/*
 * Runs a timed shape hunt. After Start, a kangaroo sprite with an empty cart walks in from the
 * left, and when it passes a set point a board of 16 random shape pictures appears in a black
 * panel, at least three of them the target shape. FrameMove, called repeatedly from outside,
 * drives the walk-in, the running timer and the walk-off. Clicks on target pictures count down to
 * zero, which ends the round, keeps the best time and sends the kangaroo off with a full cart.
 * Past x = 950 a new round starts in the same panel, with difficulty read from the shared progress
 * report.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using WallabyWay.Common;

namespace WallabyWay.Games
{   
    //
    // The Kangaroo will move toward a cart.  A shape will be
    // displayed at the top. The player has to pick out all of the
    // similar shapes in the box provided.
    //
    // When the player is done, the kangaroo will move off the
    // screen carrying the sucessful shapes.
    //
    // After stubbing some shape game ideas I've generalized to the
    // notion of level to control variables that determine how
    // easy/hard the games are for kids of different skill levels.
    //
    // Level 1 - Circles, Squares, Rectangles, Triangles
    // Level 2 - Basic shapes - Spheres, Cubes
    // Level 3 - Advanced Shapes - Hexagons, Cylinders, etc.
    //
    // The starting level for each student would be loaded from a
    // central progress report that is referenced by all of the shape
    // games. We need this so we can adapt to each student's ability
    // to learn the shapes. An advanced player will quickly get
    // bored in the beginning.  We can start more advanced shape
    // learners at a more challenging level.
    //
    public class OutbackShapeSorterGame : Game
    {
        /// <summary>
        /// Created by ModeStart on the Start click and added to the main window, so UnloadGame's
        /// clear removes it.
        /// </summary>
        private Panel _playingField;
        // UI Objects
        private ButtonLarge doneButton;
        private ButtonLarge helpButton;
        private ButtonLarge startButton;
        private ButtonLarge timerButton;
        private ButtonLarge recordLabel;
        private ButtonLarge wordLabel;
        
        // Timing
        private DateTime _startTime;

        // Joey and his cart.
        private int _kanga1StartX = -10;
        /// <summary>
        /// Whole seconds since the board appeared, refreshed only by FrameMove while a round is in
        /// play; FinishGame compares it with the record.
        /// </summary>
        private int _elapsedTimeInSeconds = 0;
        private int _kanga1X = -10;
        private int _kanga1Y = 125;
        private int _kanga1EndX = 200;
        /// <summary>
        /// While true, FrameMove walks the kangaroo in; while false, it runs the timer and the
        /// walk-off.
        /// </summary>
        private bool _moveKanga = false;
        /// <summary>
        /// Pixels added to the kangaroo's x on every FrameMove call, both walking in and walking
        /// off.
        /// </summary>
        private int _dx = 2;

        private Random rnd = new Random(Environment.TickCount);

        private string _mainShape = "";
        private int _level = 1;
        private int _numMainShapes = 0;
        /// <summary>
        /// _inGame marks a board being played and drives the timer; _walkingOff marks the exit walk
        /// after a win.
        /// </summary>
        private bool _inGame = false;
        private bool _walkingOff = false;

        /// <summary>
        /// Int16.MaxValue is what ResetGame and SetupBoard treat as "no record yet", so the record
        /// label stays hidden until a game has been finished once.
        /// </summary>
        private int _recordTime = Int16.MaxValue;
        

        /// <summary>
        /// Each larger pool keeps every shape of the smaller ones, so higher levels add shapes
        /// without removing any.
        /// </summary>
        internal static string[] _shapes1 = 
        {        
            "triangle",
            "rectangle",
            "square",
            "circle",
        };
        internal static string [] _shapes2 =
        {
            "triangle",
            "rectangle",
            "square",
            "circle",
            "sphere",
            "cube",
        };
        internal static string[] _shapes3 =
        {
            "triangle",
            "rectangle",
            "square",
            "circle",
            "sphere",
            "cube",           
            "pentagon",
            "hexagon",
            "cylinder",
            "rectangle prism",
            "cone",
        };

        public OutbackShapeSorterGame(GameEngine engine, MainForm device)
            : base(engine, device)
        {

        }
        
        public override string GetGameKey()
        {            
            return "OUTBACKSHAPESORT";
        }                

        public override string GetGameName()
        {
            return "Outback Shape Sort";
        }                

        public override void LoadTextures()
        {
            // The two cart bitmaps are 159 wide and the kangaroo 128, matching the sprite sizes in
            // LoadSprites.
            AddTexture("kanga128", "sprites/kanga128.bmp", 128, 128);
            AddTexture("cart128", "sprites/cart128.bmp", 159, 128);
            AddTexture("cartfull128", "sprites/cartfull128.bmp", 159, 128);
        }

        public override void LoadSprites()
        {
            // Sprites start parked at -1000, -1000, off the visible area, until FrameMove
            // positions them.
            AddMOBSprite("2kanga1", "kanga128", 128, 128);
            ((MOBSprite)_sprites["2kanga1"]).SetPosition(-1000, -1000);

            AddMOBSprite("3cart1", "cart128", 159, 128);
            ((MOBSprite)_sprites["3cart1"]).SetPosition(-1000, -1000);

            AddMOBSprite("3cartfull1", "cartfull128", 159, 128);
            ((MOBSprite)_sprites["3cartfull1"]).SetPosition(-1000, -1000);
        }

        private void ModePlay()
        {
            ((MOBSprite)_sprites["2kanga1"]).SetPosition( -1000, -1000 );
        }

        private void ModeStart()
        {
            // A 220-high black strip across the full window width, starting at y = 231, that holds
            // the shape pictures.
            _playingField = new Panel();
            _playingField.Width = GetGameEngine().GetMainWindow().Width;
            _playingField.Left = 0;
            _playingField.Top = 231;
            _playingField.BackColor = System.Drawing.Color.Black;
            _playingField.Height = 220;                            
            
            GetGameEngine().GetMainWindow().Controls.Add(_playingField);
            
            ResetGame();
        }
        
        private void ResetGame()
        {
            timerButton.SetVisible(true);
            wordLabel.SetVisible(true);
            // Shown only after at least one finished game has replaced the Int16.MaxValue sentinel.
            if(_recordTime < Int16.MaxValue)
                recordLabel.SetVisible(true);

            // Each round restarts the walk-in from x = -10 and restarts the clock; SetupBoard
            // resets the clock again once the board is ready.
            _kanga1X = _kanga1StartX;
            _moveKanga = true;
            _startTime = DateTime.Now;
            _inGame = true;
            _walkingOff = false;
        }
        
        public override void ProcessKeyEvent(System.Windows.Forms.KeyEventArgs e)
        {
        }
                
        public override void FrameMove(float elapsedTime)
        {
            if (_moveKanga)
            {
                // From -10 in steps of 2, the kangaroo first exceeds 200 at 202, after 106 frames;
                // the cart is drawn 75 pixels to its right.
                _kanga1X += _dx;
                ((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);
                ((MOBSprite)_sprites["3cart1"]).SetPosition(_kanga1X + 75, _kanga1Y );                                
                if ( _kanga1X > _kanga1EndX )
                {
                    _moveKanga = false;
                    // The board is built only once, on the frame that ends the walk-in.
                    SetupBoard();
                }
            }
            else
            {
                if (_inGame)
                {
                    TimeSpan interval = DateTime.Now.Subtract(_startTime);
                    // The cast truncates, so 12.7 seconds shows as 12 seconds; this text is what
                    // FinishGame later speaks.
                    timerButton.SetText("" + (int)interval.TotalSeconds + " seconds");
                    _elapsedTimeInSeconds = (int)interval.TotalSeconds;
                }
                if (_walkingOff)
                {
                    _kanga1X += _dx;
                    ((MOBSprite)_sprites["2kanga1"]).SetPosition(_kanga1X, _kanga1Y);
                    ((MOBSprite)_sprites["3cart1"]).SetPosition(-1000, -1000);
                    ((MOBSprite)_sprites["3cartfull1"]).SetPosition(_kanga1X + 75, _kanga1Y);
                    // The exit walk hides the empty cart and carries the full one; past x = 950
                    // ResetGame starts the next round at once, without another Start click.
                    if (_kanga1X > 950 )
                    {
                        _walkingOff = false;
                        ResetGame();
                    }
                }
            }
        }

        public override void LoadHUD(MainForm hud)
        {                                 
            int buttonIdx = 1;            
         
            // Indices 1 to 6 go to the six HUD buttons in creation order.
            doneButton = hud.AddButtonLarge(buttonIdx++, "Done", 575, 490, 170, 50);
            doneButton.SetHint("Return to the main menu");
            doneButton.Click += new EventHandler(doneButton_Click);

            helpButton = hud.AddButtonLarge(buttonIdx++, "How to Play", 60, 490, 170, 50);
            helpButton.SetHint("Instructions on how to play this game");
            helpButton.Click += new EventHandler(helpButton_Click);

            startButton = hud.AddButtonLarge(buttonIdx++, "Start", 250, 295, 300, 120);
            startButton.SetHint("Click here to start the game");
            startButton.Click += new EventHandler(startButton_Click);

            // The timer, target and record labels stay hidden until ResetGame shows them.
            timerButton = hud.AddButtonLarge(buttonIdx++, "", 300, 60, 200, 50);
            timerButton.SetHint();
            timerButton.SetVisible(false);

            wordLabel = hud.AddButtonLarge(buttonIdx++, "", 300, 5, 200, 50);
            wordLabel.SetHint();
            wordLabel.SetVisible(false);

            recordLabel = hud.AddButtonLarge(buttonIdx++, "", 250, 490, 300, 50);            
            recordLabel.SetVisible(false);
            recordLabel.SetHint("Fastest time; click this button to hear the fastest time");
        }

        private void helpButton_Click(object sender, System.EventArgs e)
        {
            SpeechUtil.GetInstance().SayPurge("Help Joey fill his cart with the correct shapes.");
            SpeechUtil.GetInstance().SayPurge("After you hear the shape Joey needs, find and click on all the shapes as quickly as possible.");
            SpeechUtil.GetInstance().SayPurge("Press the Start button to begin.");
            SpeechUtil.GetInstance().SayPurge("Good luck!");
        }

        private void startButton_Click(object sender, System.EventArgs e)
        {
            // Hiding Start keeps ModeStart, and with it a second panel, from being created again
            // while the round loop runs.
            startButton.SetVisible(false);
            ModeStart();
        }
        
        public override void InitializeGame()
        {            
            
        }

        public override void StartGame()
        {            
            ((MOBSprite)_sprites["2kanga1"]).SetPosition(-1000, -1000);
            ((MOBSprite)_sprites["3cart1"]).SetPosition(-1000, -1000);
            ((MOBSprite)_sprites["3cartfull1"]).SetPosition( -1000, -1000);
            // Sprites are parked and the labels hidden so each visit begins idle, waiting for the
            // Start click.
            timerButton.SetVisible(false);
            wordLabel.SetVisible(false);
            recordLabel.SetVisible(false);

            _moveKanga = false;
            _inGame = false;
            _walkingOff = false;
        }

        private void doneButton_Click(object sender, System.EventArgs e)
        {
            GetGameEngine().EndGame();
        }
        
        private void SetupBoard()
        {            
            // The level is read again for every board, so a change in the progress report applies
            // from the next round.
            _level = ProgressReport.GetInstance().ShapeLevel;

            _mainShape = SelectShape();
            
            if (_recordTime < Int16.MaxValue)
            {
                recordLabel.SetText("Best time: " + _recordTime + " seconds");                
            }
            
            // The plural is made by appending s, for example circles or rectangle prisms.
            wordLabel.SetText(_mainShape + "s");
            
            SpeechUtil.GetInstance().SayPurge("Click on all the " + _mainShape + "s to fill Joey's cart. Go!");

            int numCntr = 0;
            // Whole boards are redrawn until at least three of the 16 pictures match the target;
            // at level 3 a picture matches with a 1 in 11 chance, about 1.5 matches per board on
            // average, so a board often needs several passes.
            do
            {
                numCntr = 0;
                _playingField.Controls.Clear();

                int x = 70;
                int y = 40;

                for (int i = 0; i < 16; i++)
                {
                    string currentShape = SelectShape();
                    if ( currentShape.Equals(_mainShape) )
                    {
                        numCntr++;
                    }
                    PlaceShape(currentShape, x, y);
                    x += 80;
                    // With a window 800 wide, wrapping happens once x passes 650, giving eight
                    // pictures per row at x = 70 to 630 and two rows at y = 40 and 120.
                    if (x > GetGameEngine().GetMainWindow().Width - 150)
                    {
                        y += 80;
                        x = 70;
                    }
                }                
            }
            while ( numCntr < 3 );
            // The click countdown starts from the exact number of targets placed on the final
            // board.
            _numMainShapes = numCntr;
            // The clock restarts here so the walk-in time is not counted.
            _startTime = DateTime.Now;
        }

        private void PlaceShape(string shape, int x, int y)
        {
            // Next(5) + 1 picks variant 1 to 5 of the shape's picture, so each shape needs five
            // files named shape-n.bmp; Image.FromFile throws if one is missing.
            int rndPick = rnd.Next( 5 ) + 1;            
            PictureBox pictureBox = new PictureBox();
            pictureBox.Image = Image.FromFile("sprites/shapes/" + shape + "-" + rndPick + ".bmp");
            pictureBox.Width = 50;
            pictureBox.Height = 50;
            pictureBox.Top = y;
            pictureBox.Left = x;
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            // The Tag keeps the shape name that the click handler compares with the target.
            pictureBox.Tag = shape;            
            pictureBox.Click += new EventHandler(pictureBox_Click);
            _playingField.Controls.Add( pictureBox );
        }

        void pictureBox_Click(object sender, EventArgs e)
        {
            PictureBox p = (PictureBox) sender;
            String shape = (String)p.Tag;
            if (shape.Equals(_mainShape)) 
            {
                // Hidden pictures take no further clicks, so each target counts once; clicks on
                // other shapes are ignored.
                p.Visible = false;
                _numMainShapes--;
                if (_numMainShapes == 0)
                {
                    FinishGame();
                }
            }
        }

        private void FinishGame()
        {
            // Clearing the panel and switching from _inGame to _walkingOff stops the timer and
            // starts the exit walk on the next FrameMove.
            _playingField.Controls.Clear();
            _walkingOff = true;
            _inGame = false;

            SpeechUtil.GetInstance().SayPurge("Great job! You found all the " + _mainShape + "s in only " + timerButton.GetTextCopy());
            // The first finish always beats the Int16.MaxValue (32767) starting value; the time
            // compared is the last one FrameMove wrote, which is also the text just spoken.
            if (_elapsedTimeInSeconds < _recordTime)
            {
                _recordTime = _elapsedTimeInSeconds;
                SpeechUtil.GetInstance().SayPurge("A new record!");                  
            }
        }

        private string SelectShape()
        {
            // Any level other than 1 or 2, including 0 or values above 3, draws from the level 3
            // pool.
            switch (_level)
            {
                case 1:
                    return _shapes1[rnd.Next(_shapes1.Length)];
                case 2:
                    return _shapes2[rnd.Next(_shapes2.Length)];
                case 3:
                    return _shapes3[rnd.Next(_shapes3.Length)];
                default:
                    return _shapes3[rnd.Next(_shapes3.Length)];                    
            }            
        }
    }
}
