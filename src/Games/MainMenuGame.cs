/*
 * Builds the main menu: a logo sprite, a heading-and-button list of the learning games, and a
 * progress report link. Each game button records this menu's key "MAINMENU" as the return game and
 * then makes the engine switch to that game's key. The menu does nothing each frame and reacts to
 * no keys, so the buttons and the link are its only inputs. LoadHUD lays out the controls top to
 * bottom with a running vertical offset and a running control id.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using WallabyWay.Common;
using System.Resources;

namespace WallabyWay.Games
{
    public class MainMenuGame : Game
    {
        public MainMenuGame(GameEngine engine, MainForm device)
            : base(engine, device)
        {
        }

        /// <summary>
        /// Key that the click handlers below pass to SetReturnGame, so changing it changes where
        /// every launched game is sent back to.
        /// </summary>
        public override string GetGameKey()
        {
            return "MAINMENU";
        }

        public override string GetGameName()
        {
            return "";
        }

        /// <summary>
        /// Registers the logo bitmap under the key "wwlogo" at 387 by 373 pixels.
        /// </summary>
        public override void LoadTextures()
        {
            AddTexture("wwlogo", @"sprites/wallabywaylogo.bmp", 387, 373);
        }

        /// <summary>
        /// Builds the logo sprite from the texture named "wwlogo", so that texture must already be
        /// registered under that exact key. The cast to MOBSprite is what makes SetPosition
        /// reachable; the logo is placed once at (350, 70).
        /// </summary>
        public override void LoadSprites() {  
            AddMOBSprite("wwlogo", "wwlogo", 387, 373);
            ((MOBSprite)_sprites["wwlogo"]).SetPosition(350, 70);
        }

        /// <summary>
        /// No key has a case, so every key press falls through to default and is ignored.
        /// </summary>
        public override void ProcessKeyEvent(KeyEventArgs e)
        {
            switch (e.KeyCode) { 
                default:
                    break;
            }
        }

        /// <summary>
        /// The menu holds no state that changes over time, so there is nothing to update per frame.
        /// </summary>
        public override void FrameMove(float elapsedTime)
        {

        }

        /// <summary>
        /// Stacks the controls at x = 20, each 250 wide. A heading adds 30 to top and a button adds
        /// 35. Traced from top = 5: Sight Words heading at 5, its three buttons at 35, 70 and 105,
        /// Shapes heading at 140, its buttons at 170 to 240, Math at 275, Koala Canvas at 440. top
        /// ends at 475 and is not used after that.
        /// </summary>
        public override void LoadHUD(MainForm hud)
        {
            // Each AddStatic or AddButtonLarge call takes the next id. The four headings and nine
            // buttons use ids 1 to 13.
            int cId = 1;
            int top = 5;

            hud.AddStatic(cId++, "Sight Words", 20, top, 250, 30);
            top += 30;

            // One hint string is reused: each button's hint is set before the variable is
            // overwritten for the next button.
            string hint = "For students who are learning little-to-no sight words yet, start in Sight Word Review to learn their first set of sight words.  As students advance, they will encounter sight words they have learned in Sight Word Review in the " +
                          "Joey Jump game. Students ready for a more rigorous challenge should go straight to Joey Jump. Students that have learned all of their words in Sight Word Review AND Joey Jump are ready to advance to Sight Word Sprint.  Some students who progress quickly may encounter repeat word sets in these games, but the vast majority of students will learn new sight words or repeat words slightly different presentation.";

            ButtonLarge swr = hud.AddButtonLarge(cId++, "Sight Word Review", 20, top, 250, 30);
            swr.SetHint(hint);
            swr.Click += new EventHandler(swrbutton_Click);

            top += 35;

            hint = "Students who do not have any words mastered OR have only worked through a couple of words in Sight Word Review should start with Sight Word Review. Advanced students can go right into Joey Jump to start learning sight words.";

            ButtonLarge jj = hud.AddButtonLarge(cId++, "Joey Jump", 20, top, 250, 30);
            jj.SetHint(hint);
            jj.Click += new EventHandler(jjbutton_Click);

            top += 35;

            // An empty hint is passed to Sight Word Sprint rather than leaving SetHint out.
            hint = "";

            ButtonLarge sws = hud.AddButtonLarge(cId++, "Sight Word Sprint", 20, top, 250, 30);
            sws.SetHint(hint);
            sws.Click += new EventHandler(swsbutton_Click);

            top += 35;

            hud.AddStatic(cId++, "Shapes", 20, top, 250, 30);
            top += 30;

            hint = "Shape Review gives students a pre, mid, and post assessment of their shape sorting recognition.  Assessments, such as pre, will help educators " +
                   "understand the best first game to have the student play in each skill set.  Rather than starting a student off in Outback Shape Sort where " +
                   "they sort four shapes at a time, Shape Review will introduce each new shape independently.  After experiencing the new shape in " +
                   "Outback Shape Sort a number of times, the students then can repeat the sort in Joey's Shape Sort";

            ButtonLarge shaper = hud.AddButtonLarge(cId++, "Shape Review", 20, top, 250, 30);
            shaper.SetHint(hint);
            shaper.Click += new EventHandler(shaperbutton_Click);

            top += 35;

            hint = "Having students who don't have shape sorting mastered go through Where's Joey before any other shape sorting games could help them mimic each step of the neurological process.";

            ButtonLarge wheresjoey = hud.AddButtonLarge(cId++, "Where's Joey?", 20, top, 250, 30);
            wheresjoey.SetHint(hint);
            wheresjoey.Click += new EventHandler(wheresjoeybutton_Click);

            top += 35;

            hint = "Outback Shape Sort will start the students on shape sorting.  The game uses both visual (changes in outline of the shapes) and auditory (providing each new set of shapes with the name of each shape) cues.  After looking across the various visuals, students can repeat the sorts without any support in Where's Joey.";

            ButtonLarge obss = hud.AddButtonLarge(cId++, "Outback Shape Sort", 20, top, 250, 30);
            obss.SetHint(hint);
            obss.Click += new EventHandler(obssbutton_Click);

            top += 35;

            hud.AddStatic(cId++, "Math", 20, top, 250, 30);
            top += 30;

            hint = "Number Review will first test students to see which numbers they know, which will help teachers know where to start a student in number sorting. " +
                   "Number Review can be set to give all of the questions associated with the Set-To-Go group, so that the instructor can monitor all of the " +
                   "numbers presented at the same time.";

            ButtonLarge numr = hud.AddButtonLarge(cId++, "Number Review", 20, top, 250, 30);
            numr.SetHint(hint);
            numr.Click += new EventHandler(numrbutton_Click);

            top += 35;

            hint = "For students who do not have any math mastered or are new to Play-to-Learn, start with Judging Joey Jump.  Instructional Design of the " +
                   "Play-to-Learn Games is built in a way that students who enter the game will start with Set-To-Go 1.  The initial set in Judging Joey Jump " +
                   "is Dots Low, which can have apparent quantities of 1-5.  If students cannot or are inconsistent with responding to apparent quantities of 1-5, " +
                   "then they should start in Boomerang Barrage.";

            ButtonLarge judgingjj = hud.AddButtonLarge(cId++, "Judging Joey Jump", 20, top, 250, 30);
            judgingjj.SetHint(hint);
            judgingjj.Click += new EventHandler(judgingjjbutton_Click);

            top += 35;

            hint = "For students who do not demonstrate any skill with apparent quantities of 1-5, they should start in Boomerang Barrage. Students " +
                   "who are ready to move to each increasing Set-To-Go will be promoted to new questions based upon their correct responses in the game. " +
                   "Students can be required to achieve a 75% or 85% fluency threshold before being promoted to a new set.";

            ButtonLarge bb = hud.AddButtonLarge(cId++, "Boomerang Barrage", 20, top, 250, 30);
            bb.SetHint(hint);
            bb.Click += new EventHandler(bbbutton_Click);

            top += 35;

            hud.AddStatic(cId++, "Composition", 20, top, 250, 30);
            top += 30;

            hint = "When students enter Koala Canvas, the default instructional design of the game will start the student with a preplanned template.  " +
                   "For events in a story, the sentence builder is a suggested starting point.  For writing a paragraph about productive behaviors, it is " +
                   "suggested that the students start with experiential prompts.  For writing a paragraph about experiences, students should start with " +
                   "Pyramid Paragraph. The teacher has the option to override these pre-planned plans.";

            ButtonLarge koalac = hud.AddButtonLarge(cId++, "Koala Canvas", 20, top, 250, 30);
            koalac.SetHint(hint);
            koalac.Click += new EventHandler(kcbutton_Click);

            top += 35;
             
            // Make the link label                  
            LinkLabel linkLabel1 = new LinkLabel();
            linkLabel1.Text = "Progress Report";
            // With DockStyle.Bottom, WinForms layout places the label along the window's bottom
            // edge and sizes its width to fit. The Top, Left and Width set after this take effect
            // only if docking is removed.
            linkLabel1.Dock = DockStyle.Bottom;
            linkLabel1.Top = 535;                  
            linkLabel1.Left = 20;                
            linkLabel1.Width = 150;             
            linkLabel1.Height = 20;              
            linkLabel1.TextAlign = ContentAlignment.MiddleCenter;
            linkLabel1.LinkColor = Color.White;
            linkLabel1.BackColor = Color.Green;
            // This handler and linkLabel_Click are both attached to Click and run in the order
            // added. prbutton_Click has an empty body, so the report dialog comes only from
            // linkLabel_Click.
            linkLabel1.Click += new EventHandler(prbutton_Click);
            linkLabel1.ForeColor = Color.White;
            _engine.GetMainWindow().Controls.Add(linkLabel1);                    
                                                 
            // Process the click event   
            linkLabel1.Click += new EventHandler(linkLabel_Click);
        }
        /// <summary>
        /// Opens the progress report as a modal dialog owned by the main window, which blocks until
        /// it is closed. A form shown with ShowDialog is not disposed when it closes, so the
        /// explicit Dispose afterwards releases it.
        /// </summary>
        private void linkLabel_Click(object sender, EventArgs e)
        {
            ProgressReportForm frmProgressReport = new ProgressReportForm();
            frmProgressReport.ShowDialog(_engine.GetMainWindow());
            frmProgressReport.Dispose();
        }

        /// <summary>
        /// Has an empty body, so clicking the link does nothing here.
        /// </summary>
        private void prbutton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each game handler follows the same two steps. It records this menu's key as the return
        /// game first, so the value is already set when the engine changes to the new game. The
        /// game key string must match the key under which the engine registers that game.
        /// </summary>
        private void obssbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("OUTBACKSHAPESORT");
        }

        /// <summary>
        /// Launches "WHERESJOEY", with this menu as the return game.
        /// </summary>
        private void wheresjoeybutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("WHERESJOEY");
        }

        /// <summary>
        /// Launches "KOALACANVAS", the handler for the Koala Canvas button.
        /// </summary>
        private void kcbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("KOALACANVAS");
        }

        /// <summary>
        /// Launches "SIGHTWORDSPRINT", the handler for the Sight Word Sprint button.
        /// </summary>
        private void swsbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("SIGHTWORDSPRINT");
        }

        /// <summary>
        /// Launches "JOEYJUMP", with this menu as the return game.
        /// </summary>
        private void jjbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("JOEYJUMP");
        }

        /// <summary>
        /// Launches "BOOMERANGBARRAGE", the handler for the Boomerang Barrage button.
        /// </summary>
        private void bbbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("BOOMERANGBARRAGE");
        }
        /// <summary>
        /// Launches "SIGHTWORDREVIEW", the handler for the first button in the list.
        /// </summary>
        private void swrbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("SIGHTWORDREVIEW");
        }

        /// <summary>
        /// Launches "NUMBERREVIEW", the handler for the Number Review button.
        /// </summary>
        private void numrbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("NUMBERREVIEW");
        }

        /// <summary>
        /// Launches "JUDGINGJOEYJUMP", with this menu as the return game.
        /// </summary>
        private void judgingjjbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("JUDGINGJOEYJUMP");
        }

        /// <summary>
        /// Launches "SHAPEREVIEW", the handler for the Shape Review button.
        /// </summary>
        private void shaperbutton_Click(object sender, EventArgs e)
        {
            GetGameEngine().SetReturnGame(GetGameKey());
            GetGameEngine().SetCurrentGame("SHAPEREVIEW");
        }

        /// <summary>
        /// The menu sets up nothing beyond its textures, sprites and hud, so this is left empty.
        /// </summary>
        public override void InitializeGame()
        {

        }

        /// <summary>
        /// No round or timer starts for the menu, so this is left empty.
        /// </summary>
        public override void StartGame()
        {
        }
    }
}
