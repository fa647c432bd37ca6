/*
 * Drives the menus with key presses through GameHost and checks the screen, the selected item, the
 * item text and the settings they change. It also reads sound category volumes, which SoundTests
 * uses too. One test starts the built program as a separate process and sends it real key events
 * with xdotool.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Pong.Tests
{
    public class MenuTests
    {
        [Fact]
        public void Start_SplashGivesWayToTitleMenuAfterThreeSeconds()
        {
            GameHost.Run(() =>
            {
                Assert.True(GameHost.bStartedOnSplash);
                // The splash lasts 178 to 181 frames, allowing a frame or two either way.
                Assert.InRange(GameHost.iSplashFrames, 178, 181);
                GameHost.ToTitle();
                Assert.Equal((int)cMenu.SCREENS.S_TITLE, GameHost.CurrentScreen());
                Assert.Equal(new[] { "Trial Mode", "Multiplayer", "Options", "Credits", "Quit" },
                             Program.game.Menu.Screens[0].Items.Select(i => i.Text));
                // Title music is already playing once the title menu is reached.
                Assert.True(Program.game.GameMenu.MusicCue.IsPlaying);
            });
        }

        [Fact]
        public void TitleMenu_DownEnterOpensOptionsAndCreditsAndBack()
        {
            GameHost.Run(() =>
            {
                GameHost.ToTitle();
                cMenuScreen Title = Program.game.Menu.Screens[0];

                GameHost.Press(Keys.Down, Keys.Down);
                Assert.Equal(2, Title.iCurrentSelection);
                // Selection wraps: from 2, three presses of Up go 1, 0, then to the last item, 4.
                GameHost.Press(Keys.Up, Keys.Up, Keys.Up);
                Assert.Equal(4, Title.iCurrentSelection);
                // Three presses of Down wrap from 4 back through 0 and 1 to Options at 2.
                GameHost.Press(Keys.Down, Keys.Down, Keys.Down);

                GameHost.Press(Keys.Enter);
                Assert.Equal((int)cMenu.SCREENS.S_OPTIONS, GameHost.CurrentScreen());
                GameHost.Press(Keys.Escape);
                Assert.Equal((int)cMenu.SCREENS.S_TITLE, GameHost.CurrentScreen());

                // Options is at index 2, yet Credits is reached with three Downs from the start,
                // so the title selection is back at 0 after returning.
                GameHost.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                Assert.Equal((int)cMenu.SCREENS.S_CREDITS, GameHost.CurrentScreen());
                GameHost.Press(Keys.Enter);
                Assert.Equal((int)cMenu.SCREENS.S_TITLE, GameHost.CurrentScreen());
                // Escape on the credits screen also returns to the title.
                GameHost.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter, Keys.Escape);
                Assert.Equal((int)cMenu.SCREENS.S_TITLE, GameHost.CurrentScreen());

                // The menu unloaded and built anew: its backdrops and button help still draw.
                Program.game.Menu.Unload();
                Program.game.Menu = new cMenu();
                GameHost.Frames(1);
                // The sprites of the rebuilt menu must not be the textures that Unload disposed.
                Assert.False(Program.game.Menu.Screens[0].ButtonHelp2Sprite.IsDisposed);
                Assert.False(GameHost.Private<Texture2D[]>(typeof(cMenu), Program.game.Menu, "Background")[0].IsDisposed);
            });
        }

        [Fact]
        public void Options_ChangeDifficultyVolumesAndRumbleWithinBounds()
        {
            GameHost.Run(() =>
            {
                GameHost.ToTitle();
                GameHost.Press(Keys.Down, Keys.Down, Keys.Enter);
                cMenuScreen Options = Program.game.Menu.Screens[(int)cMenu.SCREENS.S_OPTIONS];

                // Three presses of Right stop at 2 (Hard), and three of Left stop at 0 (Easy):
                // difficulty does not wrap.
                GameHost.Press(Keys.Right, Keys.Right, Keys.Right);
                Assert.Equal(2, Program.game.iDifficulty);
                Assert.Equal("Difficulty       Hard", Options.Items[0].Text);
                GameHost.Press(Keys.Left, Keys.Left, Keys.Left);
                Assert.Equal(0, Program.game.iDifficulty);
                Assert.Equal("Difficulty       Easy", Options.Items[0].Text);

                // Volumes step every frame the key is held, and stop at 0 and 100.
                GameHost.Press(Keys.Down);
                // 70 held frames are enough to step the music volume all the way to its upper
                // limit of 100.
                GameHost.Hold(Keys.Right, 70);
                Assert.Equal(100, Sound.MusicVol);
                Assert.Equal("Music Volume    100%", Options.Items[1].Text);
                // A setting of 100 gives a category volume of 2.0, which is the setting divided by
                // 50.
                Assert.Equal(2.0f, CategoryVolume("musicCategory"), 3);
                GameHost.Press(Keys.Down);
                GameHost.Hold(Keys.Left, 70);
                Assert.Equal(0, Sound.SFXVol);
                Assert.Equal(0.0f, CategoryVolume("sfxCategory"), 3);

                // Down moves to Rumble, and Right turns it off.
                GameHost.Press(Keys.Down, Keys.Right);
                Assert.False(Program.game.bRumble);
                Assert.Equal("Rumble       Off", Options.Items[3].Text);
                GameHost.Press(Keys.Left);
                Assert.True(Program.game.bRumble);

                // Volumes are set back to 50 so that later tests start from known levels.
                Sound.MusicVol = 50;
                Sound.SFXVol = 50;
                Sound.SetVolumes(Sound.SFXVol, Sound.MusicVol);
            });
        }

        internal static float CategoryVolume(string _sCategory)
        {
            AudioCategory Category = GameHost.Private<AudioCategory>(typeof(Sound), null, _sCategory);
            // The category's volume is read from the first element of its _volume array.
            return GameHost.Private<float[]>(typeof(AudioCategory), Category, "_volume")[0];
        }

        /// <summary>
        /// The real program, started as the README starts it, with real key events from xdotool.
        /// </summary>
        [Fact]
        public void Quit_EndsTheProgram()
        {
            // Runs the built program from the test assembly's directory, so Pong.dll and its
            // content are found.
            ProcessStartInfo Start = new ProcessStartInfo("dotnet", "Pong.dll") { WorkingDirectory = Path.GetDirectoryName(typeof(Game1).Assembly.Location) };
            using (Process Game = Process.Start(Start))
            {
                // Waits eight seconds so that the splash has passed and the title menu is up.
                Thread.Sleep(8000);
                Assert.False(Game.HasExited);
                // xdotool search can list more than one window for the process; the first one is
                // used.
                string sWindow = Run("xdotool", "search --sync --pid " + Game.Id).Split('\n')[0];
                Run("xdotool", "windowfocus --sync " + sWindow);
                // From Trial Mode, Up wraps to Quit, the last item, and Return selects it; each
                // key is held for 300 ms so the game sees it in a frame.
                foreach (string sKey in new[] { "Up", "Return" })
                {
                    Run("xdotool", "keydown " + sKey);
                    Thread.Sleep(300);
                    Run("xdotool", "keyup " + sKey);
                    Thread.Sleep(300);
                }
                bool bExited = Game.WaitForExit(10000);
                // The process is killed if it has not ended, so that it does not outlive the test.
                if (!bExited)
                    Game.Kill();
                Assert.True(bExited);
                Assert.Equal(0, Game.ExitCode);
            }
        }

        static string Run(string _sFile, string _sArgs)
        {
            using (Process P = Process.Start(new ProcessStartInfo(_sFile, _sArgs) { RedirectStandardOutput = true }))
            {
                // Reading all of the output before WaitForExit keeps the child from blocking on a
                // full output pipe.
                string sOut = P.StandardOutput.ReadToEnd();
                P.WaitForExit();
                return sOut.Trim();
            }
        }
    }
}
