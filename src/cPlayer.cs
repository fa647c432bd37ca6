/*
 * Controls one bat. Each frame it turns the input chosen by its slot's player type into vertical
 * movement, keeps the bat inside its allowed band, and bounces any ball it overlaps. Initalize
 * must run before Update or Draw, because it sets the slot index that picks the start position,
 * the input source and the clamp band. Input comes from one of three sources: the keyboard and
 * gamepad of the controller stored for the slot in the static iControllerIndex table, the slot's
 * AI player, or another slot when the type links to it. Once a rough box test finds a touching
 * ball, the ball computes a contact vector and this class rebuilds the ball's velocity along it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Pong
{
    public class cPlayer
    {
        /// <summary>
        /// Speed in pixels per second at full input. Update flips its sign because input +1 means
        /// up, while screen y grows downward.
        /// </summary>
        private const float VELOCITY = 450.0f;

        // bat constants
        private const int BAT_1ST_X_OFFSET = 192; // pixels
        private const int BAT_2ND_X_OFFSET = 448; // pixels
        private const int BAT_2ND_X_OFFSET_COOP = 288; // pixels
        private const int BAT_TOP_LIMIT = 0; // pixels
        private const int BAT_SIDEBY_Y_SPACE = 96; // pixels
        private const int BAT_SIDEBY_Y_SPACEx2 = 192;

        // bat def indexes
        private const int BATDEF_SQUARE_LEFT = 0;
        private const int BATDEF_SQUARE_RIGHT = 1;
        private const int BATDEF_CURVED_LEFT = 2;
        private const int BATDEF_CURVED_RIGHT = 3;

        /// <summary>
        /// Start positions per slot as {x, y}: slots 0 and 1 at x = 192 and 448, slots 2 and 3 at x
        /// = 808 and 1064, all at y = 332.
        /// </summary>
        public static float[,] vStartPosition = { { BAT_1ST_X_OFFSET, 332 }, { BAT_2ND_X_OFFSET, 332 }, { 808, 332 }, { 1064, 332 } };
        /// <summary>
        /// Side-by-side start positions: slots 1 and 2 sit in the upper band (y = 236) and slots 0
        /// and 3 in the lower band (y = 428), matching the clamp bands in Update.
        /// </summary>
        public static float[,] vStartPositionSideby = { { 192, 428 }, { 192, 236 }, { 1064, 236 }, { 1064, 428 } };
        /// <summary>
        /// Controller number for each slot, or -1 when the slot is free. The sign-in screen fills
        /// this table. This class reads it to pick the input device and the controller to vibrate.
        /// </summary>
        public static int[] iControllerIndex = new int[] { -1, -1, -1, -1 };

        /// <summary>
        /// Ten textures, loaded in left/right pairs per shape in the order that the BATDEF indexes
        /// use. iWhichBat indexes this array, so it must stay within 0 to 9.
        /// </summary>
        private Texture2D[] Models;
        private int iIndex;
        public int iWhichBat;
        public Vector2 vPosition;
        public float fSpeed = 0.0f;
        public int iTeamID;

        public cPlayer()
        {
            Models = new Texture2D[10];
            int i = 0;

            // bat tabletop
            string sModelPath = "batsquarel";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "batsquarer";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "batcurvedl";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "batcurvedr";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "batrhombusl";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "batrhombusr";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "battrianglel";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "battriangler";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "batcavel";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
            sModelPath = "batcaver";
            Models[i++] = Program.game.Content.Load<Texture2D>(sModelPath);
        }

        public void Update(float _GameTime)
        {
            // Empty slots neither move nor collide.
            if (cLevel.ScratchLevelData.PlayerInfo[iIndex] == cLevel.PLAYERTYPE.PT_NONE)
                return;

            float fInput = GetInputBasedOnType(iIndex, cLevel.ScratchLevelData.PlayerInfo[iIndex]);
            // Example: full up input of 1 gives fSpeed = -450, so a 0.016-second frame moves the
            // bat 7.2 pixels up.
            fSpeed = fInput * -VELOCITY;
            vPosition.Y += (fSpeed * _GameTime);
            

            if (!cLevel.bSideby)
            {
                // The bat is 72 pixels tall, so its lowest allowed top edge is 656 - 72 = 584; a
                // bat that passes the bottom is set back there.
                if (vPosition.Y < 80.0f)
                {
                    vPosition.Y = 80.0f;
                }
                else
                {
                    if ((vPosition.Y + 72.0f) > 656.0f)
                        vPosition.Y = 584.0f;
                }
            }
            else
            {
                // side by side
                if (iIndex == 0 || iIndex == 3)
                {
                    // Slots 0 and 3 stay in the lower band, with their top edge between 272 and
                    // 584.
                    if ((vPosition.Y) < 272.0f)
                    {
                        vPosition.Y = 272.0f;
                    }
                    else
                    {
                        if ((vPosition.Y + 72.0f) > 656.0f)
                            vPosition.Y = 584.0f;
                    }
                }
                else
                {
                    // Slots 1 and 2 stay in the upper band, with their top edge between 80 and
                    // 392, so the bottom edge never passes 464.
                    if (vPosition.Y < 80.0f)
                    {
                        vPosition.Y = 80.0f;
                    }
                    else
                    {
                        if ((vPosition.Y + 72.0f) > 464.0f)
                        {
                            vPosition.Y = 392.0f;
                        }
                    }
                }
            }

            // cool collide with ball code!

            int iHitBall = CollideWithBalls();
            // Only the first overlapping ball found is handled each frame. A contact vector
            // shorter than 0.1 is treated as no contact and leaves the ball as it is.
            if (iHitBall != -1)
            {
                Vector2 vN = Program.game.Ball[iHitBall].Ball2BatCollideAccurate(iIndex);

                if (vN.Length() > 0.1f)
                {
                    Bat2BallCollideAdjust(iHitBall, vN);
                }
            }
        }

        public void Draw(SpriteBatch _Drawer)
        {
            if (cLevel.ScratchLevelData.PlayerInfo[iIndex] == cLevel.PLAYERTYPE.PT_NONE)
                return;

            // Team tint from ColDefs[team + 2], with its alpha replaced by fAlpha[2].
            Vector4 fCol = Game1.ColDefs[iTeamID + 2].ToVector4();
            fCol.W = Program.game.fAlpha[2];
            Color Col = new Color(fCol);

            _Drawer.Draw(Models[iWhichBat], vPosition, Col);
        }

        public void Unload()
        {
            // Every Models entry is null after this runs, so Draw must not run afterwards on this
            // bat.
            for (int i = 0; i < 10; i++)
            {
                Models[i].Dispose();
                Models[i] = null;
            }
        }

        public void Initalize(int _iIndex, cLevel.BATTYPES _whichbat, int _TeamID)
        {
            iIndex = _iIndex;
            // The normal layout uses vStartPosition. Side-by-side mode overrides both coordinates,
            // except that slot 1 in the cooperative state sits at x = 288 and takes its y from the
            // side-by-side table.
            vPosition.X = vStartPosition[_iIndex, 0];
            vPosition.Y = vStartPosition[_iIndex, 1];
            if (cLevel.bSideby)
            {
                if (Program.game.GameState == Game1.GAMESTATE.GS_COOPERATIVE)
                {
                    if (iIndex == 1)
                    {
                        vPosition.X = BAT_2ND_X_OFFSET_COOP;
                        vPosition.Y = vStartPositionSideby[_iIndex, 1];
                    }
                    else
                    {
                        vPosition.X = vStartPositionSideby[_iIndex, 0];
                        vPosition.Y = vStartPositionSideby[_iIndex, 1];
                    }
                }
                else
                {
                    vPosition.X = vStartPositionSideby[_iIndex, 0];
                    vPosition.Y = vStartPositionSideby[_iIndex, 1];
                }
            }
            // The enum value is used directly as an index into Models.
            iWhichBat = (int)_whichbat;
            iTeamID = _TeamID;
        }

        public float UpdateLocalInput(int _iContIndex)
        {
            GamePadState gamepadState = GamePad.GetState((PlayerIndex)_iContIndex);
            KeyboardState keyboardState = Keyboard.GetState();

            // Returns +1 for up and -1 for down. Controller 0 also reads the arrow keys and
            // controller 1 reads W and S, and Down wins when both keys are held. The D-pad then
            // overrides the keyboard, and any non-zero left-stick Y overrides both, passing its
            // analog value through.
            bool bDown = false;
            bool bUp = false;

            if (_iContIndex == 0)
            {
                if (keyboardState.IsKeyDown(Keys.Down))
                    bDown = true;
                if (keyboardState.IsKeyDown(Keys.Up))
                    bUp = true;
            }
            else
                if (_iContIndex == 1)
                {
                    if (keyboardState.IsKeyDown(Keys.S))
                        bDown = true;
                    if (keyboardState.IsKeyDown(Keys.W))
                        bUp = true;
                }

            float fInput = 0.0f;

            if (bDown)
                fInput = -1;
            else
                if (bUp)
                    fInput = 1;

            if (gamepadState.DPad.Down == ButtonState.Pressed)
                fInput = -1;
            else
                if (gamepadState.DPad.Up == ButtonState.Pressed)
                    fInput = 1;

            if (Math.Abs(gamepadState.ThumbSticks.Left.Y) > 0)
                fInput = gamepadState.ThumbSticks.Left.Y;

            return fInput;
        }

        private float GetInputBasedOnType(int _iIndex, cLevel.PLAYERTYPE _eType)
        {
            float fInput = 0.0f;
            // PT_LOCAL and PT_LOCALSIDEBY read this slot's own controller, and PT_AI reads this
            // slot's AI player. Any type not listed leaves the input at 0, so the bat stays still.
            int iIndexLinked = -1;

            switch (_eType)
            {
                case cLevel.PLAYERTYPE.PT_LINKEDTO0: iIndexLinked = 0;
                    break;
                case cLevel.PLAYERTYPE.PT_LINKEDTO1: iIndexLinked = 1;
                    break;
                case cLevel.PLAYERTYPE.PT_LINKEDTO2: iIndexLinked = 2;
                    break;
                case cLevel.PLAYERTYPE.PT_LINKEDTO3: iIndexLinked = 3;
                    break;
                case cLevel.PLAYERTYPE.PT_LOCAL: fInput = UpdateLocalInput(cPlayer.iControllerIndex[_iIndex]);
                    break;
                case cLevel.PLAYERTYPE.PT_LOCALSIDEBY: fInput = UpdateLocalInput(cPlayer.iControllerIndex[_iIndex]);
                    break;
                case cLevel.PLAYERTYPE.PT_AI:
                    fInput = Program.game.AIPlayer[_iIndex].GetPossibleAIPlayerJoystick();
                    break;
            }

            // A linked slot copies the input of slot iIndexLinked: that slot's AI player if it is
            // PT_AI, otherwise the controller stored for it. Each branch below reads the linked
            // index the same way. Example: slot 2 set to PT_LINKEDTO0, with slot 0 local on
            // controller 1, moves with W and S or gamepad 1.
            if (iIndexLinked != -1)
            {
                if (cLevel.ScratchLevelData.PlayerInfo[_iIndex] == cLevel.PLAYERTYPE.PT_LINKEDTO0)
                {
                    if (cLevel.ScratchLevelData.PlayerInfo[iIndexLinked] == cLevel.PLAYERTYPE.PT_AI)
                    {
                        fInput = Program.game.AIPlayer[iIndexLinked].GetPossibleAIPlayerJoystick();
                    }
                    else
                    {
                        fInput = UpdateLocalInput(cPlayer.iControllerIndex[iIndexLinked]);
                    }
                }
                else
                    if (cLevel.ScratchLevelData.PlayerInfo[_iIndex] == cLevel.PLAYERTYPE.PT_LINKEDTO1)
                    {
                        if (cLevel.ScratchLevelData.PlayerInfo[iIndexLinked] == cLevel.PLAYERTYPE.PT_AI)
                        {
                            fInput = Program.game.AIPlayer[iIndexLinked].GetPossibleAIPlayerJoystick();
                        }
                        else
                        {
                            fInput = UpdateLocalInput(cPlayer.iControllerIndex[iIndexLinked]);
                        }
                    }
                    else
                        if (cLevel.ScratchLevelData.PlayerInfo[_iIndex] == cLevel.PLAYERTYPE.PT_LINKEDTO2)
                        {
                            if (cLevel.ScratchLevelData.PlayerInfo[iIndexLinked] == cLevel.PLAYERTYPE.PT_AI)
                            {
                                fInput = Program.game.AIPlayer[iIndexLinked].GetPossibleAIPlayerJoystick();
                            }
                            else
                            {
                                fInput = UpdateLocalInput(cPlayer.iControllerIndex[iIndexLinked]);
                            }
                        }
                        else
                        {
                            if (cLevel.ScratchLevelData.PlayerInfo[iIndexLinked] == cLevel.PLAYERTYPE.PT_AI)
                            {
                                fInput = Program.game.AIPlayer[iIndexLinked].GetPossibleAIPlayerJoystick();
                            }
                            else
                            {
                                fInput = UpdateLocalInput(cPlayer.iControllerIndex[iIndexLinked]);
                            }
                        }
            }

            return fInput;
        }

        private int CollideWithBalls()
        {
            // Box test of the 24 by 72 bat against each of the 20 ball entries, treating each ball
            // as a 24 by 24 box at its position. Coordinates are cut to whole pixels before
            // comparing, and inactive balls are skipped. Returns the first overlapping index, or
            // -1 if none overlaps.
            for (int b = 0; b < 20; b++)
            {
                if (Program.game.Ball[b].State != cBall.BALLSTATE.BS_INACTIVE)
                {
                    if ((int)(vPosition.X + 24.0f) > (int)(Program.game.Ball[b].vPosition.X))
                    {
                        if ((int)(vPosition.X) < (int)(Program.game.Ball[b].vPosition.X + 24.0f))
                        {
                            if ((int)(vPosition.Y) < (int)(Program.game.Ball[b].vPosition.Y + 24.0f))
                            {
                                if ((int)(vPosition.Y + 72.0f) > (int)(Program.game.Ball[b].vPosition.Y))
                                {
                                    return b;
                                }
                            }
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Adjusts the collide to move it in a direction to make sure the ball doesn't clip through the bat after the collision.
        /// </summary>
        void Bat2BallCollideAdjust(int _iB, Vector2 _vN)
        {
            // The ball's own hit handling runs before its velocity is rewritten below. The
            // controller stored for this slot is then vibrated.
            Program.game.Ball[_iB].BallAndBatCollided();
            Program.game.SetVibration(iControllerIndex[iIndex], 0.3f, 1.0f, 1.0f);

            // The ball's speed before the hit, kept so the bounce changes only the ball's
            // direction.
            float fL = Program.game.Ball[_iB].vVelocity.Length();

            // discover ball approaching direction..
            if (fSpeed > 0.0f)
            {
                // Scales the normal by bat speed magnitude; a still bat leaves it as it is, so the
                // ball goes back along the normal.
                _vN *= fSpeed;
            }
            else if (fSpeed < 0.0f)
            {
                _vN *= -fSpeed;
            }

            // The new velocity points along the contact vector and keeps the old speed. Example: a
            // ball moving at (300, 400), speed 500, that meets a vector of (-1, 0) leaves at
            // (-500, 0).
            Program.game.Ball[_iB].vVelocity = _vN;

            Program.game.Ball[_iB].vVelocity.Normalize();
            Program.game.Ball[_iB].vVelocity *= fL;

            // The unit vector then moves the ball one pixel along the contact direction.
            _vN.Normalize();

            Program.game.Ball[_iB].vPosition += _vN;
        }

    }
}
