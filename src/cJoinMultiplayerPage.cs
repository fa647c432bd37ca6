/*
 * Runs the sign-in screen where up to four controllers claim player slots before a multiplayer
 * game. Update polls gamepads 0 to 3 each frame, plus two keyboard layouts that stand in for
 * controllers 0 and 1. It acts only on fresh presses, found by comparing against the previous
 * frame's states kept in OldInput and OldInput2. Joining writes the controller number into the
 * shared cPlayer.iControllerIndex slot table and a team into cLevel.iMultiPlayerTeam, which the
 * bat code later reads. Draw renders each slot's label, tinted by team, along with the button
 * hints that Update changes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Pong
{
    public class cJoinMultiplayerPage : cMenuScreen
    {
        /// <summary>
        /// Labels are kept per slot, not per controller. Slot p shows "Player n", where n is the
        /// controller number plus one, so controller 3 joining first appears in slot 0 as "Player
        /// 4". Draw compares this text with "Waiting for Player" to tell an empty slot from a
        /// joined one.
        /// </summary>
        string[] sPlayer = new string[4];
        public cJoinMultiplayerPage()
        {
            // A single item with ME_NONE events, because this Update override handles all input
            // itself and never calls the base Update.
            Items = new cMenuItem[1] { new cMenuItem("", Vector2.Zero, cMenuItem.MENUEVENT.ME_NONE, cMenuItem.MENUEVENT.ME_NONE, 0) };
            sTitleText = "Sign In";
            // Centers the title on x = 640: a title 200 pixels wide starts at x = 540.
            vTitlePosition.X = 640.0f - ((Program.game.Font0.MeasureString(sTitleText).X) / 2.0f); // center align
            vTitlePosition.Y = 72;
        }

        public override void Initalize()
        {
            // Starts with nobody signed in: -1 marks a free slot in the controller table and no
            // team.
            for (int i = 0; i < 4; i++)
            {
                cPlayer.iControllerIndex[i] = -1;
                sPlayer[i] = "Waiting for Player";

                cLevel.iMultiPlayerTeam[i] = -1;
            }

            base.Initalize();
            // Help text 4 is set after the base call, and its position is shifted 10 pixels left
            // of the value held after that call, with its sprite 80 pixels further left.
            sButtonHelp4 = "Change Team";
            vButtonHelp4Pos.X -= 10.0f;
            vButtonHelp4SpritePos.X = vButtonHelp4Pos.X - 80;
        }

        public override void Update(float _fTimeDelta)
        {
            // Loops over controllers, not slots. Start, back and change-team are tested in that
            // priority, so each controller triggers at most one action per frame.
            for (int i = 0; i < 4; i++)
            {
                GamePadState gamepadState = GamePad.GetState((PlayerIndex)i);
                KeyboardState keyboardState = Keyboard.GetState();

                bool bStart = false;
                bool bBack = false;
                bool bChangeTeam = false;

                // Only controllers 0 and 1 get keyboard bindings: Enter, Escape and Left/Right for
                // 0, and E, Q and A/D for 1. A key counts only on the frame it goes down.
                if (i == 0)
                {
                    if (keyboardState.IsKeyDown(Keys.Enter) && (OldInput2[i].IsKeyDown(Keys.Enter) == false))
                        bStart = true;

                    if (keyboardState.IsKeyDown(Keys.Escape) && (OldInput2[i].IsKeyDown(Keys.Escape) == false))
                        bBack = true;

                    if ((keyboardState.IsKeyDown(Keys.Left) && (OldInput2[i].IsKeyDown(Keys.Left) == false)) || (keyboardState.IsKeyDown(Keys.Right) && (OldInput2[i].IsKeyDown(Keys.Right) == false)))
                        bChangeTeam = true;
                }
                else
                {
                    if (i==1)
                    {
                        if (keyboardState.IsKeyDown(Keys.E) && (OldInput2[i].IsKeyDown(Keys.E) == false))
                            bStart = true;

                        if (keyboardState.IsKeyDown(Keys.Q) && (OldInput2[i].IsKeyDown(Keys.Q) == false))
                            bBack = true;

                        if ((keyboardState.IsKeyDown(Keys.A) && (OldInput2[i].IsKeyDown(Keys.A) == false)) || (keyboardState.IsKeyDown(Keys.D) && (OldInput2[i].IsKeyDown(Keys.D) == false)))
                            bChangeTeam = true;

                    }
                }

                if ((gamepadState.Buttons.A == ButtonState.Pressed && OldInput[i].Buttons.A == ButtonState.Released) || bStart)
                {
                    // A controller that is not yet signed in takes the lowest free slot, on team
                    // 0. Pressing start again once signed in opens the multiplayer options screen.
                    // If the other controllers hold all four slots, nothing happens.
                    bool bJoined = false;

                    for (int p = 0; p < 4; p++)
                    {
                        if (cPlayer.iControllerIndex[p] == i)
                        {
                            bJoined = true;
                            break;
                        }
                    }

                    if (bJoined == false)
                    {
                        for (int p = 0; p < 4; p++)
                        {
                            if (cPlayer.iControllerIndex[p] == -1)
                            {
                                cPlayer.iControllerIndex[p] = i;
                                sPlayer[p] = "Player " + (i + 1);
                                cLevel.iMultiPlayerTeam[p] = 0;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // This return skips saving the old input states for this controller and
                        // every later one in this frame, and it also skips the help text refresh
                        // below.
                        Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_MULTOPTIONS);
                        return;
                    }
                }
                else
                    if ((gamepadState.Buttons.B == ButtonState.Pressed && OldInput[i].Buttons.B == ButtonState.Released) || bBack)
                    {
                        // A signed-in controller gives up its slot. A controller that is not
                        // signed in leaves for the start screen and frees every slot on the way
                        // out.
                        int iFound = -1;

                        for (int p = 0; p < 4; p++)
                        {
                            if (cPlayer.iControllerIndex[p] == i)
                            {
                                iFound = p;
                                break;
                            }
                        }

                        if (iFound == -1)
                        {
                            Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_START);
                            for (int p = 0; p < 4; p++)
                            {
                                cPlayer.iControllerIndex[p] = -1;
                            }
                            return;
                        }
                        else
                        {
                            cPlayer.iControllerIndex[iFound] = -1;
                            sPlayer[iFound] = "Waiting for Player";
                            cLevel.iMultiPlayerTeam[iFound] = -1;
                        }
                    }
                    else
                        if ((gamepadState.DPad.Left == ButtonState.Pressed && OldInput[i].DPad.Left == ButtonState.Released) ||
                            (gamepadState.DPad.Right == ButtonState.Pressed && OldInput[i].DPad.Right == ButtonState.Released) ||
                            (gamepadState.ThumbSticks.Left.X < 0.0f && Math.Abs(OldInput[i].ThumbSticks.Left.X) < 0.001f) ||
                            (gamepadState.ThumbSticks.Left.X > 0.0f && Math.Abs(OldInput[i].ThumbSticks.Left.X) < 0.001f) ||
                            bChangeTeam)
                        {
                            // The D-pad, the keyboard keys, or the stick leaving rest (old X
                            // within 0.001 of zero) toggle this controller's slot between team 0
                            // and team 1. A slot whose team is -1 is left alone. Either direction
                            // toggles, so pressing left twice returns to the first team.
                            for (int p = 0; p < 4; p++)
                            {

                                if (cPlayer.iControllerIndex[p] == i)
                                {
                                    if (cLevel.iMultiPlayerTeam[p] != -1)
                                    {
                                        if (cLevel.iMultiPlayerTeam[p] == 1)
                                        {
                                            cLevel.iMultiPlayerTeam[p] = 0;
                                        }
                                        else
                                        {
                                            cLevel.iMultiPlayerTeam[p] = 1;
                                        }
                                    }
                                    
                                }
                            }
                           
                        }

                OldInput[i] = gamepadState;
                OldInput2[i] = keyboardState;
            }

            // The start hint reads "Continue" while any slot is taken and "Join" when every slot
            // is free.
            for (int i = 0; i < 4; i++)
            {
                if (cPlayer.iControllerIndex[i] != -1)
                {
                    sButtonHelp2 = "Continue";
                    return;
                }

            }

            sButtonHelp2 = "Join";
        }

        public override void Draw(SpriteBatch _Drawer)
        {	
            _Drawer.DrawString(Program.game.Font0, sTitleText, vTitlePosition, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            // Rows start at y = 200 and sit 100 pixels apart, so slot 3 is at y = 500, each
            // centered on x = 640.
            for (int i = 0; i < 4; i++)
            {
                Vector2 vPosition = Vector2.Zero;
                vPosition.X = 640.0f - ((Program.game.Font0.MeasureString(sPlayer[i]).X) / 2.0f); // center align
                vPosition.Y = 200.0f + (100.0f * i);

                if (sPlayer[i] == "Waiting for Player")
                {
                    _Drawer.DrawString(Program.game.Font0, sPlayer[i], vPosition, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                }
                else
                {
                    // Joined slots are tinted with ColDefs[team + 2], so team 0 uses entry 2 and
                    // team 1 uses entry 3.
                    _Drawer.DrawString(Program.game.Font0, sPlayer[i], vPosition, Game1.ColDefs[cLevel.iMultiPlayerTeam[i]+2], 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                }
            }


            _Drawer.Draw(ButtonHelp1Sprite, vButtonHelp1SpritePos, Color.White);
            _Drawer.DrawString(Program.game.Font2, sButtonHelp1, vButtonHelp1Pos, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            // The start hint is right-aligned so its text ends 8 pixels left of x = 1036. It is
            // recomputed on every draw because Update swaps the text. For example, a label 100
            // pixels wide starts at x = 928, with its sprite at 848.
            vButtonHelp2Pos.X = 1036.0f - Program.game.Font2.MeasureString(sButtonHelp2).X - 8.0f;
            vButtonHelp2SpritePos.X = vButtonHelp2Pos.X - 80;
            _Drawer.Draw(ButtonHelp2Sprite, vButtonHelp2SpritePos, Color.White);
            _Drawer.DrawString(Program.game.Font2, sButtonHelp2, vButtonHelp2Pos, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            // The change-team hint appears only while at least one slot is taken, and the break
            // draws it once.
            for (int m = 0; m < 4; m++)
            {
                if (cPlayer.iControllerIndex[m] != -1)
                {
                    _Drawer.Draw(ButtonHelp4Sprite, vButtonHelp4SpritePos, Color.White);
                    _Drawer.DrawString(Program.game.Font2, sButtonHelp4, vButtonHelp4Pos, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                    break;
                }
            }
        }
    }
}
