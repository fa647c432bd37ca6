/*
 * Defines one text entry of a menu screen: its text, its position, and two actions for the confirm
 * and back buttons. Select and Deselect mark the active entry. Each Update then polls four
 * gamepads and the keyboard and, only for the selected entry, runs the matching action through
 * HandleEvent on a fresh press. HandleEvent switches menu screens, starts single or multiplayer
 * games, resumes play or exits. Draw centres the text on its position, with a pulsing horizontal
 * scale while selected.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Pong;

namespace Pong
{
    public class cMenuItem
    {
        /// <summary>
        /// Starting levels for the three difficulties: 0, 30 and 25 + 30 = 55. Levels 30 and 55
        /// both land on table index 5 in cAIPlayer, but give its TrackBall a 0.8 and a 0.4
        /// reduction factor respectively.
        /// </summary>
        public const int STARTING_LEVEL = 0;

        // difficulty related
        public const int MED_LEVEL = 30;
        public const int HARD_LEVEL = 25 + MED_LEVEL;

        // graphics stuffs
        private const float SCALE_SPEED = 0.1f;     // how fast to scale up/down [0-1] when selected at the menu
        /// <summary>
        /// The selected text's width swings between 0.95 and 1.05 of normal.
        /// </summary>
        private const float SCALE_SIZE = 0.05f;     // max percentage size to scale up to

        public string Text;                     // this item's text
        public bool bSelected;                  // whether or not this menu item is selected
        public Vector2 vPosition;               // item's position on the screen

        public float fTimer;                    // timer for scaling the text
        public Vector2 vScalePos;               // vector for scalling position

        public int iFontStyle;

        // menu event stuff
        public enum MENUEVENT
        {
            ME_GOTOTITLEPAGE,
            ME_GOTOCREDITSPAGE,
            ME_GOTOOPTIONSPAGE,
            ME_GOTOPAUSEPAGE,
            ME_GOTOMULTIPLAYERPAGE,

            ME_GOTOJOINCOOPERATIVEPAGE,
            ME_GOTOJOINMULTIPLAYERPAGE,
            ME_GOTOMULTIPLAYEROPTIONSPAGE,

            ME_STARTSINGLEPLAYERGAME,
            ME_STARTMULTIPLAYERGAME,

            ME_RESUMEGAME,
            ME_QUIT2XNA,

            ME_NONE,
        }
        /// <summary>
        /// The confirm press (A, Enter or E) runs this event, and the back press (B, Escape or Q)
        /// runs eEvent2.
        /// </summary>
        private MENUEVENT eEvent1;      // what happens when you press button#1 (usually only one that does stuff)
        private MENUEVENT eEvent2;      // event 2 should usually be "Go to Title Page"

        // Contructor
        public cMenuItem(String _sText, Vector2 _vPosition, MENUEVENT _eEvent1, MENUEVENT _eEvent2, int _iFont)
        {
            Text = _sText;
            vPosition = _vPosition;
            eEvent1 = _eEvent1;
            eEvent2 = _eEvent2;
            fTimer = 0;
            iFontStyle = _iFont;
        }

        /// <summary>
        /// The input states from the previous Update, one per slot, used to fire only on a fresh
        /// press. Each keyboard slot holds the same keyboard snapshot.
        /// </summary>
        private KeyboardState[] OldInput2 = new KeyboardState[4];
        private GamePadState[] OldInput = new GamePadState[4];
        /// <summary>
        /// Snapshots the current input so that a button already held when the menu appears does not
        /// fire at once.
        /// </summary>
        public void Initalize()
        {
            fTimer = 0;
            bSelected = false;
            for (int i = 0; i < 4; i++)
            {
                OldInput[i] = GamePad.GetState((PlayerIndex)i);
                OldInput2[i] = Keyboard.GetState();

            }
        }

        public void Update(float _fTimeDelta)
        {
            // update timer
            if (bSelected)
            {
                // The scale timer advances only while selected and resets on Select and Deselect.
                // One full pulse takes about 2π / 0.1 ≈ 63 updates.
                fTimer += SCALE_SPEED;
            }

            for (int i = 0; i < 4; i++)
            {
                // our button states
                GamePadState GPS = GamePad.GetState((PlayerIndex)i);
                // Slot 0 uses Enter and Escape, slot 1 uses E and Q, and slots 2 and 3 rely on
                // gamepads only.
                KeyboardState KBS = Keyboard.GetState();
                bool keyenter = false;
                bool keyesc = false;
                if (i == 0)
                {
                    if (KBS.IsKeyDown(Keys.Enter) && !OldInput2[i].IsKeyDown(Keys.Enter))
                        keyenter = true;
                    if (KBS.IsKeyDown(Keys.Escape) && !OldInput2[i].IsKeyDown(Keys.Escape))
                        keyesc = true;
                }
                else if (i == 1)
                {
                    if (KBS.IsKeyDown(Keys.E) && !OldInput2[i].IsKeyDown(Keys.E))
                        keyenter = true;
                    if (KBS.IsKeyDown(Keys.Q) && !OldInput2[i].IsKeyDown(Keys.Q))
                        keyesc = true;
                }

                if (bSelected)
                {
                    // && binds before ||, so a fresh keyboard confirm fires even without the
                    // gamepad condition. The cue plays for any event, including ME_NONE.
                    if (GPS.Buttons.A == ButtonState.Pressed && OldInput[i].Buttons.A != ButtonState.Pressed || keyenter)
                    {
                        HandleEvent(eEvent1, i);
                        Sound.PlayCue(Sounds.MENUNEWPAGE);
                    }
                    else if (GPS.Buttons.B == ButtonState.Pressed && OldInput[i].Buttons.B != ButtonState.Pressed || keyesc)
                    {
                        HandleEvent(eEvent2, i);
                        Sound.PlayCue(Sounds.MENUNEWPAGE);
                    }
                }

                // update old states
                OldInput[i] = GPS;
                // Old states update every frame even when not selected. A button held while
                // selection moves onto this item therefore does not trigger it.
                OldInput2[i] = KBS;
            }
        }

        public void Draw(SpriteBatch _Drawer)
        {
            if (bSelected)
            {
                // The text is centred on vPosition using its measured size times the current
                // scale, so the pulse grows from the centre.
                vScalePos = Program.game.Fonts[iFontStyle].MeasureString(Text);
                Vector2 vScale = Vector2.Zero;
                vScale.X = (1 + (float)System.Math.Sin(fTimer) * SCALE_SIZE);
                vScale.Y = 1;

                Vector2 vP = vPosition;
                vP.X += (-vScalePos.X * vScale.X) / 2;
                vP.Y += (-vScalePos.Y * vScale.Y) / 2;

                _Drawer.DrawString(Program.game.Fonts[iFontStyle], Text, vP, Color.Yellow, 0, Vector2.Zero, vScale, SpriteEffects.None, 0);
            }
            else
            {
                // Unselected items are drawn olive at scale 1, centred the same way.
                vScalePos = Program.game.Fonts[iFontStyle].MeasureString(Text);
                Vector2 vP = vPosition;
                vP.X += (-vScalePos.X) / 2;
                vP.Y += (-vScalePos.Y) / 2;
                _Drawer.DrawString(Program.game.Fonts[iFontStyle], Text, vP, Color.Olive, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            }
        }

        public void Unload()
        {
        }

        public void Select()
        {
            fTimer = 0;
            bSelected = true;
        }

        public void Deselect()
        {
            fTimer = 0;
            bSelected = false;
        }

        /// <summary>
        /// ME_NONE matches no branch and does nothing.
        /// </summary>
        private void HandleEvent(MENUEVENT _eEvent, int _whichJoy)
        {
            if (_eEvent == MENUEVENT.ME_GOTOPAUSEPAGE)
            {
                Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_PAUSED);
            }
            else if (_eEvent == MENUEVENT.ME_GOTOCREDITSPAGE)
            {
                Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_CREDITS);
            }
            else if (_eEvent == MENUEVENT.ME_GOTOOPTIONSPAGE)
            {
                Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_OPTIONS);
            }
            else if (_eEvent == MENUEVENT.ME_GOTOMULTIPLAYEROPTIONSPAGE)
            {
                Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_MULTOPTIONS);
            }
            else if (_eEvent == MENUEVENT.ME_GOTOMULTIPLAYERPAGE)
            {
                Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_START);
            }
            else if (_eEvent == MENUEVENT.ME_GOTOJOINCOOPERATIVEPAGE)
            {
                Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_COOPERATIVE);
            }
            else if (_eEvent == MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE)
            {
                Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_MULTIPLAYER);
            }
            else if (_eEvent == MENUEVENT.ME_GOTOTITLEPAGE)
            {
                // Returning to the title resets the menu, sets the menu state, deactivates the
                // in-game menu and reinitialises globals.
                Program.game.Menu.Initalize();
                Program.game.GameState = Game1.GAMESTATE.GS_MENU;
                Program.game.GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_INACTIVE);
                Program.game.InitGlobals();
            }
            // actual gameplay stuff
            else if (_eEvent == MENUEVENT.ME_STARTSINGLEPLAYERGAME)
            {
                // The slot that pressed the button becomes player 0's controller.
                cPlayer.iControllerIndex[0] = _whichJoy;
                Program.game.GameState = Game1.GAMESTATE.GS_SINGLEPLAYER;

                // A difficulty value matching none of the three branches leaves the start level at
                // 0.
                int CurLvl = 0;
                if(Program.game.iDifficulty == (int)Game1.LEVEL_DIFFICULTY.LEVEL_EASY)
                    CurLvl = STARTING_LEVEL;
                else if(Program.game.iDifficulty == (int)Game1.LEVEL_DIFFICULTY.LEVEL_MEDIUM)
                    CurLvl = MED_LEVEL;
                else if(Program.game.iDifficulty == (int)Game1.LEVEL_DIFFICULTY.LEVEL_HARD)
                    CurLvl = HARD_LEVEL;

                cLevel.SetupLevel(CurLvl, Program.game.GameState, false);
                Program.game.GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_FADEUP);
            }
            else if (_eEvent == MENUEVENT.ME_STARTMULTIPLAYERGAME)
            {
                Program.game.GameState = Game1.GAMESTATE.GS_MULTIPLAYER;
                // Multiplayer always starts at level 0, and passes true where single player passes
                // false.
                cLevel.SetupLevel(STARTING_LEVEL, Program.game.GameState, true);
                Program.game.GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_FADEUP);
            }
            else if (_eEvent == MENUEVENT.ME_RESUMEGAME)
            {
                Program.game.GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_PLAYING);
            }
            else if (_eEvent == MENUEVENT.ME_QUIT2XNA)
            {
                // Ends the game from the menu.
                Program.game.Exit();
            }
        }
    }
}
