using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pong.Tests
{
    /// <summary>
    /// The one real Game1 of the test run, created as Program does (Program.game) on a thread of
    /// its own that also does all its loading, updating and drawing. Input reaches it through
    /// MonoGame's own keyboard state.
    /// </summary>
    public static class GameHost
    {
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        /// <summary>
        /// The keys MonoGame's keyboard state reports held; its window adds and removes them.
        /// </summary>
        static List<Keys> KeysDown
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        public static bool bStartedOnSplash;
        public static int iSplashFrames;

        static GameHost()
        {
            new Thread(() => { foreach (Action a in Work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
        }

        static void StartGame()
        {
            Program.game = new Game1();
            // Game1 steps a fixed 1/60 s each update; frames need not wait for the clock.
            Program.game.IsFixedTimeStep = false;
            Program.game.RunOneFrame();
            bStartedOnSplash = Program.game.GameState == Game1.GAMESTATE.GS_LOADING;
            while (Program.game.GameState == Game1.GAMESTATE.GS_LOADING && iSplashFrames < 600)
            {
                Program.game.RunOneFrame();
                iSplashFrames++;
            }
        }

        /// <summary>
        /// Runs a test's body on the game's thread.
        /// </summary>
        public static void Run(Action _action)
        {
            ExceptionDispatchInfo Error = null;
            using (ManualResetEventSlim Done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try
                    {
                        if (Program.game == null)
                            StartGame();
                        _action();
                    }
                    catch (Exception e) { Error = ExceptionDispatchInfo.Capture(e); }
                    Done.Set();
                });
                Done.Wait();
            }
            Error?.Throw();
        }

        public static void Frames(int _iCount)
        {
            for (int i = 0; i < _iCount; i++)
                Program.game.RunOneFrame();
        }

        /// <summary>
        /// Runs frames until the condition holds; false if it did not within _iMax frames.
        /// </summary>
        public static bool FramesUntil(Func<bool> _Condition, int _iMax)
        {
            for (int i = 0; i < _iMax && !_Condition(); i++)
                Program.game.RunOneFrame();
            return _Condition();
        }

        public static void Hold(Keys _key, int _iFrames)
        {
            KeysDown.Add(_key);
            Frames(_iFrames);
            KeysDown.Remove(_key);
            Frames(1);
        }

        public static void Press(params Keys[] _keys)
        {
            foreach (Keys k in _keys)
                Hold(k, 1);
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickAttachVirtual(int _iType, int _iAxes, int _iButtons, int _iHats);
        [DllImport("libSDL2-2.0.so.0")]
        static extern IntPtr SDL_JoystickOpen(int _iDevice);
        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickSetVirtualButton(IntPtr _Joystick, int _iButton, byte _iValue);
        [DllImport("libSDL2-2.0.so.0")]
        static extern void SDL_JoystickUpdate();

        static IntPtr Pad1 = IntPtr.Zero;

        /// <summary>
        /// Holds a button of pad 1: a virtual controller in MonoGame's own SDL, handed to its
        /// GamePad as SDL's device-added event hands a real one. SDL button 3 is Y.
        /// </summary>
        public static void HoldButton(int _iButton, int _iFrames)
        {
            if (Pad1 == IntPtr.Zero)
            {
                int iDevice = SDL_JoystickAttachVirtual(1, 6, 15, 0);
                Pad1 = SDL_JoystickOpen(iDevice);
                typeof(GamePad).GetMethod("AddDevice", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { iDevice });
            }
            SDL_JoystickSetVirtualButton(Pad1, _iButton, 1);
            SDL_JoystickUpdate();
            Frames(_iFrames);
            SDL_JoystickSetVirtualButton(Pad1, _iButton, 0);
            SDL_JoystickUpdate();
            Frames(1);
        }

        public static int CurrentScreen()
        {
            return (int)typeof(cMenu).GetField("iCurrentScreen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Program.game.Menu);
        }

        public static T Private<T>(Type _type, object _object, string _sName)
        {
            return (T)_type.GetField(_sName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(_object);
        }

        /// <summary>
        /// Back to the title page as the game returns there (Exit game, game over).
        /// </summary>
        public static void ToTitle()
        {
            KeysDown.Clear();
            Program.game.Menu.Initalize();
            Program.game.GameState = Game1.GAMESTATE.GS_MENU;
            Program.game.GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_INACTIVE);
            Program.game.InitGlobals();
            Program.game.iDifficulty = 1;
            Frames(2);
        }

        /// <summary>
        /// From the title page, Arcade mode, through the fade-up until the first ball is served.
        /// </summary>
        public static void StartArcade()
        {
            ToTitle();
            Press(Keys.Enter);
            Assert.True(FramesUntil(() => Program.game.GameMenu.IsPlaying(), 400));
            Assert.True(FramesUntil(() => Program.game.Ball[0].State == cBall.BALLSTATE.BS_MOVING, 200));
        }
    }
}
