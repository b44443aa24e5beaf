/*
 * Implements a drawing activity as a Game: LoadHUD builds the whole screen, with a paint canvas, a
 * caption text box, a two-column palette of color swatches and large buttons, and wires each
 * control to a handler in this class. After that, everything happens through control events, since
 * the frame, key, texture, sprite and start hooks do nothing. Clicking a swatch passes its
 * BackColor to the canvas as the brush color. Say speaks the caption, Save speaks a confirmation
 * and hands the canvas bitmap and trimmed caption to ProgressReport, and Done asks the engine to
 * end the game. The handlers read paintCanvas and captionBox, so LoadHUD must have run before any
 * of them fires.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WallabyWay.Common;
using WallabyWay.Common.Widgets;
using SpeechLib;

namespace WallabyWay.Games
{
	/// <summary>
	/// Summary description for KoalaCanvasGame.
	/// </summary>
	public class KoalaCanvasGame : Game
	{
		/// <summary>
		/// Large buttons created through the hud in LoadHUD; each Click is routed to the matching
		/// handler below.
		/// </summary>
		private ButtonLarge doneButton = null;
		private ButtonLarge helpButton = null;
		private ButtonLarge startButton = null;
		/// <summary>
		/// Sits to the right of the caption box and speaks its text.
		/// </summary>
		private ButtonLarge sayButton = null;
		private ButtonLarge saveButton = null;
		/// <summary>
		/// Drawing surface; LoadHUD adds it straight to the engine's main window rather than
		/// through the hud, and saveButton_Click reads its bitmap.
		/// </summary>
		private PaintCanvas paintCanvas = null;
		/// <summary>
		/// Caption text, spoken as-is by Say and stored trimmed alongside the drawing by Save.
		/// </summary>
		private TextBox captionBox = null;
		/// <summary>
		/// Reused for every swatch while LoadHUD builds the palette, so afterwards it refers only
		/// to the last panel created; the click handler identifies the clicked swatch from sender
		/// instead.
		/// </summary>
		private Panel paletteSwatch;

		public KoalaCanvasGame(GameEngine engine, MainForm device) : base(engine, device)
		{
		}

		public override string GetGameKey()
		{
			return("KOALACANVAS");
		}

		public override string GetGameName()
		{
			return("Koala Canvas");
		}

		/// <summary>
		/// The switch has only a default branch, so every key is ignored here.
		/// </summary>
		public override void ProcessKeyEvent(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
			    default:
					break;
			}
		}

		/// <summary>
		/// Nothing changes per frame; the screen updates only through control events.
		/// </summary>
		public override void FrameMove(float elapsedTime)
		{
		}

		/// <summary>
		/// Initialization, textures and sprites are all empty, because every visible element is a
		/// WinForms control created in LoadHUD.
		/// </summary>
		public override void InitializeGame()
		{
		}

		public override void LoadTextures()
		{
		}

		public override void LoadSprites()
		{
		}

		public override void LoadHUD(MainForm hud)
		{
			// Ids are handed out in creation order: Done gets 1, How to Play 2, Save 3 and Say 4.
			int widgetId = 1;

			// Load buttons
			doneButton = hud.AddButtonLarge(widgetId++, "Done", 575, 490, 170, 50);
			doneButton.Click += new EventHandler(this.doneButton_Click);

			// The three bottom buttons share y 490 and size 170x50; x values of 60, 320 and 575
			// put How to Play on the left, Save in the centre and Done on the right.
			helpButton = hud.AddButtonLarge(widgetId++, "How to Play", 60, 490, 170, 50);
            helpButton.Click += new EventHandler(this.helpButton_Click);

			saveButton = hud.AddButtonLarge(widgetId++, "Save", 320, 490, 170, 50);
			saveButton.Click += new EventHandler(this.saveButton_Click);

			// The canvas covers x 160 to 750 and y 40 to 340, to the right of the palette column.
			paintCanvas = new PaintCanvas();
			paintCanvas.Size = new Size(590, 300);
			paintCanvas.Location = new Point(160, 40);
			paintCanvas.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paintCanvas.BackColor = Color.Cornsilk;
			this._engine.GetMainWindow().Controls.Add(paintCanvas);
			paintCanvas.BeginPainting();

			// The caption area covers x 50 to 650 and y 370 to 450, below the canvas; Multiline
			// with 24 pt Arial lets a sentence wrap within the 80 px height.
			captionBox = new TextBox();
			captionBox.Multiline = true;
			captionBox.Size = new Size(600, 80);
			captionBox.Location = new Point(50, 370);
			captionBox.Font = new Font("Arial", 24);
			captionBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			captionBox.BackColor = Color.White;
			this._engine.GetMainWindow().Controls.Add(captionBox);
			captionBox.MouseEnter += new EventHandler(captionBox_MouseEnter);

			// Placed at x 670 to 760 with the caption box's 80 px height, so the box and button
			// form one row.
			sayButton = hud.AddButtonLarge(widgetId++, "Say", 670, 370, 90, 80);
			sayButton.Click += new EventHandler(this.sayButton_Click);

			// Red
			paletteSwatch = new Panel();
			// Twenty swatches follow in ten rows of two: x is 50 or 100, and y starts at 40 and
			// rises in steps of 30, so the last row at y 310 ends at 340, level with the bottom of
			// the canvas. Only BackColor differs between them, and it is the color a swatch
			// applies; Resource1.palette is drawn over it as the background image.
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 40);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Red;
			paletteSwatch.BackgroundImage = Resource1.palette;
			// Every swatch shares this one handler, which tells them apart by sender.
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			// Added to the main window directly, like the canvas and caption box.
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 40);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Blue;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 70);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Yellow;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 70);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Green;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 100);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Magenta;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 100);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Brown;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 130);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Black;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 130);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.BurlyWood;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 160);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Orange;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 160);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Pink;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 190);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.SkyBlue;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 190);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Silver;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 220);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.LawnGreen;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 220);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.LightBlue;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 250);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.IndianRed;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 250);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Gold;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 280);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.DarkSlateGray;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 280);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.DarkSeaGreen;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(50, 310);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Aqua;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);

			// Last swatch; once it is added, the paletteSwatch field refers to this Navy panel.
			paletteSwatch = new Panel();
			paletteSwatch.Size = new Size(50, 30);
			paletteSwatch.Location = new Point(100, 310);
			paletteSwatch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			paletteSwatch.BackColor = Color.Navy;
			paletteSwatch.BackgroundImage = Resource1.palette;
			paletteSwatch.Click += new EventHandler(this.paletteSwatch_Click);
			this._engine.GetMainWindow().Controls.Add(paletteSwatch);
		}

		private void captionBox_MouseEnter(object sender, System.EventArgs e)
		{
			// Moving focus here on hover routes keystrokes to the caption without the user having
			// to click the box first.
			captionBox.Focus();
		}

		private void paletteSwatch_Click(object sender, System.EventArgs e)
		{
			// The cast relies on sender being one of the swatch Panels wired in LoadHUD; for
			// example, clicking the swatch at (100, 40) passes Color.Blue to the canvas.
			Panel colorPanel = (Panel) sender;

			paintCanvas.SetBrushColor(colorPanel.BackColor);
		}

		public override void StartGame()
		{
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			// The instructions are spread over three SayPurge calls in the order written; the
			// first fragment ends with a space and runs on into the second.
			SpeechUtil.GetInstance().SayPurge("Draw a picture. Then write a sentence that describes your picture ");
			SpeechUtil.GetInstance().SayPurge("in the box below the picture.  Press the Say button to have it repeat what you typed.");
			SpeechUtil.GetInstance().SayPurge("Press the save button in the bottom of the screen to save your drawing.");
		}

		private void doneButton_Click(object sender, System.EventArgs e)
		{
			// Returns control to the engine, which ends this game.
			this.GetGameEngine().EndGame();
		}

		private void startButton_Click(object sender, System.EventArgs e)
		{
		}

		private void sayButton_Click(object sender, System.EventArgs e)
		{
			// Speaks the caption exactly as typed, without the trimming that the save path
			// applies.
			SpeechUtil.GetInstance().Say(captionBox.Text);
		}

		private void saveButton_Click(object sender, System.EventArgs e)
		{
			// The confirmation is spoken before SaveDrawing is called; the caption loses leading
			// and trailing whitespace before it is stored with the canvas bitmap.
			SpeechUtil.GetInstance().Say("Your picture was saved.");
			ProgressReport.GetInstance().SaveDrawing(paintCanvas.GetBitmap(), captionBox.Text.Trim());
		}


	}
}
