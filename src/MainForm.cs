/*
 * Hosts the game and drives its loop. On load it creates the GameEngine with the form passed as
 * both arguments, then has the current game initialise, load textures, sprites and the HUD, and
 * start, in that order. Each timer tick passes the milliseconds since the previous tick to
 * FrameMove and MoveAllSprites, then invalidates the form so that Paint calls DrawAllSprites. Key
 * presses go to ProcessKeyEvent. Buttons and static texts are stored by index and added as child
 * controls.
 */
using System;
using System.Windows.Forms;

using WallabyWay.Common;


namespace WallabyWay
{
    public partial class MainForm : Form, IGameBoard
    {
        private GameEngine _gameEngine;
        /// <summary>
        /// Entries keyed by index, and they stay here after RemoveAllControls clears the form's
        /// children.
        /// </summary>
        System.Collections.Hashtable _largeButtons = new System.Collections.Hashtable();
        System.Collections.Hashtable _staticText = new System.Collections.Hashtable();
        /// <summary>
        /// MaxValue marks that no tick has run yet.
        /// </summary>
        DateTime prevTime = DateTime.MaxValue;
        float timeToAdvance = 0.0f;
        bool movingSpriteEnabled = true;
        float fps = 30;
        
        public MainForm()
        {
            InitializeComponent();
        }
        
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            GameEngine.GetInstance().GetCurrentGame().ProcessKeyEvent(e);
        }

        public void RemoveAllControls()
        {
            this.Controls.Clear();
            // The form takes the focus back from the removed control, so its KeyDown still sees keys.
            this.Focus();
        }

        public Common.ButtonLarge AddButtonLarge(int buttonIdx, string label, int x, int y, int w, int h)
        {
            ButtonLarge button = new ButtonLarge(label, x, y, w, h);
            // Reusing an index replaces the lookup entry, but the earlier button remains on the
            // form.
            _largeButtons[buttonIdx] = button;
            this.Controls.Add(button);
            return button;
        }
        public Common.StaticText AddStatic(int buttonIdx, string label, int x, int y, int w, int h)
        {
            StaticText s = new StaticText(label, x, y, w, h);
            _staticText[buttonIdx] = s;
            this.Controls.Add(s);
            return s;
        }

        public StaticText GetStaticText(int idx)
        {
            // An index that was never added gives null.
            return (StaticText)_staticText[idx];
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The engine must be created before GetInstance is called, and the game steps below
            // depend on running in this order.
            GameEngine.CreateGameEngine(this, this);
            this._gameEngine = GameEngine.GetInstance();

            this._gameEngine.GetCurrentGame().InitializeGame();
            this._gameEngine.GetCurrentGame().LoadTextures();
            this._gameEngine.GetCurrentGame().LoadSprites();
            this._gameEngine.GetCurrentGame().LoadHUD(this);
            this._gameEngine.GetCurrentGame().StartGame();
        }

        /// <summary>
        /// The body is empty, so calls have no effect.
        /// </summary>
        public void SetGame(string game)
        {
        }

        /// <summary>
        /// Both getters return this form, so the HUD and the main window are the same object.
        /// </summary>
        public MainForm GetHUD()
        {
            return this;
        }

        public MainForm GetMainWindow()
        {
            return this;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // The first tick only records the time, so no frame runs with an undefined elapsed
                // time.
                if (prevTime == DateTime.MaxValue)
                {
                    prevTime = DateTime.Now;
                    return;
                }

                var clock = DateTime.Now;
                // For example, ticks at 100 ms and 133 ms give 33.
                var timeElapsedMs = (float) clock.Subtract(prevTime).TotalMilliseconds;
                prevTime = clock;

                GameEngine.GetInstance().GetCurrentGame().FrameMove(timeElapsedMs);
                if (movingSpriteEnabled)
                {
                    GameEngine.GetInstance().GetCurrentGame().MoveAllSprites(timeElapsedMs);
                }

                // This queues a repaint, which runs MainForm_Paint and draws the sprites after
                // they have moved.
                this.Invalidate();

                timeToAdvance -= timeElapsedMs;
                if (timeToAdvance < 0)
                {
                    timeToAdvance += 1 / fps;
                }

            }
            catch (Exception)
            {
                Console.Write(" ");
            }
        }

        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Any exception raised while drawing is caught and ignored, leaving the frame as
                // drawn up to that point.
                GameEngine.GetInstance().GetCurrentGame().DrawAllSprites(e);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is the handler wired to KeyDown, and KeyPreview lets the form see keys before child
        /// controls do.
        /// </summary>
        private void MainForm_KeyDown_1(object sender, KeyEventArgs e)
        {
            GameEngine.GetInstance().GetCurrentGame().ProcessKeyEvent(e);
        }
    }
}
