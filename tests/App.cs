using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WallabyWay;
using WallabyWay.Common;
using WallabyWay.Games;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WallabyWay.Tests
{
    /// <summary>
    /// Every test starts the program first, before anything reads the progress report.
    /// </summary>
    public abstract class AppTest
    {
        protected AppTest()
        {
            App.Run(() => { });
        }
    }

    /// <summary>
    /// The program as Program.Main starts it, on a UI thread of its own, in the test output folder
    /// with no saved progress; what the speech stand-in says is read from standard output.
    /// </summary>
    public static class App
    {
        public static MainForm Form;
        static StringWriter _heard = new StringWriter();
        static int _mark;

        static App()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (Directory.Exists("progress"))
                Directory.Delete("progress", true);
            Console.SetOut(TextWriter.Synchronized(_heard));
            // The UI thread must not touch App's statics before this constructor ends.
            ManualResetEvent idle = new ManualResetEvent(false);
            MainForm form = null;
            Thread ui = new Thread(() =>
            {
                // As Program.Main does.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                form = new MainForm();
                Application.Idle += (sender, e) => idle.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            idle.WaitOne(30000);
            Form = form;
        }

        public static void Run(Action action)
        {
            Form.Invoke(action);
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public static Game Game
        {
            get { return Run(() => GameEngine.GetInstance().GetCurrentGame()); }
        }

        /// <summary> Starts a game as its menu button does; what was said before is forgotten. </summary>
        public static Game Open(string key)
        {
            Heard();
            Run(() =>
            {
                GameEngine.GetInstance().SetReturnGame("MAINMENU");
                GameEngine.GetInstance().SetCurrentGame(key);
            });
            return Game;
        }

        /// <summary> What was spoken since the last call, a line each. </summary>
        public static string[] Heard()
        {
            string all = _heard.ToString();
            string said = all.Substring(_mark);
            _mark = all.Length;
            return said.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static ButtonLarge Button(string label)
        {
            return Run(() => Form.Controls.OfType<ButtonLarge>().First(b => b.Label == label));
        }

        /// <summary> Raises a control's event as Windows Forms does, through its On... method. </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            Run(() => typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { e }));
        }

        public static void Click(Control control)
        {
            Raise(control, "OnClick", EventArgs.Empty);
        }

        public static MOBSprite Sprite(Game game, string name)
        {
            return (MOBSprite)((System.Collections.IDictionary)Field(game, "_sprites"))[name];
        }

        public static void Click(string label)
        {
            Click(Button(label));
        }

        /// <summary> Runs frames as the main window's timer does until the condition holds. </summary>
        public static void FramesUntil(Func<bool> done, int maxFrames = 5000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (Run(() =>
                {
                    Game game = GameEngine.GetInstance().GetCurrentGame();
                    game.FrameMove(10);
                    game.MoveAllSprites(10);
                    return done();
                }))
                    return;
            }
            throw new Exception("frames ran out");
        }

        public static object Field(object obj, string name)
        {
            return Run(() => obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj));
        }

        /// <summary>
        /// A new report, read from progress/student.dat; what its reading logs is not heard.
        /// </summary>
        public static ProgressReport Saved()
        {
            return Run(() =>
            {
                int length = _heard.GetStringBuilder().Length;
                ProgressReport saved = new ProgressReport();
                _heard.GetStringBuilder().Length = length;
                return saved;
            });
        }
    }
}
